using UnityEngine;

/// <summary>
/// A diamond pickup: a tap sends it to the diamond counter, where it pays diamondAmount and turns
/// itself off.
/// </summary>
public class DiamondCollectionAnimation : FlyingPickup
{
    public int diamondAmount = 1;

    protected override Transform Counter()
    {
        return LSUIManager.inst.diamondTargetPos;
    }

    protected override void Pay()
    {
        LSUIManager.inst.AddDiamonds(diamondAmount);
        LSUIManager.inst.diamondCollectCompleteAnimation();
    }
}
