// Stand-in for the ad plugin (AdMob banner and interstitial, Chartboost interstitial): no ad
// service is rebuilt; each call only logs what would be shown or hidden.
using UnityEngine;

public static class AdsTest
{
	public static void _HideAdMobBanner(bool hide) { Debug.Log(hide ? "ads: banner hidden" : "ads: banner shown"); }
	public static void _ShowAdmobIntertitial() { Debug.Log("ads: AdMob interstitial shown"); }
	public static void _ShowChartboostIntertitial() { Debug.Log("ads: Chartboost interstitial shown"); }
}
