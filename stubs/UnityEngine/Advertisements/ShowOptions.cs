// Stand-in for Unity Ads' ShowOptions (UnityEngine.Advertisements), written for ChibiTown's scripts.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
