// Stand-in for Unity Ads' ShowResult (UnityEngine.Advertisements), written for ChibiTown's scripts.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
}
