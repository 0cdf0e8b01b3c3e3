using UnityEngine;
/// <summary>
/// Session-wide singleton for game services, share plugins, store and rating.
/// </summary>
public class GameAPI : MonoBehaviour {
	
	#region Fields
	private static GameAPI _instance = null;
	public bool gameCenterHasMenuInitialized = false;
	private bool _gameCenterInitLogin = false;
	#endregion

	#region Properties
	/// <summary>
	/// On first access it builds its plugin manager objects as children, so they share its lifetime
	/// across scenes.
	/// </summary>
	public static GameAPI Instance{
		get{
			if(_instance == null){
				GameObject gameObject = new GameObject("GameAPI");
				_instance = gameObject.AddComponent<GameAPI>();
				gameObject.name = "GameAPI";
				DontDestroyOnLoad(gameObject);
				// Facebook
				{
					GameObject managerObject = new GameObject("FacebookManager");
					managerObject.AddComponent<FacebookManager>();
					managerObject.transform.parent = gameObject.transform;
				}
					
					// Facebook android
				{
					GameObject managerObject = new GameObject("FacebookAndroidManager");
					managerObject.AddComponent<FacebookAndroidManager>();
					managerObject.transform.parent = gameObject.transform;
				}
					
					// Etcetera android & ios
				{
					GameObject managerObject = new GameObject("EtceteraAndroidManager");
					managerObject.AddComponent<EtceteraAndroidManager>();
					managerObject.transform.parent = gameObject.transform;
				}
					
					// IAB android & ios
				{
					GameObject managerObject = new GameObject("StoreKitAndroidManager");
					managerObject.AddComponent<IABAndroidManager>();
					managerObject.transform.parent = gameObject.transform;
				}
					
					// Twitter android
				{
					GameObject managerObject = new GameObject("TwitterAndroidManager");
					managerObject.AddComponent<TwitterAndroidManager>();
					managerObject.transform.parent = gameObject.transform;
					// force logout
					if(TwitterAndroid.isLoggedIn()) { 
						TwitterAndroid.logout();
					}
				}
			}
			return _instance;
		}
	}
	#endregion

	#region Methods
	public void Init() {
	}
	public void StoreGift() {
	}
	#region Game Center
	/// <summary>
	/// Init the GameCenter
	/// </summary>
	public void GameCenterInitialize() {
		Debug.Log("GameCenter: init");
	}

	public void GameCenterReset() {
	}

	/// <summary>
	/// Check if gamecenter is available
	/// </summary>
	/// <returns></returns>
	public bool isGameCenterAvailable() {
		return GameCenterBinding.isGameCenterAvailable();
	}

	/// <summary>
	/// Opens GameCenter overlay and login if needed
	/// </summary>
	public void GameCenterOpen() {
	}

	private void playerLogin() {
	}
	private void playerAuthenticated() {
	}

	private void playerFailedToAuthenticate(string error) {
	}

	/// <summary>
	/// Clears all the bindings. libUnity.DLL will crash if bindings listens to nonexistings methods.
	/// e.g. if app is in background
	/// </summary>
	private void clearEventsAuth(){
		// Removing handlers that are not subscribed is allowed for C# events and does nothing.
		GameCenterManager.playerAuthenticated -= playerAuthenticated;
		GameCenterManager.playerFailedToAuthenticate -=playerFailedToAuthenticate;
	}

	/// <summary>
	/// Save a score to the world
	/// </summary>
	public void SaveLevelScore(string levelname, int score) {
		Debug.Log("GameCenter save score: " + levelname + ", score: " + score);
	}

	/// <summary>
	/// Save a world score
	/// </summary>
	public void SaveWorldScore(string worldname, int score) {
		// Only logs; no score is sent.
		Debug.Log("GameCenter: Save '" + worldname + "', score '" + score + "'");
	}
	/// <summary>
	/// If saving a score was successful
	/// </summary>
	/// <param name="message">Message.</param>
	private void saveScoreSuccess(string message) {
		// Handlers are removed once the report finishes, so a later report does not call them
		// twice.
		clearEventsScore();
		Debug.Log("GameCenter: saved world score");	
	}
	/// <summary>
	/// If saving was unsuccessful
	/// </summary>
	/// <param name="error">Error.</param>
	private void saveReportFailed(string error) {
		clearEventsScore();
		Debug.Log("GameCenter: failed to save score");
		if (Google.analytics) {
			Google.analytics.logPageView(
				string.Join("/", new string[] { Application.platform.ToString(), Localization.CurrentLanguage,"Menu","GameCenter", "Error", "SaveScore" })
			);
		}
	}
	
	/// <summary>
	/// Clears the events score.
	/// </summary>
	private void clearEventsScore()
	{
		GameCenterManager.reportScoreFinished -= saveScoreSuccess;
		GameCenterManager.reportScoreFailed -= saveReportFailed;
	}

	#endregion
	/// <summary>
	/// Rates the this app.
	/// </summary>
	public void RateThisApp()
	{
		if (Google.analytics) {
			string path = string.Join("/", new string[] { Application.platform.ToString(), Localization.CurrentLanguage,"Menu","Rate" });
			Google.analytics.logPageView(path);
		}
		// The final false is passed straight through to the plugin call.
		EtceteraAndroid.askForReviewNow(Localization.GetLocalizedPhrase("REVIEW_TITLE"), Localization.GetLocalizedPhrase("REVIEW_MESSAGE"),Localization.GetLocalizedPhrase("REVIEW_ANDROID_APPPACKAGE"),false);
	}
	#endregion
}
