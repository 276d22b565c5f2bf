namespace LS
{
    /// <summary>
    /// Starts at 0, so (int)type is the Info.artefects index. Saved as int, so do not renumber.
    /// </summary>
    public enum LSArtefects
    {
        AE_1 = 0,
        AE_2,
        AE_3,
        AE_4,
        AE_5,
        AE_6,
        AE_7,
        AE_8,
        AE_9,
        AE_10,
        AE_11,
        AE_12,
        AE_13,
        AE_14,
        AE_15,
        AE_16,
        AE_17,
        AE_18,
        AE_19,
        AE_20
    }
}
