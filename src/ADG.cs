using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Google ads: the rewarded video and an interstitial, shown only while no ad-free purchase is in
/// force.
/// </summary>
public class ADG : MonoBehaviour {

	public RewardBasedVideoAd rewardBasedVideo;
	InterstitialAd interstitial;

	void Start()
	{
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		interstitial = new InterstitialAd ("interstitial");
	}

	public void ShowAD()
	{
		if (PlayerPrefs.GetInt ("ADStatus", 0) == 0 && interstitial.IsLoaded ())
		{
			interstitial.Show ();
		}
	}
}
