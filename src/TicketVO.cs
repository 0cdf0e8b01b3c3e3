/*
 * Static helpers that keep ticket state in PlayerPrefs under per-ticket keys: an unlock flag, plus
 * the best pickup counts and score for each ticket. The lock helpers ignore an id of -1, and that
 * id always reads as locked.
 */
using UnityEngine;

public class TicketVO
{
	public TicketVO()
	{
		
	}
	
	public static void UnlockTicket(int id)
	{
		if(id == -1)
		{
			return;
		}
		
		PlayerPrefs.SetInt("Tickets_" + id + "_Unlocked", 1);
		// Unlocking also logs a page view with platform, language and ticket id when an analytics
		// object is present.
		if(Google.analytics)
		{
			Google.analytics.logPageView(string.Concat(Application.platform, "/" ,  Localization.CurrentLanguage, "/Play/TicketPickup/", id));
		}
	}
	
	public static void LockTicket(int id)
	{
		if(id == -1)
		{
			return;
		}
		
		PlayerPrefs.SetInt("Tickets_" + id + "_Unlocked", 0);
	}
	
	public static bool IsTicketUnlocked(int id)
	{
		if(id == -1)
		{
			return false;
		}
		
		return PlayerPrefs.GetInt("Tickets_" + id + "_Unlocked") == 1;
	}
	
	public static void UpdateScore(int id, int score, int numPicked, int numSpecialPicked)
	{
		// Each value keeps the higher of the stored and new numbers, so stored results only
		// improve.
		PlayerPrefs.SetInt("Tickets_" + id + "_NumPickedUp", Mathf.Max(NumPickedUp(id), numPicked));
		PlayerPrefs.SetInt("Tickets_" + id + "_NumSpecialPickedUp", Mathf.Max(NumSpecialPickedUp(id), numSpecialPicked));
		PlayerPrefs.SetInt("Tickets_" + id + "_Score", Mathf.Max(Score(id), score));
	}
	
	public static int NumPickedUp(int id)
	{
		return PlayerPrefs.GetInt("Tickets_" + id + "_NumPickedUp", 0);
	}
	
	public static int NumSpecialPickedUp(int id)
	{
		return PlayerPrefs.GetInt("Tickets_" + id + "_NumSpecialPickedUp", 0);
	}
	
	public static int Score(int id)
	{
		return PlayerPrefs.GetInt("Tickets_" + id + "_Score", 0);
	}
	
	public static int ScoreTotal()
	{
		// Sums the stored scores of ids 1 to 6 only; any other id is not counted.
		int total = 0;
		
		total += Score(1);
		total += Score(2);
		total += Score(3);
		total += Score(4);
		total += Score(5);
		total += Score(6);
		
		return total;
	}
}
