/*
 * Drives the main menu panels and receives the menu button callbacks. Start brings in the panel
 * named by the stored InitialPanelKey value, or the start panel if there is none. It then applies
 * the store state, subscribes to store updates and starts store initialization if needed. Each
 * language method passes a code to ChangeLanguage, which hands it to the InitializeApplication and
 * returns to the start panel.
 */
using UnityEngine;

/// <summary>
/// Controls the menu
/// </summary>
public class MenuController : MonoBehaviour 
{
   /// <summary>
   /// Key looked up in PersistantGameData; its value names the panel to show first.
   /// </summary>
   public static string InitialPanelKey = "InitialPanel";

   public static string StartPanelName = "Start";
   public static string SelectWorldPanelName = "World";
   public static string FlowerParkPanelName = "FlowerPark";
   public static string LevelSelectPanelName = "Level";

   public AudioClip mainMenuMusic;
   public GameObject storeUnlockLevels;
   public InitializeApplication initializeApplication;

   public LevelMenu levels;

   /// <summary>
   /// Set in Start, so it is null before Start runs.
   /// </summary>
   public UIPanelManager panelManager {get; private set;}
	protected void Start()
	{
      // Cache the panel manager


      panelManager = GetComponent<UIPanelManager>();
      string initialPanelKeyValue;
      if (PersistantGameData.Instance.GetValue(InitialPanelKey, out initialPanelKeyValue))
      {
         panelManager.BringIn(initialPanelKeyValue);
      }
		else
		{
			panelManager.BringIn(StartPanelName);
		}
		
         // Applies the current store state once here; the event subscription covers later changes.
         StoreViewUpdate();
         GameBuyAPI.storeUnlockUpdateEvent += StoreViewUpdate;
         if (GameBuyAPI.Instance.isStoreInitialized == false)
         {
            GameBuyAPI.Instance.StoreInitialize();
         }
   }

   protected void OnEnable()
   {
      MusicPlayer.Instance.FadeInMusic(mainMenuMusic, 0.0f, true);
   }

   private void StoreViewUpdate()
   {
      // && binds tighter than ||, so the button is destroyed either when it exists and the unlock
      // is bought, or whenever the app type is FREE.
      if (storeUnlockLevels && GameBuyAPI.Instance.isStoreUnlockLevelsBought || PublishVersion.appType == PublishVersion.VERSION.FREE)
      {
         Destroy(storeUnlockLevels);
      }
      else if (storeUnlockLevels)
      {
         Color color = new Color(1, 1, 1, 1);
         if (GameBuyAPI.Instance.isStoreProgressActivated)
         {
            // While store progress is activated, the button is drawn at half opacity.
            color.a = 0.5f;
         }
         storeUnlockLevels.GetComponent<UIButton>().SetColor(color);
      }
   }

   public void ResetGameData()
   {
      initializeApplication.ResetGameData();
   }

	public void RateThisApp()
	{

        Debug.Log("Click: Rate");
		GameAPI.Instance.RateThisApp();

	}
	
	public void GotoGameCenter()
	{
        Debug.Log("Click: GameCenter");
		GameAPI.Instance.GameCenterOpen();
	}
	
	public void LikeFacebook()
	{
        Debug.Log("Click: Facebook");
		GameSocialAPI.Instance.LikeFacebook(null, null);
	}
	
	public void LikeTwitter()
	{
        Debug.Log("Click: Twitter");
		GameSocialAPI.Instance.LikeTwitter(null, null);
	}

   public void StoreGift()
	{
        Debug.Log("Click: Gift");
		GameAPI.Instance.StoreGift();
	}

      public void ChangeLanguageDE()
      {
         ChangeLanguage("de");
      }
   
   public void ChangeLanguageDK()
   {
      ChangeLanguage("dk");
   }
      
      public void ChangeLanguageFI()
      {
         ChangeLanguage("fi");
      }


   
   public void ChangeLanguageFR()
   {
      ChangeLanguage("fr");
   }
   public void ChangeLanguageIS()
   {
      ChangeLanguage("is");
   }
   
   public void ChangeLanguageNO()
   {
      ChangeLanguage("no");
   }

      public void ChangeLanguageSE()
      {
         ChangeLanguage("se");
      }
      public void ChangeLanguageSP()
      {
         ChangeLanguage("sp");
      }
   
   public void ChangeLanguageEN()
   {
      ChangeLanguage("en");
   }

   public void ChangeLanguageIT()
   {
      ChangeLanguage("it");
   }

      public void ChangeLanguageJP()
      {
         ChangeLanguage("jp");
      }
      
      private void ChangeLanguage(string language)
      {
         initializeApplication.changeLanguage(language);
         // Returns to the start panel once the language code has been handed over.
         panelManager.BringInImmediate(StartPanelName);
      }
}
