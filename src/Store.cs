using UnityEngine;

/// <summary>
/// The purchase dialog. It offers the unlock product of lock.plist ("_unlockAll_") at its price
/// from productInfo.plist on a MessageBoxDialog and buys it through WJUtils.
/// OnStorePurchasedCallback is raised only after a purchase; the callback runs when the dialog
/// closes, bought or not.
/// </summary>
public class Store
{
    public delegate void OnStoreCallbackDelegate();

    public static event OnStoreCallbackDelegate OnStorePurchasedCallback;

    public static void ShowDialog()
    {
        ShowDialog(null);
    }

    public static void ShowDialog(OnStoreCallbackDelegate callback)
    {
        string iapId = Common.GetLockIapId("_unlockAll_");
        string price = Common.GetProductPriceByIapId(Common.GetProductInfoList(), iapId);

        MessageBoxDialog.ShowMessageYesNo("Unlock everything for " + price + "?", (result) =>
        {
            if (result != MessageBoxDialog.MessageBoxResult.Yes)
            {
                if (callback != null)
                    callback();
                return;
            }

            WJUtils.PurchaseInApp(iapId, (purchased) =>
            {
                if (purchased && OnStorePurchasedCallback != null)
                    OnStorePurchasedCallback();
                if (callback != null)
                    callback();
            });
        });
    }
}
