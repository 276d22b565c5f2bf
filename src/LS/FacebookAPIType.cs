namespace LS
{
    /// <summary>
    /// Which leaderboard request a Facebook response belongs to.
    /// </summary>
    public enum FacebookAPIType
    {
        Global,
        Friends,
        SubmitScore
    }
}
