// Stand-in for Unity Ads (UnityEngine.Advertisements, an ad service): no ad is shown; IsReady
// answers and Show hands the callback a result, Finished unless a test's own call set another.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Not Unity's: set by a test to pick the next results.</summary>
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId) => ready;

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[ads] video '" + placementId + "' shown: " + result);
			options?.resultCallback?.Invoke(result);
		}
	}
}
