using System;

/// <summary>
/// Activation price in coins of each artefact, set in the Inspector on GameManager. AE_n is the
/// price of the AE_n cell's activate button.
/// </summary>
[Serializable]
public class ArtefectsDefaultValues
{
    public double AE_1, AE_2, AE_3, AE_4, AE_5, AE_6, AE_7, AE_8, AE_9, AE_10;
    public double AE_11, AE_12, AE_13, AE_14, AE_15, AE_16, AE_17, AE_18, AE_19, AE_20;
}
