/// <summary>
/// Holds the saved fullscreen choice as a static flag.
/// </summary>
public static class GameSave
{
	public static bool m_bFullscreen = false;
	
	public static bool GetFullscreenState() => m_bFullscreen;
}
