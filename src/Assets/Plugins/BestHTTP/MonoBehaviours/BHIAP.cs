/*
 * Wraps Google Play billing through BHGoogle. It fetches price and description for a store item
 * and buys it. It also forwards the per-frame Update that BHAPIBehaviour calls from LateUpdate.
 */
using System;
using UnityEngine;
using MobUI;
using MobUI.IAP;
using MobUI.Manager;
using MobUI.Manager.Data;
using GALBENO;

public class BHIAP
{
    static BHIAP singleton;

    public static BHIAP Singleton
    {
        get
        {
            if(singleton == null)
            {
                singleton = new BHIAP();
            }
            return singleton;
        }
    }

    public void SetItemInfo(MobUIStoreItem item, Action success, Action<string> fail)
    {
        BHGoogle.Singleton.RequestProductData(item.StoreID, (GoogleSkuInfo product) =>
        {
            Debug.Log(item.Description);
            item.DisplayPrice = product.price;
            // The store description is used as a format string with the item amount filling {0};
            // for example "{0} coins" with 50 gives "50 coins".
            item.DisplayDescription = string.Format(product.description, item.Ammount);
            success();
        }, (string message) =>
        {
            fail(message);
        });
    }

    public void BuyItem(MobUIStoreItem item, Action success,  Action<string> fail)
    {
        // Only items whose Type is exactly "consumable" are bought as consumable.
        BHGoogle.Singleton.BuyProduct(item.StoreID, item.Type == "consumable", () =>
        {
            success();
        }, (string message) =>
        {
            fail(message);
        });
    }

    public void Update()
    {
        BHGoogle.Singleton.Update();
    }
}
