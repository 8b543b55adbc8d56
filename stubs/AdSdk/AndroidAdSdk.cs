// Stand-in for the Android ad-network bridge (AndroidAdSdk, AndroidVideoAdListener): videos are ready once initialised,
// interstitials always; a shown video reports itself watched (onAdsPresent, then onAdsDismissed on the next frame) unless a test sets
// VideoWatched = false, when it reports a failure.
using System;
using UnityEngine;

public interface AndroidVideoAdListener
{
	void onAdsDismissed(string blockId, string result);
	void onAdsPresent(string blockId);
	void onAdsFailure(string error);
}

public class AndroidAdSdk : MonoBehaviour
{
	public static bool VideoWatched = true;

	AndroidVideoAdListener videoListener;
	Action pending;

	public void sdkInit(string appId)
	{
		Debug.Log("AdSdk: init " + appId);
	}

	public void initVideoAd(AndroidVideoAdListener listener)
	{
		videoListener = listener;
	}

	public void initInterstitialAd()
	{
	}

	public bool getVideoAdCacheReady(string blockId)
	{
		return videoListener != null;
	}

	public bool getInterstitialAdCacheReady(string blockId)
	{
		return true;
	}

	public void showVideoAd(string blockId)
	{
		Debug.Log("AdSdk: video " + blockId);
		if (videoListener == null)
			return;
		AndroidVideoAdListener listener = videoListener;
		if (!VideoWatched)
		{
			listener.onAdsFailure("video not watched");
			return;
		}
		listener.onAdsPresent(blockId);
		pending = () => listener.onAdsDismissed(blockId, "complete");
		Engine.Tick -= Deliver;
		Engine.Tick += Deliver;
	}

	void Deliver()
	{
		Engine.Tick -= Deliver;
		Action a = pending;
		pending = null;
		a?.Invoke();
	}

	public void showInterstitialAd(string blockId)
	{
		Debug.Log("AdSdk: interstitial " + blockId);
	}
}
