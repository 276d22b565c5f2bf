// This file is AUTO-GENERATED -- DO NOT EDIT
public static class GPGSIds {
	public const string leaderboard_total_collected_coins = "LEADERBOARD_ID_PLACEHOLDER";
}
