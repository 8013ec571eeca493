// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api): no ad is ever loaded.
namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public bool IsLoaded() { return false; }
	}

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId) { }
		public bool IsLoaded() { return false; }
		public void Show() { }
	}
}
