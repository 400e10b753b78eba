using UnityEngine;

public static class SoundManager
{
	public static bool m_bIsFirstRollover = false;
	
	// Plays the clip named after the value.
	public static void PlaySfx(SfxMenus eSfx)
	{
		AudioClip pClip = Resources.Load(eSfx.ToString()) as AudioClip;
		if(pClip != null)
		{
			AudioSource.PlayClipAtPoint(pClip, new Vector3());
		}
	}
}
