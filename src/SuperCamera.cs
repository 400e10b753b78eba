/*
 * Sets Screen.fullScreen to the wanted state, writing it only when it differs.
 */
using UnityEngine;

public static class SuperCamera
{
	public static void CheckFullScreen(bool bFullscreen)
	{
		if(Screen.fullScreen != bFullscreen)
		{
			Screen.fullScreen = bFullscreen;
		}
	}
}
