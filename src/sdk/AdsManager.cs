/*
 * Wraps Google Mobile Ads for a bottom banner and Heyzap for video, interstitial and incentivized
 * ads. The constructor loads the banner and registers the incentivized display listener. showAds
 * and IsAdsReady dispatch on AdsTypes, and a completed incentivized video raises Rewarded with the
 * value given at construction.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Heyzap;
using System.Collections.Generic;
using System;

namespace sdk
{
	public class AdsManager
	{
		public delegate void Action(int value);
		/// <summary>
		/// Starts with an empty handler, so raising the event with no subscribers doesn't throw.
		/// </summary>
		public event Action Rewarded = (int a) => { return; };
		
		private string appKey = "";
		private string idBanner = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		private BannerView bannerView;
		private int rewardValue;


		/// <summary>
		/// These fields are static, so the video-versus-interstitial rotation count is shared
		/// across instances.
		/// </summary>
		private static int freq = 3;
		private static int currentCount;

		private static Action rewardAction;
		private static Dictionary<string, int> incentivizedValues;



		public AdsManager(string newAppKey, bool debugMode, int newRewardValue)
		{
			this.updateAppKey (newAppKey);
			this.rewardValue = newRewardValue;

			this.bannerView = new BannerView(
				idBanner, 
				AdSize.Banner, 
				AdPosition.Bottom);
			
			AdRequest request = new AdRequest.Builder().Build();
			this.bannerView.LoadAd(request);

			HZIncentivizedAd.SetDisplayListener(HandleShowResultReward);
		}
		public void HandleBannerAdLoaded(object sender, EventArgs args)
		{
			bannerView.Show (); }

		public void updateAppKey(string newAppKey)
		{
			this.appKey = newAppKey;
		}

		public void showAds(AdsTypes adsType)
		{
			Debug.Log("Show: " + adsType);

			if (adsType == AdsTypes.BANNER_BOTTOM)
			{
				bannerView.Show();
			}
			else if (adsType == AdsTypes.VIDEO)
			{
				Debug.Log ("IsAdsReady (adsType): " + IsAdsReady (adsType));
				// With freq 3, the first three ready VIDEO requests play videos and raise the
				// count from 1 to 3. The fourth shows an interstitial and resets the count to 0,
				// and an unavailable video also falls back to an interstitial.
				if (currentCount >= freq || !IsAdsReady(adsType))
				{
					currentCount = 0;
					Debug.Log("HZInterstitialAd.Show");
					HZInterstitialAd.Show ();	
				}
				else
				{
					currentCount++;
					Debug.Log("HZVideoAd.Show");
					HZVideoAd.Show ();	
				}
			}
			else if (adsType == AdsTypes.REWARDED_VIDEO)
			{
				Debug.Log("HZIncentivizedAd.Show");
				HZIncentivizedAd.Show();
			}
		}

		private void HandleShowResultReward(string adState, string adTag)
		{
			// Only the complete state grants a reward. The incomplete state and every other state
			// are just logged.
			switch (adState)
			{
				case "incentivized_result_complete":
					Debug.Log("Video completed. User rewarded credits.");
					getReward();
					break;
				case "incentivized_result_incomplete":
					Debug.LogError("Video failed to show.");
					break;
				default:
					Debug.LogWarning("Video failed to show: " + adState);
					break;
			}
		}

		public bool IsAdsReady(AdsTypes adsType)
		{
			if(adsType!=AdsTypes.REWARDED_VIDEO)
				Debug.Log ("Heyzap IsAdsReady: " + adsType.ToString() + " : " + HeyzapAds.IsNetworkInitialized ("heyzap_cross_promo"));
			// Banners always report ready. REWARDED_VIDEO, and any type other than BANNER_BOTTOM
			// and VIDEO, fall through to the incentivized availability check.
			if (adsType == AdsTypes.BANNER_BOTTOM)
			{
				return true;
			}
			else if (adsType == AdsTypes.VIDEO)
			{
				return HZVideoAd.IsAvailable();
			}
			else
			{
				return HZIncentivizedAd.IsAvailable();
			}
		}

		public void getReward()
		{
			this.Rewarded (this.rewardValue);
		}

		/// <summary>
		/// Only banners are hidden here, and other types are ignored.
		/// </summary>
		public void hideAds(AdsTypes adsType)
		{
			if (adsType == AdsTypes.BANNER_BOTTOM)
			{
				bannerView.Hide ();
			}
		}

		private string ConvertAdsTypes(AdsTypes adsType)
		{
			switch (adsType)
			{
				case AdsTypes.BANNER_BOTTOM:
					return "video";
				case AdsTypes.VIDEO:
					return "video"; 
				case AdsTypes.REWARDED_VIDEO:
					return "rewardedVideo";
				default:
					return "";
			}
		}
	}
}
