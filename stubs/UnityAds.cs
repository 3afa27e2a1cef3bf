// Stand-in for the Unity Ads plug-in: no ad network is reached. It is initialized a frame after it is asked,
// then every placement is ready, and an ad shows and finishes at once; each step is printed.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public System.Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		static int initializedAt = int.MaxValue;
		public static bool isInitialized => Time.frameCount > initializedAt;
		public static bool IsReady(string placementId) => isInitialized;

		public static void Initialize(string gameId, bool testMode)
		{
			Debug.Log("Unity Ads: initializing " + gameId);
			initializedAt = Time.frameCount;
		}

		public static void Show(string placementId, ShowOptions showOptions = null)
		{
			Debug.Log("Unity Ads: " + placementId + " shown");
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
