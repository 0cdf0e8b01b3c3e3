/*
 * Posts a share message to Facebook or Twitter from the menu or from play, logs each stage to
 * Google analytics and shows localized alerts. Each network runs as a chain of callbacks. An
 * existing session skips login; otherwise the plugin is initialized and a login dialog is shown. A
 * successful login attaches the result handlers and makes the post. The level and score passed in
 * are kept in fields for the later post and select the Play or Menu analytics segment.
 */
using UnityEngine;

public class GameSocialAPI : MonoBehaviour
{
	/// <summary>
	/// Lazy singleton on a GameObject kept across scene loads, like GameBuyAPI.
	/// </summary>
	private static GameSocialAPI _instance = null;
	
	/// <summary>
	/// Arguments of the last LikeFacebook call, read later by OnFacebookLoginSuccess. A null level
	/// means a menu share.
	/// </summary>
	private string _likeFacebookLevel = null;
	private string _likeFacebookScore = null;
	/// <summary>
	/// Play when a level was given, Menu otherwise; used as a segment in every Facebook page view.
	/// </summary>
	private string _likeFacebookGoogleState = null;
	
	/// <summary>
	/// Arguments of the last LikeTwitter call, read by OnTwitterLoginSuccess when the tweet is
	/// built.
	/// </summary>
	private string _twitterLevel = null;
	private string _twitterScore = null;
	private string _twitterGoogleState = null;
	
	public static GameSocialAPI Instance{
		get{
			if (_instance == null)
			{
				GameObject apiObject = new GameObject("GameSocialAPI");
				_instance = apiObject.AddComponent<GameSocialAPI>();
				
				apiObject.name = "GameSocialAPI";
				DontDestroyOnLoad(apiObject);
			}
			return _instance;
		}
	}
	
	#region facebook
	/// <summary>
	/// Example: LikeFacebook("3", "1200") sets state Play and later formats the in-game message
	/// with level 3 and score 1200. LikeFacebook() sets Menu and uses the fixed message.
	/// </summary>
	public void LikeFacebook(string level = null, string score = null)
	{
		// Removes handlers left from an earlier attempt before any new one is attached.
		cleanFacebookEvents();

		Debug.Log("#Facebook: Start, has session: " + FacebookAndroid.isSessionValid());
		_likeFacebookLevel = level;
		_likeFacebookScore = score;
		
		_likeFacebookGoogleState = (_likeFacebookLevel != null) ? "Play" : "Menu";
		
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _likeFacebookGoogleState + "/Facebook/Start");
		}		
		
		// With a valid session the post dialog opens at once. Otherwise the login result arrives
		// through the auth events.
		if(FacebookAndroid.isSessionValid())
		{
			OnFacebookLoginSuccess();
		} else{
			FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
			FacebookAndroidManager.authDidSucceedEvent += OnFacebookLoginSuccess;
			FacebookAndroidManager.authDidFailEvent += OnFacebookLoginFailed;

			// The login dialog requests the publish_stream permission.
			FacebookAndroid.showLoginDialog(new string[] {"publish_stream"});
		}
	}
	
	/// <summary>
	/// Swaps the login handlers for dialog handlers, then opens the post dialog. With no level the
	/// fixed message is used; otherwise the in-game format gets the level as {0} and the score as
	/// {1}.
	/// </summary>
	void OnFacebookLoginSuccess()
	{
		cleanFacebookEvents();
		Debug.Log("#Facebook: Post");

		FacebookAndroidManager.dialogDidSucceedEvent += OnFacebookPostSuccess;
		FacebookAndroidManager.dialogDidFailEvent += OnFacebookPostFailed;
		FacebookAndroidManager.dialogWasCancelledEvent += OnFacebookPostNotComplete;
		if(_likeFacebookLevel == null)
		{
			if(Google.analytics)
			{
				Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _likeFacebookGoogleState + "/Facebook/Post");
			}
			FacebookAndroid.showPostMessageDialogWithOptions(
				Localization.GetLocalizedPhrase("FACEBOOK_POST_LINK_URL_ANDROID"),
				Localization.GetLocalizedPhrase("FACEBOOK_POST_LINK_TEXT"),
				Localization.GetLocalizedPhrase("FACEBOOK_POST_LINK_IMAGE"),
				Localization.GetLocalizedPhrase("FACEBOOK_POST_MESSAGE"));
		}
		else
		{
			if(Google.analytics)
			{
				// The in-game path also includes the loaded scene name.
				Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _likeFacebookGoogleState + "/" + Application.loadedLevelName + "/Facebook/Post");
			}
			string inGameLike = string.Format(Localization.GetLocalizedPhrase("FACEBOOK_POST_MESSAGE_INGAME"), _likeFacebookLevel, _likeFacebookScore);
			FacebookAndroid.showPostMessageDialogWithOptions(
				Localization.GetLocalizedPhrase("FACEBOOK_POST_LINK_URL_ANDROID"),
				Localization.GetLocalizedPhrase("FACEBOOK_POST_LINK_TEXT"),
				Localization.GetLocalizedPhrase("FACEBOOK_POST_LINK_IMAGE"),
				inGameLike);
		}
	}
	
	/// <summary>
	/// A login failure removes all Facebook handlers and shows the failure alert.
	/// </summary>
	void OnFacebookLoginFailed (string error)
	{
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _likeFacebookGoogleState + "/Facebook/Login/Failed");
		}
		cleanFacebookEvents();
		Debug.Log("#Facebook login failed");
		
		EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("FACEBOOK_FAILED_TITLE"),Localization.GetLocalizedPhrase("FACEBOOK_FAILED_BODY"),Localization.GetLocalizedPhrase("FACEBOOK_FAILED_BUTTON"));
	}
	
	/// <summary>
	/// A cancelled post dialog is logged under Login/Cancel and shows no alert.
	/// </summary>
	void OnFacebookPostNotComplete()
	{
		Debug.Log("#Facebook cancel");
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _likeFacebookGoogleState + "/Facebook/Login/Cancel");
		}
		cleanFacebookEvents();
	}
	
	void OnFacebookPostFailed (string error)
	{
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _likeFacebookGoogleState + "/Facebook/Post/Failed");
		}
		cleanFacebookEvents();
		Debug.Log("#Facebook post failed: " + error);
		EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("FACEBOOK_FAILED_TITLE"),Localization.GetLocalizedPhrase("FACEBOOK_FAILED_BODY"), Localization.GetLocalizedPhrase("FACEBOOK_FAILED_BUTTON"));
	}
	
	/// <summary>
	/// Success leaves the dialog handlers subscribed; the next LikeFacebook call removes them.
	/// </summary>
	void OnFacebookPostSuccess (string success)
	{
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _likeFacebookGoogleState + "/Facebook/Post/Success");
		}
		Debug.Log("#Facebook post success: " + success);
		EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("FACEBOOK_POST_SUCCESS_TITLE"),Localization.GetLocalizedPhrase("FACEBOOK_POST_SUCCESS_BODY"), Localization.GetLocalizedPhrase("FACEBOOK_POST_SUCCESS_BUTTON"));
	}
	
	/// <summary>
	/// Removing a handler that is not attached does nothing, so this can be called at any stage of
	/// the chain.
	/// </summary>
	void cleanFacebookEvents()
	{
		FacebookAndroidManager.authDidSucceedEvent -= OnFacebookLoginSuccess;
		FacebookAndroidManager.authDidFailEvent	-= OnFacebookLoginFailed;

		FacebookAndroidManager.dialogDidSucceedEvent -= OnFacebookPostSuccess;
		FacebookAndroidManager.dialogDidFailEvent -= OnFacebookPostFailed;
		FacebookAndroidManager.dialogWasCancelledEvent -= OnFacebookPostNotComplete;
	}
	#endregion
	
	#region twitter
	/// <summary>
	/// A logged-in user goes straight to the post. Otherwise the plugin is initialized first and
	/// the login dialog follows.
	/// </summary>
	public void LikeTwitter(string level = null, string score = null)
	{
		_twitterLevel = level;
		_twitterScore = score;
		
		_twitterGoogleState = (_twitterLevel != null) ? "Play" : "Menu";
		
		if(Google.analytics)
		{
			// Twitter page views include the loaded scene name in every state.
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _twitterGoogleState + "/" + Application.loadedLevelName + "/Twitter/Start");
		}	
		Debug.Log("twitter, logged in: " + TwitterAndroid.isLoggedIn ());
		if(TwitterAndroid.isLoggedIn())
		{
			// The string argument is not read by the handler.
			OnTwitterAndroidLoginSuccess("yes");
		} else{
			// The initialization result arrives on twitterInitializedEvent, which leads to the
			// login dialog.
			TwitterAndroidManager.twitterInitializedEvent += OnTwitterAndroidInitialized;
			TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY","YOUR_TWITTER_CONSUMER_SECRET");
		}
	}

	/// <summary>
	/// Clears every Twitter handler, including this one, before attaching the login handlers.
	/// </summary>
	void OnTwitterAndroidInitialized()
	{
		Debug.Log("Twitter, initialized");
		cleanTwitterEvents();
		TwitterAndroidManager.loginDidSucceedEvent += OnTwitterAndroidLoginSuccess;
		TwitterAndroidManager.loginDidFailEvent += OnTwitterLoginFailed;
		TwitterAndroid.showLoginDialog();
	}

	/// <summary>
	/// Adapts the login event's string signature to the parameterless handler.
	/// </summary>
	void OnTwitterAndroidLoginSuccess(string message)
	{
		OnTwitterLoginSuccess();
	}
	
	/// <summary>
	/// Clears handlers, logs login success and the post, builds the tweet and attaches request
	/// handlers before posting. A null level gives TWITTER_POST_MESSAGE; a level gives the in-game
	/// format with the level and score.
	/// </summary>
	void OnTwitterLoginSuccess()
	{
		Debug.Log("## twitter is inside, go");
		cleanTwitterEvents();
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _twitterGoogleState + "/" + Application.loadedLevelName + "/Twitter/Login/Success");
		}	
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _twitterGoogleState + "/" + Application.loadedLevelName + "/Twitter/Post");
		}		
		string ingameLike = (_twitterLevel != null) ? string.Format(Localization.GetLocalizedPhrase("TWITTER_POST_MESSAGE_INGAME"), _twitterLevel, _twitterScore) : Localization.GetLocalizedPhrase("TWITTER_POST_MESSAGE");
		Debug.Log("Ingame facebook: " + ingameLike);
		TwitterAndroidManager.requestSucceededEvent += OnTwitterPostAndroidSuccess;
		TwitterAndroidManager.requestFailedEvent += OnTwitterPostFailed;
		
		TwitterAndroid.postUpdate (ingameLike);
	}
	
	/// <summary>
	/// A login failure removes all Twitter handlers and shows the failure alert.
	/// </summary>
	void OnTwitterLoginFailed (string error)
	{
		Debug.Log("## twitter error " + error);
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _twitterGoogleState + "/" + Application.loadedLevelName + "/Twitter/Login/Failed");
		}	
		cleanTwitterEvents();
		EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("TWITTER_FAILED_TITLE"),Localization.GetLocalizedPhrase("TWITTER_FAILED_BODY"), Localization.GetLocalizedPhrase("TWITTER_FAILED_BUTTON"));
	}
	
	/// <summary>
	/// A failed post request removes handlers and shows the same alert as a login failure.
	/// </summary>
	void OnTwitterPostFailed (string error)
	{
		Debug.Log("## message error " + error);
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _twitterGoogleState + "/" + Application.loadedLevelName + "/Twitter/Post/Failed");
		}	
		cleanTwitterEvents();
		EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("TWITTER_FAILED_TITLE"),Localization.GetLocalizedPhrase("TWITTER_FAILED_BODY"), Localization.GetLocalizedPhrase("TWITTER_FAILED_BUTTON"));
	}
	
	void OnTwitterPostiOSSuccess() 
	{
		Debug.Log("## message is sent");
		cleanTwitterEvents();
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _twitterGoogleState + "/" + Application.loadedLevelName + "/Twitter/Post/Success");
		}
	}
	
	/// <summary>
	/// A successful request removes handlers, logs the success and shows the success alert; result
	/// is not read.
	/// </summary>
	void OnTwitterPostAndroidSuccess(object result)
	{
		Debug.Log("## message is sent");
		cleanTwitterEvents();
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/" + _twitterGoogleState + "/" + Application.loadedLevelName + "/Twitter/Post/Success");
		}
		EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("TWITTER_POST_SUCCESS_TITLE"),Localization.GetLocalizedPhrase("TWITTER_POST_SUCCESS_BODY"), Localization.GetLocalizedPhrase("TWITTER_POST_SUCCESS_BUTTON"));
	}
	
	/// <summary>
	/// Covers every Twitter event this class subscribes to, so each stage starts from no handlers.
	/// </summary>
	void cleanTwitterEvents()
	{
		TwitterAndroidManager.twitterInitializedEvent -= OnTwitterAndroidInitialized;
		TwitterAndroidManager.loginDidSucceedEvent	-= OnTwitterAndroidLoginSuccess;
		TwitterAndroidManager.loginDidFailEvent -= OnTwitterLoginFailed;
		TwitterAndroidManager.requestSucceededEvent	-= OnTwitterPostAndroidSuccess;
		TwitterAndroidManager.requestFailedEvent -= OnTwitterPostFailed;
	}
	#endregion
}
