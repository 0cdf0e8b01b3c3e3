// Stand-in for the Etcetera phone plugin (review prompts, alerts, progress dialogs): each call
// prints what the device would show. No caller waits for a button, so nothing answers back.
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>
	/// On a device the prompt shows once the launch and hour counts are reached.
	/// </summary>
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string appPackage, bool amazonStore)
	{
		Debug.Log("Review prompt (after " + launchesUntilPrompt + " launches and " + hoursUntilFirstPrompt + " h, again every " + hoursBetweenPrompts + " h): " + title + " - " + message + " [" + appPackage + "]");
	}

	public static void askForReviewNow(string title, string message, string appPackage, bool amazonStore)
	{
		Debug.Log("Review prompt: " + title + " - " + message + " [" + appPackage + "]");
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("Alert: " + title + " - " + message + " [" + positiveButton + "]");
	}

	public static void showProgressDialog(string title, string message)
	{
		Debug.Log("Progress dialog: " + title + " " + message);
	}

	public static void hideProgressDialog()
	{
		Debug.Log("Progress dialog hidden");
	}
}

public class EtceteraAndroidManager : MonoBehaviour
{
}
