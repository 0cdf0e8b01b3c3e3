/*
 * Runs the Android in-app unlock flow for one of three product ids, and records the result in
 * PlayerPrefs and in the exposed flags. StoreUnlock either completes at once from saved
 * PlayerPrefs flags, or shows a progress dialog and initializes billing. The billing-supported
 * callback then restores past transactions and collects the restored ids. Five seconds after the
 * restore succeeds, a coroutine either completes from what was restored or starts a purchase. Each
 * stage first unsubscribes the billing handlers it manages and attaches only its own, and
 * storeUnlockUpdateEvent listeners are told whenever the flags may have changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBuyAPI : MonoBehaviour
{
    /// <summary>
    /// Created lazily by Instance; static, so every scene shares one store state.
    /// </summary>
    private static GameBuyAPI _instance = null;

	private bool _isStoreInitialized = false;
	private bool _isStoreUnlockLevelsBought = false;
	/// <summary>
	/// Set by StoreUnlock and cleared when the flow ends in a direct completion, cancel, failure,
	/// restore error or missing billing. A completion reached during a restore leaves it set.
	/// </summary>
	private bool _isStoreProgressActivated = false;

	/// <summary>
	/// Product ids sent to billing. StorePurchaseSuccess matches the same literal strings in its
	/// switch, so the two places must change together.
	/// </summary>
	private string _storeUnlockLevelsId = "unlock_all_levels_android";
	private string _storeUnlockFreemiumId = "unlock_game_android";
	private string _storeUnlockFreemiumDonateId = "unlock_game_donate_android";

	/// <summary>
	/// Copies of the StoreUnlock arguments, used to choose the product id and the analytics group.
	/// </summary>
	private bool _unlockFreemium = false;
	private bool _storeUnlockFreemiumDonate = false;

	/// <summary>
	/// Path segment added to every analytics page view in one flow. For example,
	/// StoreUnlock/Freemium/Donate when both freemium and donate are requested.
	/// </summary>
	private string _storeUnlockAnalyticsGroup = string.Empty;
	/// <summary>
	/// Product id chosen by the last StoreUnlock; compared against the restored ids once the
	/// restore finishes.
	/// </summary>
	private string _storeUnlockCurrentId = null;

	/// <summary>
	/// When set, a direct completion that shows its success alert also loads the Splash scene.
	/// </summary>
	private bool _storeGotoSplashWhenDone = false;

	/// <summary>
	/// True from a supported-billing callback until the restore coroutine resumes. Purchase
	/// callbacks in that window are counted as restored items, not as a new purchase.
	/// </summary>
	private bool isRunningRestore = false;

	/// <summary>
	/// Ids reported as purchased during the current restore; a new list is made for each restore.
	/// </summary>
	private List<string> restoreIds;

    /// <summary>
    /// Creates the host GameObject on first access and marks it DontDestroyOnLoad, so store
    /// callbacks still reach this component after scene changes.
    /// </summary>
    public static GameBuyAPI Instance{
        get{
            if (_instance == null)
            {
				GameObject apiObject = new GameObject("GameBuyAPI");
				_instance = apiObject.AddComponent<GameBuyAPI>();
				
				apiObject.name = "GameBuyAPI";
				DontDestroyOnLoad(apiObject);
            }
            return _instance;
        }
    }
	
	#region properties
	public bool isStoreInitialized
	{
		get { return _isStoreInitialized; }
	}
	
	public bool isStoreUnlockLevelsBought
	{
		get { return _isStoreUnlockLevelsBought; }
		// The setter changes only the in-memory flag and leaves the UNLOCKED_LEVELS pref
		// untouched.
		set { _isStoreUnlockLevelsBought = value; }
	}
	
	public bool isStoreProgressActivated
	{
		get { return _isStoreProgressActivated; }
	}
	#endregion
	
	#region events
	public delegate void StoreUnlockUpdate();
	public static event StoreUnlockUpdate storeUnlockUpdateEvent;
	#endregion
	
	#region public methods
	/// <summary>
	/// Loads the level-unlock flag from the UNLOCKED_LEVELS pref. A missing pref reads as 0, which
	/// skips the branch without clearing the flag.
	/// </summary>
	public void StoreInitialize()
	{
		_isStoreInitialized = true;
		Debug.Log("Store: init ");
		if(PlayerPrefs.GetInt("UNLOCKED_LEVELS") == 1)
		{
			Debug.Log("Store: has bought");
			_isStoreUnlockLevelsBought =true;
		}
		if(storeUnlockUpdateEvent != null) storeUnlockUpdateEvent();
	}
	
	/// <summary>
	/// Starts one unlock flow. Example: unlockFreemium true with unlockWithDonate true picks the
	/// donate id and the group StoreUnlock/Freemium/Donate. unlockFreemium false ignores
	/// unlockWithDonate and picks the levels id with the group StoreUnlock/Levels.
	/// </summary>
	public void StoreUnlock(bool gotoSplash = true, bool unlockFreemium = true,bool unlockWithDonate = false)
	{
		// Drops handlers from any earlier flow before new ones are attached, so repeated calls do
		// not stack subscriptions.
		StoreClearEvents();
		_storeUnlockFreemiumDonate = unlockWithDonate;
		_unlockFreemium = unlockFreemium;
		_isStoreProgressActivated = true;
		_storeGotoSplashWhenDone = gotoSplash;
		
		if(_unlockFreemium && _storeUnlockFreemiumDonate)
		{
			_storeUnlockCurrentId = _storeUnlockFreemiumDonateId;
		} 
		else if(_unlockFreemium)
		{
			_storeUnlockCurrentId = _storeUnlockFreemiumId;
		}
		else
		{
			_storeUnlockCurrentId = _storeUnlockLevelsId;
		}
		
		_storeUnlockAnalyticsGroup = _unlockFreemium ? "StoreUnlock/Freemium" : "StoreUnlock/Levels";
		
		if(_unlockFreemium && _storeUnlockFreemiumDonate)
		{
			_storeUnlockAnalyticsGroup += "/Donate";
		}
		
		Debug.Log("#Store: Unlock Freemium: " + _unlockFreemium);
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Start");
		}
		// Listeners see isStoreProgressActivated as true before any dialog or billing call.
		if(storeUnlockUpdateEvent != null) storeUnlockUpdateEvent();
		Debug.Log("#Store: InitializeStore");
		
		// A locally saved unlock completes without billing but still shows the success alert. The
		// donate check comes before the plain freemium check, so a donate request is satisfied
		// only by its own pref.
		if(PlayerPrefs.GetInt("UNLOCKED_LEVELS") == 1 && !_unlockFreemium)
		{
			Debug.Log("#Store: local levels");
			StoreUnlockCompleted(_storeUnlockLevelsId,false);
		}
		else if(PlayerPrefs.GetInt("UNLOCKED_FREEMIUM_DONATE") == 1 && _unlockFreemium && _storeUnlockFreemiumDonate)
		{
			Debug.Log("#Store: local freemium");
			StoreUnlockCompleted(_storeUnlockFreemiumDonateId,false);
		}
		else if(PlayerPrefs.GetInt("UNLOCKED_FREEMIUM") == 1 && _unlockFreemium)
		{
			Debug.Log("#Store: local freemium");
			StoreUnlockCompleted(_storeUnlockFreemiumId,false);
		}
		else
		{
			// No saved unlock: the progress dialog stays up until a later callback hides it.
			// Billing support is reported asynchronously to StoreUnlockBilling.
			EtceteraAndroid.showProgressDialog(Localization.GetLocalizedPhrase("STORE_WORKING"),string.Empty);
			IABAndroidManager.billingSupportedEvent += StoreUnlockBilling;
			IABAndroid.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
		}
	}
	
	/// <summary>
	/// Removing a handler that is not attached does nothing for C# events, so this runs at the
	/// start of every stage whatever is subscribed.
	/// </summary>
	private void StoreClearEvents()
	{
		IABAndroidManager.billingSupportedEvent -= StoreUnlockBilling;
		IABAndroidManager.transactionRestoreFailedEvent -= StoreRestoreBillingError;
		IABAndroidManager.transactionsRestoredEvent -= StoreRestoreBillingSuccess;
		IABAndroidManager.purchaseCancelledEvent -= StorePurchaseCancel;
		IABAndroidManager.purchaseFailedEvent -= StorePurchaseFailed;
		IABAndroidManager.purchaseSucceededEvent -= StorePurchaseSuccess;
	}

	/// <summary>
	/// When billing is supported, starts a restore with a fresh id list and listens for the restore
	/// result and for per-item purchase callbacks. Otherwise it resets the flags, notifies
	/// listeners, hides the dialog and shows the no-payment alert.
	/// </summary>
	private void StoreUnlockBilling(bool supported)
	{
		StoreClearEvents();
		if(supported)
		{
			Debug.Log("#Store: unlock billing support : " + supported);
			if(Google.analytics)
			{
				Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Restore");
			}
			isRunningRestore = true;
			restoreIds = new List<string>();
			IABAndroidManager.transactionRestoreFailedEvent += StoreRestoreBillingError;
			IABAndroidManager.transactionsRestoredEvent += StoreRestoreBillingSuccess;
			IABAndroidManager.purchaseSucceededEvent += StorePurchaseSuccess;
			Debug.Log("#Store: restore transactions");
			IABAndroid.restoreTransactions();
		}
		else
		{
			Debug.Log("#Store: unlock billing support : " + supported);
			if(Google.analytics)
			{
				Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Error");
			}
			_isStoreUnlockLevelsBought = false;
			if(storeUnlockUpdateEvent != null) storeUnlockUpdateEvent();
			_isStoreProgressActivated = false;
			EtceteraAndroid.hideProgressDialog();
			EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("STORE_NOPAYMENT_TITLE"),Localization.GetLocalizedPhrase("STORE_NOPAYMENT_BODY"), Localization.GetLocalizedPhrase("STORE_NOPAYMENT_BUTTON"));
		}
	}
	
	/// <summary>
	/// A restore error ends the flow: progress is cleared, handlers are removed, the missing-item
	/// alert is shown and the dialog is hidden.
	/// </summary>
	private void StoreRestoreBillingError(string error)
	{
		Debug.Log("#Store: restore error " + error);
		_isStoreProgressActivated = false;
		StoreClearEvents();
		EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("STORE_MISSING_TITLE"),Localization.GetLocalizedPhrase("STORE_MISSING_BODY"), Localization.GetLocalizedPhrase("STORE_MISSING_BUTTON"));
		if(storeUnlockUpdateEvent != null) storeUnlockUpdateEvent();
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Restore/Error");
		}
		EtceteraAndroid.hideProgressDialog();
	}
	
	/// <summary>
	/// StorePurchaseSuccess stays subscribed through the coroutine's five-second wait, so restored
	/// items reported in that time still reach restoreIds.
	/// </summary>
	private void StoreRestoreBillingSuccess()
	{
		StartCoroutine(StoreRestoreCompleted());
	}
	
	private IEnumerator StoreRestoreCompleted()
	{
		// Five seconds of scaled time; WaitForSeconds does not advance while Time.timeScale is 0.
		yield return new WaitForSeconds(5);

		Debug.Log("#Store: restored billing completed");
		
		// Cleared before the purchase is started, so any purchase callback after this point is
		// treated as a direct purchase.
		isRunningRestore = false;
		StoreClearEvents();
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Restore/Success");
		}
		
		// Example: current id unlock_game_android, the restore reported only
		// unlock_all_levels_android, and UNLOCKED_FREEMIUM is 0. hasUnlocked stays false and a
		// purchase is started.
		bool hasUnlocked = restoreIds.Contains(_storeUnlockCurrentId);
		Debug.Log("   Want to unlock id: " + _storeUnlockCurrentId);
		Debug.Log("   Has already unlocked in restore so skip?: " + hasUnlocked);
		
		EtceteraAndroid.hideProgressDialog();
		
		// && binds tighter than ||, so each freemium id is paired with its own pref.
		if(_storeUnlockCurrentId == _storeUnlockFreemiumId && PlayerPrefs.GetInt("UNLOCKED_FREEMIUM") == 1 ||
		   _storeUnlockCurrentId == _storeUnlockFreemiumDonateId && PlayerPrefs.GetInt("UNLOCKED_FREEMIUM_DONATE") == 1)
		{
			hasUnlocked = true;
		}
		
		Debug.Log("   Has already unlocked in restore so skip? #2: " + hasUnlocked);
		
		// Already owned: completion shows the success alert and, if requested, loads Splash.
		if(hasUnlocked)
		{
			StoreUnlockCompleted(_storeUnlockCurrentId, false);
		}
		else
		{
			// Handlers for the purchase itself are attached after the clear above.
			IABAndroidManager.purchaseCancelledEvent += StorePurchaseCancel;
			IABAndroidManager.purchaseFailedEvent += StorePurchaseFailed;
			IABAndroidManager.purchaseSucceededEvent += StorePurchaseSuccess;
			Debug.Log("      unlock now: " + _storeUnlockCurrentId);
			IABAndroid.purchaseProduct(_storeUnlockCurrentId);
		}
	}

	/// <summary>
	/// A cancel ends the flow with no alert; only the dialog is hidden.
	/// </summary>
	private void StorePurchaseCancel(string error)
	{
		Debug.Log("#Store: buy cancel: " + error);
		StoreClearEvents();
		_isStoreProgressActivated = false;
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Buy/Cancel");
		}
		if(storeUnlockUpdateEvent != null) storeUnlockUpdateEvent();
		EtceteraAndroid.hideProgressDialog();
	}

	/// <summary>
	/// While a restore is running, a failure leaves the subscriptions, the progress flag and the
	/// dialog unchanged. In every case listeners are notified and the failed alert is shown.
	/// </summary>
	private void StorePurchaseFailed(string error)
	{
		Debug.Log("#Store: buy failed " + error);
		if(isRunningRestore == false) 
		{
			StoreClearEvents();
			_isStoreProgressActivated = false;
			EtceteraAndroid.hideProgressDialog();
		}
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Buy/Failed");
		}
		if(storeUnlockUpdateEvent != null) storeUnlockUpdateEvent();
		EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("STORE_FAILED_TITLE"),Localization.GetLocalizedPhrase("STORE_FAILED_BODY"), Localization.GetLocalizedPhrase("STORE_FAILED_BUTTON"));
	}
	
	/// <summary>
	/// Handles both items reported by a restore and a direct purchase. During a restore the id is
	/// recorded and unlocked with no alert or scene load. Otherwise the handlers are removed first
	/// and the unlock shows its alert.
	/// </summary>
	private void StorePurchaseSuccess(string msg)
	{
		if(isRunningRestore == true)
		{
			restoreIds.Add(msg);
		}
		else
		{
			StoreClearEvents();
		}
		Debug.Log("#Store: buy success id: " + msg + ", is running thru restore: " + isRunningRestore);
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Buy/Success");
		}
		
		// Ids outside the three cases leave this false.
		bool hasMoneyAlreadyUnlocked = false;
		switch(msg)
		{
			case "unlock_game_android":
			hasMoneyAlreadyUnlocked = PlayerPrefs.GetInt("UNLOCKED_FREEMIUM") == 1;
			break;
			case "unlock_game_donate_android":
			hasMoneyAlreadyUnlocked = PlayerPrefs.GetInt("UNLOCKED_FREEMIUM_DONATE") == 1;
			break;
			case "unlock_all_levels_android":
			hasMoneyAlreadyUnlocked = PlayerPrefs.GetInt("UNLOCKED_LEVELS") == 1;
			break;
		}
		
		Debug.Log("   Has already unlocked internally: " + hasMoneyAlreadyUnlocked);
		
		if(hasMoneyAlreadyUnlocked == false && isRunningRestore == true)
		{
			StoreUnlockCompleted(msg,true);
		}
		else if(isRunningRestore == true)
		{
			StoreUnlockCompleted(msg,true);
		}
		else
		{
			StoreUnlockCompleted(msg,false);
		}
	}
	
	/// <summary>
	/// Applies one unlock. A freemium id sets its pref and APP_TYPE; the levels id unlocks every
	/// level in GameSave and sets the bought flag and pref. An unknown id changes no state but
	/// still logs success analytics and can load Splash.
	/// </summary>
	private void StoreUnlockCompleted(string unlockId, bool skipReloadAndNotifications = false)
	{
		// During a restore the progress flag stays set; a later direct completion, cancel or
		// failure clears it.
		if(isRunningRestore == false)
		{
			_isStoreProgressActivated = false;
		}
		
		Debug.Log("complete: skipReloadAndNotifications: " + skipReloadAndNotifications + ", _storeGotoSplashWhenDone: " + _storeGotoSplashWhenDone);

		if(unlockId == _storeUnlockFreemiumId || unlockId == _storeUnlockFreemiumDonateId)
		{
			Debug.Log("#Store: Unlock Freemium completed: " + unlockId);
			if(unlockId == _storeUnlockFreemiumId)
			{
				PlayerPrefs.SetInt("UNLOCKED_FREEMIUM",1);
			}
			else if(unlockId == _storeUnlockFreemiumDonateId)
			{
				PlayerPrefs.SetInt("UNLOCKED_FREEMIUM_DONATE",1);
			}
			
			PlayerPrefs.SetString("APP_TYPE", "GAME");
			
			if(storeUnlockUpdateEvent != null) storeUnlockUpdateEvent();
			if(skipReloadAndNotifications == false)
			{
				EtceteraAndroid.hideProgressDialog();
				EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("STORE_SUCCESS_FREEMIUM_TITLE"),Localization.GetLocalizedPhrase("STORE_SUCCESS_FREEMIUM_BODY"), Localization.GetLocalizedPhrase("STORE_SUCCESS_FREEMIUM_BUTTON"));
			}
		}
		else if(unlockId == _storeUnlockLevelsId)
		{
			Debug.Log("#Store: Unlock all levels completed");
			GameSave.Instance.UnlockAllLevels();
			_isStoreUnlockLevelsBought = true;
			PlayerPrefs.SetInt("UNLOCKED_LEVELS",1);
			
			if(storeUnlockUpdateEvent != null) storeUnlockUpdateEvent();
			if(skipReloadAndNotifications == false)
			{
				EtceteraAndroid.hideProgressDialog();
				EtceteraAndroid.showAlert(Localization.GetLocalizedPhrase("STORE_SUCCESS_LEVELS_TITLE"),Localization.GetLocalizedPhrase("STORE_SUCCESS_LEVELS_BODY"), Localization.GetLocalizedPhrase("STORE_SUCCESS_LEVELS_BUTTON"));
			}
		}
		if(Google.analytics)
		{
			Google.analytics.logPageView(Application.platform + "/" + Localization.CurrentLanguage + "/Menu/" + _storeUnlockAnalyticsGroup + "/Success");
		}
		// Splash is loaded only for a direct unlock that showed its alert.
		if(_storeGotoSplashWhenDone && isRunningRestore == false && skipReloadAndNotifications == false)
		{
			Application.LoadLevel("Splash");
		}
	}
	#endregion
}
