/*
 * xUnit tests that build the Loading scene with Program.BuildScene, advance it by a set number of
 * 0.1 s frames, and check positions, sounds, flags and the level loaded. Run's stage list is
 * intersected with the expected stages, which checks their order but ignores other lines. Dispose
 * loads the Loading level, which destroys every object and stops every coroutine, and clears the
 * two flags a test may set.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using EVT = POINTER_INFO.INPUT_EVENT;
using static Program;

// The engine is static: one class runs one test at a time, each leaving the scene empty.
public class LoadingTests : System.IDisposable
{
	public void Dispose() { Application.LoadLevel("Loading"); GameContext.m_bGameEditorLoaded = Input.mouseButtons[0] = false; }

	static void Scene(int iFrames, EMonument eMonument = EMonument.Parthenon)
	{
		BuildScene(eMonument, false);
		Frames(iFrames);
	}

	static void Frames(int iFrames, float fStep = 0.1f)
	{
		for(int i = 0; i < iFrames; i++) { MonoBehaviour.StepFrame(fStep); }
	}

	[Fact]
	public void TapOnStartButtonLoadsMainMenu()
	{
		Scene(0);
		string[] pStages = { "fade-out done", "sfx Appear", "start button shown, animation playing: True", "sfx Button1", "level MainMenu loaded; objects left: 0" };
		Assert.Equal(pStages, Run().Intersect(pStages));
		Assert.True(SoundManager.m_bIsFirstRollover);
	}

	[Fact]
	public void RonchampMovesArtAndWaitsForClick()
	{
		Scene(29, EMonument.Ronchamp);
		SpriteText pText = Find<SpriteText>("ContinueText");
		PackedSprite pSite = Find<PackedSprite>("Ronchamp");
		// After 29 frames, 2.9 s, the text is shown and its alpha is |sin(2t)| at the current
		// clock.
		Assert.Equal((false, Mathf.Abs(Mathf.Sin(Time.time * 2)), new Vector3(30, -250, 5)), (pText.hidden, pText.color.a, pText.transform.localPosition));
		Assert.Equal((new Vector3(26, -256, 100.5f), new Vector3(-450, -410, 100), SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT), (Find<UIProgressBar>("LoadingPB").transform.localPosition, pSite.transform.localPosition, pSite.Anchor));
		Assert.Null(Find<UIButton>("BtnAnimated"));
		Assert.Contains("sfx Button1", Run());
	}

	[Fact]
	public void ProgressRisesWhileManagersLoadThenInitMenusIsSkipped()
	{
		Scene(0);
		string[] pSteps = { "progress 0.10", "progress 0.15", "progress 0.55", "progress 1.00" };
		Assert.Equal(pSteps, Run().Intersect(pSteps));
		// GameContext's menu prefabs and initialized flag are static and survive the first build,
		// so the gauge still comes from the cached LoadingPB, although that resource now lacks a
		// UIProgressBar.
		Scene(0);
		Resources.Add("LoadingPB", new GameObject("NoGauge"));
		Frames(1);
		Assert.NotNull(Find<UIProgressBar>("LoadingPB"));
	}

	[Fact]
	public void CursorFollowsMouseAndAnimatesOverStartButton()
	{
		Input.mousePosition = new Vector3(612, 484, 0);
		Scene(10);
		PackedSprite pCursor = Find<PackedSprite>("MouseCursor");
		// Mouse (612, 484) minus half of 1024×768 gives (100, 100).
		Assert.Equal(new Vector3(100, 100, 0), pCursor.transform.localPosition);
		foreach((EVT eEvent, int iAnim) in new[] { (EVT.MOVE, 1), (EVT.PRESS, 0), (EVT.NO_CHANGE, 1) })
		{
			Find<UIButton>("BtnAnimated").OnInput(new POINTER_INFO { evt = eEvent });
			Assert.Equal(iAnim, pCursor.playedAnim);
		}
	}

	[Fact]
	public void DestroyingTheMenuRemovesWhatItMade()
	{
		Scene(10);
		Object.Destroy(GameObject.Find("LoadingMenu"));
		// LevelMenuPrefabs2 is expected gone, as well as everything the menu made.
		Assert.Equal(new[] { "LevelMenuPrefabs1", "Camera", "ContinueText" }, GameObject.s_Scene.Select(pGo => pGo.name));
	}

	[Fact]
	public void FullscreenFollowsTheSavedState()
	{
		Scene(0);
		foreach(bool bSaved in new[] { true, false })
		{
			GameSave.m_bFullscreen = bSaved;
			Frames(1);
			Assert.Equal(bSaved, Screen.fullScreen);
		}
	}

	[Fact]
	public void LevelMenuPrefabsKeepsTheFirstUntilItGoes()
	{
		Scene(0);
		Assert.Contains("kept LevelMenuPrefabs1, slot 0 LevelMenu1", Run());
		// Run ended by loading MainMenu, which destroyed both holders.
		Assert.Null(LevelMenuPrefabs.GetPrefab(0));
	}

	[Fact]
	public void FadeInStopsAtOpaque()
	{
		Scene(30);
		Find<UIButton>("BtnAnimated").OnInput(new POINTER_INFO { evt = EVT.TAP });
		// One 5 s frame; alpha must stop at exactly 1, not overshoot.
		Frames(1, 5);
		Assert.Equal(1, Find<PackedSprite>("BlackSquare").color.a);
	}

	[Fact]
	public void RonchampGoesOnByEditorFlagWithoutContinueText()
	{
		Scene(0, EMonument.Ronchamp);
		Object.Destroy(GameObject.Find("ContinueText"));
		GameContext.m_bGameEditorLoaded = true;
		// 50 frames, 5 s, with no continue text to click.
		Frames(50);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
