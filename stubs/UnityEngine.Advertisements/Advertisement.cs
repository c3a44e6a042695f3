// Stand-in for the Unity Ads service: no video is ready unless the host says how the next one ends;
// showing it hands that result to the caller's callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult? nextResult;

		public static bool IsReady(string placementId)
		{
			return nextResult != null;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = nextResult.Value;
			nextResult = null;
			Debug.Log("ad " + placementId + " shown: " + result);
			options.resultCallback(result);
		}
	}
}
