// Stand-in for the ad service, which cannot be had here: each call only logs the ad it would show.
using UnityEngine;

public class AdsScript
{
	public static void RemoveCenterBanner() { Debug.Log("Ad: center banner removed"); }
	public static void ShowSmartBanner() { Debug.Log("Ad: smart banner"); }
	public static void ShowCenterBanner() { Debug.Log("Ad: center banner"); }
	public static void ShowAdOnLevelFail() { Debug.Log("Ad: level fail"); }
	public static void ShowAdOnLevelCompleteOrPause() { Debug.Log("Ad: level complete or pause"); }
}
