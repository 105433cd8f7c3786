using UnityEngine;

/// <summary>
/// The launch offer: when ActivatePurchaseLaunch is set, the shop checks the connection at start
/// and offers to remove ads until they are removed (BuyPackage_2).
/// </summary>
public static class LaunchScreenControl
{
    public static bool ActivatePurchaseLaunch;

    public static bool PurchaseCondition()
    {
        return ActivatePurchaseLaunch && PlayerPrefs.GetInt("BuyPackage_2") != 1;
    }
}
