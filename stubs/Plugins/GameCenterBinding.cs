// Stand-in for the Game Center phone plugin: not available on this device, so it never
// authenticates or reports a score and its events are never raised.
using System;

#pragma warning disable 0067 // events src/ subscribes to that this stand-in never raises

public static class GameCenterBinding
{
	public static bool isGameCenterAvailable()
	{
		return false;
	}
}

public static class GameCenterManager
{
	public static event Action playerAuthenticated;
	public static event Action<string> playerFailedToAuthenticate;
	public static event Action<string> reportScoreFinished;
	public static event Action<string> reportScoreFailed;
}
