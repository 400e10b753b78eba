// Stand-in for the EZ GUI asset, which no registry serves: what the scripts call, keeping what
// they set. It draws nothing.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD { MIDDLE_CENTER, BOTTOM_LEFT }
	public ANCHOR_METHOD Anchor;
	public float width;
	public Color color;
	public bool hidden;
	public void SetColor(Color c) => color = c;
	public void Hide(bool tf) => hidden = tf;
	public void SetCamera() { }
}

public class PackedSprite : SpriteRoot
{
	public int playedAnim = -1;
	/// <summary>
	/// Only stores the index, while EZ GUI's PackedSprite plays the sprite animation at that index.
	/// </summary>
	public void PlayAnim(int index) => playedAnim = index;
}

public class SpriteText : SpriteRoot { }

public class UIProgressBar : SpriteRoot
{
	public float Value;
	public Camera RenderCamera;
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, TAP, MOVE }
	public INPUT_EVENT evt;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class UIButton : SpriteRoot
{
	public string methodToInvoke;
	public MonoBehaviour scriptWithMethodToInvoke;
	public bool controlIsEnabled = true;
	private EZInputDelegate m_InputDelegates;

	public void AddInputDelegate(EZInputDelegate del) => m_InputDelegates += del;

	public void OnInput(POINTER_INFO ptr)
	{
		m_InputDelegates?.Invoke(ref ptr);
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && controlIsEnabled) { scriptWithMethodToInvoke.Invoke(methodToInvoke, 0); }
	}
}
