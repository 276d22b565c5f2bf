using UnityEngine;

/// <summary>
/// A Coin Shower coin: only a tap collects it. It flies to the coin counter, pays coinAmount (the
/// power-up's coins per tapped coin) and turns itself off.
/// </summary>
public class CoinSnowPowerUpCoin : FlyingPickup
{
    public double coinAmount;

    protected override Transform Counter()
    {
        return LSUIManager.inst.coinTargetPos;
    }

    protected override void Pay()
    {
        LSUIManager.inst.AddCoin((int)coinAmount);
        LSUIManager.inst.coinCollectCompleteAnimation();
    }
}
