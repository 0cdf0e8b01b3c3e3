// Stand-in for the Google Analytics plugin: Google.analytics is always there (its truth test
// holds) and prints the pages and events it is given; IGALogger is the plugin's logger interface.
using UnityEngine;

public class Google
{
	public static GoogleAnalytics analytics = new GoogleAnalytics();
}

public class GoogleAnalytics
{
	public void logPageView(string page)
	{
		Debug.Log("Analytics page: " + page);
	}

	public void logEvent(string page, string category, string action, string label, int value)
	{
		Debug.Log("Analytics event: " + page + " " + category + "/" + action + "/" + label + " = " + value);
	}

	public static implicit operator bool(GoogleAnalytics analytics)
	{
		return (object)analytics != null;
	}
}

public interface IGALogger
{
	void log(string data);
	void logStartRequest(string url);
	void logSuccessfulRequest(string url);
	void logFailedRequest(string url, string error);
}
