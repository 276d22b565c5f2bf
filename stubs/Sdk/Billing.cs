// Stand-in for the store billing SDK (namespace Stores), headless; not the real SDK. No payment can be made:
// every purchase is answered unpaid (failed) on the next frame. Only a test's own code may set PayForTests.
using System;
using Headless;
using UnityEngine;

namespace Stores
{
    public static class StoreBilling
    {
        /// <summary>
        /// False: every purchase fails unpaid. Set only by a test's own code (no setting, environment variable
        /// or host command sets it).
        /// </summary>
        public static bool PayForTests = false;

        /// <summary>
        /// Asks the store for productId. On the next frame exactly one callback runs: onPurchased(productId) when
        /// paid, onFailed(productId, reason) when not.
        /// </summary>
        public static void BuyProduct(string productId, Action<string> onPurchased, Action<string, string> onFailed)
        {
            bool paid = PayForTests;
            Debug.Log("[billing] purchase " + productId + (paid ? ": paid" : ": failed (unpaid)"));
            SdkFrames.NextFrame(() =>
            {
                if (paid)
                {
                    if (onPurchased != null) onPurchased(productId);
                }
                else
                {
                    if (onFailed != null) onFailed(productId, "PaymentDeclined");
                }
            });
        }
    }
}

namespace RGSDK
{
    /// <summary>The game imports this namespace; nothing in it is used.</summary>
    internal static class Namespace { }
}

namespace RGSKSpace
{
    /// <summary>The game imports this namespace; nothing in it is used.</summary>
    internal static class Namespace { }
}
