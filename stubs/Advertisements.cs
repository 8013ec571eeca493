// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is ever ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return false; }
		public static void Show(string placementId) { }
	}
}
