// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no network and no real ads. Each call
// prints what it would show, an interstitial loads at once unless LoadFails is set, and showing
// one raises OnAdClosed as a viewer closing it.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Console.WriteLine("[ad] init " + appId);
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Top
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		private readonly string _unitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			_unitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("[ad] banner " + _unitId);
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd
	{
		// False unless a test's own call sets it: while true, LoadAd fails.
		public static bool LoadFails;

		private readonly string _unitId;
		private bool _loaded;

		public InterstitialAd(string adUnitId)
		{
			_unitId = adUnitId;
		}

		public event EventHandler<EventArgs> OnAdClosed;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		// Never raised: no viewer leaves the app here.
		public event EventHandler<EventArgs> OnAdLeavingApplication
		{
			add { }
			remove { }
		}

		public void LoadAd(AdRequest request)
		{
			if (LoadFails)
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
				return;
			}
			_loaded = true;
		}

		public bool IsLoaded()
		{
			return _loaded;
		}

		public void Show()
		{
			Console.WriteLine("[ad] interstitial " + _unitId);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			_loaded = false;
		}
	}
}
