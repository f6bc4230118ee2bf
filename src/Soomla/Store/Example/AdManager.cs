using UnityEngine;
/// <summary>
/// This script shows Google AdMob and Interstitial Ads
/// </summary>
namespace Soomla.Store.Example
{
	public class AdManager : MonoBehaviour {
	
		GoogleMobileAds.Api.BannerView bannerView;
		//if true, then ads won't appear
		public bool adsHidden = false;
		GoogleMobileAds.Api.InterstitialAd interstitial;
		//if true, then interstitial won't appear
		public bool shouldShowInterstitial = false;
		
		private void Awake()
		{
			// Kept across scene loads, so other scenes reach it with GameObject.Find("AdManager").
			DontDestroyOnLoad(transform.gameObject);
		}
		// Use this for initialization
		void Start () {
			// The inspector flag overwrites the saved AdsHidden value on every start; the restore
			// below sets it again if the purchase is found.
			if(adsHidden)
				PlayerPrefs.SetInt("AdsHidden",1);
			else PlayerPrefs.SetInt("AdsHidden",0);
			if(PlayerPrefs.GetInt("AdsHidden")==0)
			{
				//not bought HideAds
				SetupBanner();
				SetupInterstitial();
			}
			StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
			// The result comes in asynchronously through onRestoreTransactionsFinished, which was
			// subscribed just above.
			SoomlaStore.RestoreTransactions();//if bought HideAds in the past, it will restore this transaction
		}
		void ShowAd()
		{
			// bannerView is null if AdsHidden was 1 at Start, so this call relies on the flag
			// still being 0.
			if(PlayerPrefs.GetInt("AdsHidden")==0)
				bannerView.Show();
		}
		
		void HideAd()
		{
			if(bannerView != null)
				bannerView.Hide();
		}
		void ShowIntersitial()
		{
			if(interstitial != null && interstitial.IsLoaded() && PlayerPrefs.GetInt("AdsHidden")==0 && shouldShowInterstitial)
			{
				interstitial.Show();
				// An interstitial is shown once, so a new one is loaded right away for the next
				// time.
				SetupInterstitial();
			}
		}
		void SetupBanner()
		{
			bannerView = new GoogleMobileAds.Api.BannerView("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID", GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
			// Create an empty ad request.	
			GoogleMobileAds.Api.AdRequest requestA = new GoogleMobileAds.Api.AdRequest.Builder().Build();
			// Load the banner with the request.
			bannerView.LoadAd(requestA);
			
		}
		public void onRestoreTransactionsFinished(bool success){
			if (success)
			{
				// Sets AdsHidden whenever the restore succeeds, whatever was restored.
				PlayerPrefs.SetInt("AdsHidden",1);
				GameObject.Find("AdManager").SendMessage("HideAd");
			}
		}
		
		void SetupInterstitial()
		{
			interstitial = new GoogleMobileAds.Api.InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID");
			// Create an empty ad request.
			GoogleMobileAds.Api.AdRequest requestI = new GoogleMobileAds.Api.AdRequest.Builder().Build();
			// Load the interstitial with the request.
			interstitial.LoadAd(requestI);
		}
		
		void ShouldShowInterstitial()
		{
			shouldShowInterstitial = true;
		}
	}
}
