// Stand-in for the ad service (GoogleMobileAds), which can't be had here: the ads print what they do and
// keep their state; nothing is shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class BannerView
	{
		public BannerView (string adUnitId, AdSize size, AdPosition position) { }

		public void LoadAd (AdRequest request) { Debug.Log ("Ads: banner loaded"); }

		public void Show () { Debug.Log ("Ads: banner shown"); }

		public void Hide () { Debug.Log ("Ads: banner hidden"); }
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd (string adUnitId) { }

		public void LoadAd (AdRequest request) { loaded = true; Debug.Log ("Ads: interstitial loaded"); }

		public bool IsLoaded () { return loaded; }

		public void Show () { loaded = false; Debug.Log ("Ads: interstitial shown"); }

		public void Destroy () { loaded = false; Debug.Log ("Ads: interstitial destroyed"); }
	}
}
