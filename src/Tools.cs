using UnityEngine;

public static class Tools
{
	// A world unit a screen pixel.
	public static void ScaleCamera(Camera pCamera)
	{
		pCamera.orthographicSize = Screen.height / 2.0f;
	}
	
	public static PackedSprite CreateMouseCursor(Camera pCamera)
	{
		return GameContext.Create(Resources.Load("MouseCursor"), pCamera.transform)?.GetComponent<PackedSprite>();
	}
	
	// The screen's centre is (0,0) under the camera.
	public static void ManageMouseCursor(PackedSprite pCursor)
	{
		if(pCursor != null)
		{
			pCursor.transform.localPosition = new Vector3(Input.mousePosition.x - Screen.width / 2.0f, Input.mousePosition.y - Screen.height / 2.0f, pCursor.transform.localPosition.z);
		}
	}
	
	// The art is drawn for 4:3.
	public static void ApplyScreenRatio(Transform pTransform)
	{
		Vector3 vScale = pTransform.localScale;
		vScale.x *= (4.0f / 3.0f) / ((float)Screen.width / Screen.height);
		pTransform.localScale = vScale;
	}
}
