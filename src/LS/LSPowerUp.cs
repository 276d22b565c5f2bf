namespace LS
{
    /// <summary>
    /// Slot order of Info.powerups, RemoteData.powerUpsData, freeUsePowerUps and powerupTime.
    /// Saved as int, so do not renumber.
    /// </summary>
    public enum LSPowerUp
    {
        CoinShower = 0,
        MagicFingers = 1,
        SuperFriends = 2,
        SuperLoot = 3,
        SuperSingham = 4
    }
}
