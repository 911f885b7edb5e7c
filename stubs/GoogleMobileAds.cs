// Stand-in for the Google Mobile Ads API (GoogleMobileAds.Api): no ad network is reached. LoadAd
// raises AdLoaded at the frame's end, Show raises AdOpened once loaded, Hide and Destroy do what
// they say; each prints one line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Ad
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		readonly string ad;
		protected bool loaded;

		protected Ad(string ad) { this.ad = ad; }

		protected void Print(string what) { Debug.Log("ad: " + ad + " " + what); }

		public void LoadAd(AdRequest request)
		{
			Engine.endOfFrame.Add(() =>
			{
				Print("loaded");
				loaded = true;
				if (AdLoaded != null)
					AdLoaded(this, EventArgs.Empty);
			});
		}

		public void Show()
		{
			if (!loaded)
			{
				Print("not shown: not loaded yet");
				return;
			}
			Print("shown");
			if (AdOpened != null)
				AdOpened(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			Print("destroyed");
			loaded = false;
		}
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner " + adUnitId) { }

		public void Hide() { Print("hidden"); }
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base("interstitial " + adUnitId) { }

		public bool IsLoaded() { return loaded; }
	}
}
