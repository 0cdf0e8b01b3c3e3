/// <summary>
/// Fixed global flags; CameraPanorama checks PanoramaActive before touring.
/// </summary>
public static class Settings
{
	public static readonly bool PanoramaActive = true;
	public static readonly bool ForceUnlockLevels = false;
	public static readonly bool ForceAppGame = false;
	public static readonly bool SandboxMode = false;
}
