// The start: plays the engine's part for the Loading scene and prints each stage.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// The first argument must spell an EMonument name exactly, since IsDefined on a string is
		// case-sensitive; otherwise the names are listed and 1 is returned.
		if(args.Length == 0 || !Enum.IsDefined(typeof(EMonument), args[0]))
		{
			Console.WriteLine("Monument: " + string.Join(", ", Enum.GetNames<EMonument>()));
			return 1;
		}
		// Any later argument equal to "fullscreen" sets the saved fullscreen flag.
		BuildScene(Enum.Parse<EMonument>(args[0]), args.Contains("fullscreen"));
		Run();
		return 0;
	}

	/// <summary>
	/// Resources.Add takes the new object back out of the scene list, so it is reached only through
	/// Resources.Load, and Find meets only its copies.
	/// </summary>
	static GameObject Prefab(string sName)
	{
		GameObject pGo = new GameObject(sName);
		Resources.Add(sName, pGo);
		return pGo;
	}

	/// <summary>
	/// Resets the static clock, level name and played sounds left by an earlier run, while
	/// same-named assets are overwritten. BlackSquarePrefab is set after AddComponent has already
	/// called any Awake, so only Start and later see it.
	/// </summary>
	public static LoadingMenu BuildScene(EMonument eMonument, bool bFullscreen)
	{
		Time.time = 0;
		Application.loadedLevelName = "Loading";
		AudioSource.played.Clear();
		GameContext.m_eCurrentMonument = eMonument;
		GameSave.m_bFullscreen = bFullscreen;
		foreach(string sName in new[] { "Title", "Background", "Skyline", "Sun" }) { Prefab(sName); }
		Prefab("LoadingPB").AddComponent<UIProgressBar>();
		Prefab("BtnAnimated").AddComponent<UIButton>().gameObject.AddComponent<Animation>();
		foreach(string sName in Enum.GetNames<EMonument>().Append("MouseCursor")) { Prefab(sName).AddComponent<PackedSprite>().width = 200; }
		foreach(SfxMenus eSfx in Enum.GetValues<SfxMenus>()) { Resources.Add(eSfx.ToString(), new AudioClip()); }
		// Two holders are made in this order, the first with LevelMenu1 in slot 0 and the second
		// with LevelMenu2.
		for(int i = 1; i <= 2; i++) { new GameObject("LevelMenuPrefabs" + i).AddComponent<LevelMenuPrefabs>().levelMenuPrefabs[0] = Prefab("LevelMenu" + i); }
		new GameObject("Camera").AddComponent<Camera>();
		new GameObject("ContinueText").AddComponent<SpriteText>();
		LoadingMenu pMenu = new GameObject("LoadingMenu").AddComponent<LoadingMenu>();
		pMenu.BlackSquarePrefab = Prefab("BlackSquare").AddComponent<PackedSprite>();
		return pMenu;
	}

	// A scene object, or a copy of the prefab of that name.
	public static T Find<T>(string sName) where T : Component => (GameObject.Find(sName) ?? GameObject.Find(sName + "(Clone)"))?.GetComponent<T>();

	// Frames of 0.1 s until a level loads.
	public static List<string> Run()
	{
		List<string> pSaid = new List<string>();
		// Each stage is printed and recorded once, when first seen, so repeated frames add nothing
		// and the list keeps first-seen order.
		Action<string> Say = sStage => { if(!pSaid.Contains(sStage)) { pSaid.Add(sStage); Console.WriteLine(sStage); } };
		Say("kept " + LevelMenuPrefabs.Get()?.gameObject.name + ", slot 0 " + LevelMenuPrefabs.GetPrefab(0)?.name);
		// At most 200 frames, 20 simulated seconds; the loop stops as soon as another level is
		// loaded.
		for(int i = 0; i < 200 && Application.loadedLevelName == "Loading"; i++)
		{
			MonoBehaviour.StepFrame(0.1f);
			PackedSprite pCursor = Find<PackedSprite>("MouseCursor");
			UIButton pButton = Find<UIButton>("BtnAnimated");
			SpriteText pText = Find<SpriteText>("ContinueText");
			Say("progress " + GameContext.m_fProgress.ToString("0.00"));
			Say("fullscreen " + Screen.fullScreen);
			AudioSource.played.ForEach(sSfx => Say("sfx " + sSfx));
			if(Find<PackedSprite>("BlackSquare")?.color.a == 0) { Say("fade-out done"); }
			// The assignment holds mouse button 0 down while the continue text shows and releases
			// it when the text is hidden.
			if(pText != null && (Input.mouseButtons[0] = !pText.hidden)) { Say("continue text shown"); }
			if(pButton != null && !pButton.hidden && pButton.controlIsEnabled)
			{
				Say("start button shown, animation playing: " + pButton.animation.isPlaying);
				// ManageMouseCursor subtracts half the screen, which puts the cursor at (0, y) of
				// the button: at 1024×768 a button at y −100 gives mouse (512, 284).
				Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2 + pButton.transform.localPosition.y, 0);
				// A move first; once the cursor has played animation 1, a tap.
				pButton.OnInput(new POINTER_INFO { evt = pCursor.playedAnim == 1 ? POINTER_INFO.INPUT_EVENT.TAP : POINTER_INFO.INPUT_EVENT.MOVE });
			}
			if(pCursor?.playedAnim >= 0) { Say("cursor anim " + pCursor.playedAnim); }
		}
		Say("level " + Application.loadedLevelName + " loaded; objects left: " + GameObject.s_Scene.Count);
		return pSaid;
	}
}
