// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: every placement is
// ready, showing one prints it, and a shown ad is reported as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) => true;

		public static void Show(string placementId)
		{
			Console.WriteLine("[Ads stand-in] shown: " + placementId);
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Show(placementId);
			showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
