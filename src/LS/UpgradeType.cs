namespace LS
{
    /// <summary>
    /// The value is the number of levels bought per press; 0 buys as many as the coins allow.
    /// Buy buttons pass these names as strings (Enum.Parse).
    /// </summary>
    public enum UpgradeType
    {
        MAX = 0,
        ONE = 1,
        TEN = 10,
        HUNDRED = 100
    }
}
