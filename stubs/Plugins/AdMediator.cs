// Stand-in for the AdMediator plug-in: logs the interstitial that it would show.
using UnityEngine;

public static class AdMediator
{
	public static void showInterstitial() { Debug.Log("AdMediator: interstitial shown"); }
}
