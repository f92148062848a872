// Stand-in for Unity Ads' Advertisement (UnityEngine.Advertisements), written for ChibiTown's scripts.
// There is no ad network here: an ad fails, unless a test sets testMode, where the test ad is watched to the end.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool testMode { get; set; }

		/// <summary>
		/// placementId is ignored, unlike Unity Ads.
		/// </summary>
		public static void Show(string placementId, ShowOptions showOptions)
		{
			showOptions.resultCallback?.Invoke(testMode ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
