using UnityEngine;

/// <summary>
/// GAEmptyLogger is for silent console . Debug.log messages are not used.
/// </summary>
public class GAEmptyLogger : IGALogger {
	#region IGALogger Members	
	/// <summary>
	/// Every method is empty, so this logger discards all analytics log output.
	/// </summary>
	public void log(string data) {}
	public void logStartRequest(string url) {}
	public void logSuccessfulRequest(string url) {}
	public void logFailedRequest(string url, string error) {}
	#endregion
}
