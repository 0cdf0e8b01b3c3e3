// Stand-in for the Facebook phone plugin: sign-in succeeds and keeps the session, a post prints
// what would be posted and succeeds; both answer through FacebookAndroidManager's events, raised
// during the call after the caller has subscribed.
using System;
using UnityEngine;

#pragma warning disable 0067 // events src/ subscribes to that this stand-in never raises

public static class FacebookAndroid
{
	private static bool _sessionValid;

	public static void init(string appId)
	{
		Debug.Log("Facebook: init " + appId);
	}

	public static bool isSessionValid()
	{
		return _sessionValid;
	}

	public static void showLoginDialog(string[] permissions)
	{
		Debug.Log("Facebook: login asking for " + string.Join(", ", permissions));
		_sessionValid = true;
		FacebookAndroidManager.RaiseAuthDidSucceed();
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string message)
	{
		Debug.Log("Facebook post: " + message + " | " + linkName + " " + link + " | " + linkToImage);
		FacebookAndroidManager.RaiseDialogDidSucceed("posted");
	}
}

public class FacebookAndroidManager : MonoBehaviour
{
	public static event Action authDidSucceedEvent;
	public static event Action<string> authDidFailEvent;
	public static event Action<string> dialogDidSucceedEvent;
	public static event Action<string> dialogDidFailEvent;
	public static event Action dialogWasCancelledEvent;

	internal static void RaiseAuthDidSucceed()
	{
		if (authDidSucceedEvent != null) authDidSucceedEvent();
	}

	internal static void RaiseDialogDidSucceed(string result)
	{
		if (dialogDidSucceedEvent != null) dialogDidSucceedEvent(result);
	}
}

public class FacebookManager : MonoBehaviour
{
}
