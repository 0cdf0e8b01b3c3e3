// Stand-in for the Twitter phone plugin: init, sign-in and a post succeed and answer through
// TwitterAndroidManager's events, raised during the call after the caller has subscribed; a post
// prints what would be posted.
using System;
using UnityEngine;

#pragma warning disable 0067 // events src/ subscribes to that this stand-in never raises

public static class TwitterAndroid
{
	private static bool _loggedIn;

	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("Twitter: init");
		TwitterAndroidManager.RaiseTwitterInitialized();
	}

	public static bool isLoggedIn()
	{
		return _loggedIn;
	}

	public static void logout()
	{
		Debug.Log("Twitter: logout");
		_loggedIn = false;
	}

	public static void showLoginDialog()
	{
		Debug.Log("Twitter: login");
		_loggedIn = true;
		TwitterAndroidManager.RaiseLoginDidSucceed("player");
	}

	public static void postUpdate(string status)
	{
		Debug.Log("Twitter post: " + status);
		TwitterAndroidManager.RaiseRequestSucceeded(status);
	}
}

public class TwitterAndroidManager : MonoBehaviour
{
	public static event Action twitterInitializedEvent;
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	internal static void RaiseTwitterInitialized()
	{
		if (twitterInitializedEvent != null) twitterInitializedEvent();
	}

	internal static void RaiseLoginDidSucceed(string username)
	{
		if (loginDidSucceedEvent != null) loginDidSucceedEvent(username);
	}

	internal static void RaiseRequestSucceeded(object result)
	{
		if (requestSucceededEvent != null) requestSucceededEvent(result);
	}
}
