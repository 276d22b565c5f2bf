namespace LS
{
    /// <summary>
    /// How numbers are shown: short form or scientific notation.
    /// </summary>
    public enum CRType
    {
        Number,
        Scientific
    }
}
