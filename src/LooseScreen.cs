using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LooseScreen : MonoBehaviour
{
	public List<AudioClip> monsterLaugh;
	
	public GameObject UnlockedButtonLayout;
	public GameObject LockedButtonLayout;
	public GameObject BuyUnlock;
	
	public Animation looseImage;

	public EZScreenPlacement levelText;
	
	private HUD hud;
	private Level level;
	private MonsterHandler monsterHandler;
	


	public UIBtnChangePanel ticket;
	
	private void Awake()
	{
		hud = (HUD)FindObjectOfType(typeof(HUD));
		level = (Level)FindObjectOfType(typeof(Level));
		monsterHandler = (MonsterHandler)FindObjectOfType(typeof(MonsterHandler));
	}

	public void ShowScreen()
	{
		UnlockedButtonLayout.SetActiveRecursively(false);
		LockedButtonLayout.SetActiveRecursively(false);
		
		hud.ingamePauseButton(false);
		
		if(level.type == LevelType.Normal)
		{
			if(monsterHandler != null)
			{
				StartCoroutine(Display(monsterHandler.levelState));
			}
		}
	}
	
	private IEnumerator Display(LevelState levelState)
	{
		BackgroundColorChanger.ChangeColor(BackgroundColorChanger.InGameLooseColor);

		MessageService.SetInGameSoundEnabled(false);
		MessageService.SetInGameButtonsEnabled(false);
		
		if(ticket != null)
		{
			ticket.Hide(!levelState.gotTicket);
		}
		
		StoreViewUpdate();
		GameBuyAPI.storeUnlockUpdateEvent += StoreViewUpdate;
		
		levelText.PositionOnScreen();

#if UNITY_IPHONE || UNITY_ANDROID || UNITY_WEBPLAYER 
		string page = string.Format("{0}/{1}/Play/{2}", Application.platform, Localization.CurrentLanguage, Application.loadedLevelName);
	    string category = "ingame";
	    string action = "loose";
	    string label = Application.loadedLevelName;
	    int score = levelState.Score;
	    if(Google.analytics) {
	        Google.analytics.logEvent(page, category, action, label, score);
	    }
#endif
		MusicPlayer.Instance.FadeInMusic(monsterLaugh.GetRandom(), 0, false);
		
		yield return new WaitForSeconds(1.0f);
		
		looseImage.Play();
	}
	
	private void OnDisable()
	{
		GameBuyAPI.storeUnlockUpdateEvent -= StoreViewUpdate;
	}
	
	private void StoreViewUpdate()
	{
		if(UnlockedButtonLayout == null || LockedButtonLayout == null)
		{
			return;
		}
		
		if(PublishVersion.appType == PublishVersion.VERSION.FREE)
		{
			if(BuyUnlock) Destroy(BuyUnlock);
				
			if(GameSave.Instance.CurrentLevel != null)
			{
				if(GameSave.Instance.NextLevelUnlocked)
				{
					UnlockedButtonLayout.SetActiveRecursively(true);
					LockedButtonLayout.SetActiveRecursively(false);
				}
				else
				{
					UnlockedButtonLayout.SetActiveRecursively(false);
					LockedButtonLayout.SetActiveRecursively(true);
				}
			}
		}
		else
		{
			if(GameBuyAPI.Instance.isStoreUnlockLevelsBought)
			{
				if(BuyUnlock) Destroy(BuyUnlock);
				
				UnlockedButtonLayout.SetActiveRecursively(true);
				LockedButtonLayout.SetActiveRecursively(false);
			}
			else
			{
				if(BuyUnlock)
				{
					Color transparentColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					
					if(GameBuyAPI.Instance.isStoreProgressActivated)
					{
						transparentColor.a = 0.5f;
					}
					
					BuyUnlock.GetComponent<UIButton>().SetColor(transparentColor);
					
					if(GameBuyAPI.Instance.isStoreProgressActivated)
					{
						UnlockedButtonLayout.SetActiveRecursively(false);
						LockedButtonLayout.SetActiveRecursively(false);
					}
					else if(GameSave.Instance.CurrentLevel != null)
					{
						if(GameSave.Instance.NextLevelUnlocked)
						{
							UnlockedButtonLayout.SetActiveRecursively(true);
							LockedButtonLayout.SetActiveRecursively(false);
						}
						else
						{
							UnlockedButtonLayout.SetActiveRecursively(false);
							LockedButtonLayout.SetActiveRecursively(true);
						}
					}
				}
			}
		}
	}
}
