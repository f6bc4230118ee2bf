using UnityEngine;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;
using Soomla.Store.Example;

namespace Soomla.Store.Example
{
/// <summary>
/// Registers the purchase and refund handlers before the store starts, so events fired during
/// initialization are not missed.
/// </summary>
public class IAPManager : MonoBehaviour {

    // Use this for initialization
    void Start () {

            StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnMarketRefund   += onMarketRefund;

        SoomlaStore.Initialize(new MyAssets());
            SoomlaStore.StartIabServiceInBg();
    }

    // The purchase handler goes with this object, so a later purchase does not reach a destroyed
    // button; the refund handler needs no button and stays, so a refund reaches any screen.
    void OnDestroy () {
            StoreEvents.OnMarketPurchase -= onMarketPurchase;
    }
	
    void OnMouseUp () {
            if(name == "more_HideAds")
            {
                SoomlaStore.BuyMarketItem(MyAssets.NO_ADS_PRODUCT_ID, "payload");
            }
    }

        public void onMarketPurchase(PurchasableVirtualItem pvi, string payload,
            Dictionary<string, string> extra) {
            PlayerPrefs.SetInt("AdsHidden", 1);
            // The "hide ads" button removes itself after a purchase; the stored flag keeps ads
            // hidden on later launches.
            Destroy(gameObject);
            GameObject.Find("AdManager").SendMessage("HideAd");
        }

        public void onMarketRefund(PurchasableVirtualItem pvi) {
            // A refund restores ads from the next check of "AdsHidden" on.
            PlayerPrefs.SetInt("AdsHidden", 0);
        }
}
}
