/*
 * Runs the loading screen in stages. Start puts up an opaque black square and launches
 * LoadMenuAssets, which builds the gauge, site artwork, title and optional start button, then
 * loads the Managers scene additively while publishing progress through GameContext.m_fProgress.
 * Each frame, Update fades the square out, fills the gauge, reveals the start button or continue
 * text, and after StartMainMenu fades back to black and loads MainMenu. The flags m_bInitDone,
 * m_bIsAnimButtonDone, m_bIsStartButtonPushed and m_bWaitKey set the order of these stages.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

//Script where all the Loading Menu related stuff is

public class LoadingMenu : MonoBehaviour
{
	public PackedSprite BlackSquarePrefab;
	
	private UIProgressBar m_pGauge;
	
	//Gauge display variables
	private float m_fDisplayDuration = 3.0f;
	/// <summary>
	/// Both fades, out at the start and in after starting, take this many seconds.
	/// </summary>
	private float m_fFadeDuration = 1.0f;
	
	private PackedSprite pSpriteBlackSquare;
	private PackedSprite m_pSiteManager;
	private GameObject m_pBackground;
	private GameObject m_pSkyline;
	private GameObject m_pTitle;
	private GameObject m_pSun;
	private PackedSprite MouseCursorSprite;
	private UIButton m_pStartButton;
	
	private float m_fAlpha = 0.0f;
	private bool m_bIsAnimButtonDone = false;
	private bool m_bIsStartButtonPushed = false;
	
	private float m_fStartTime;
	
	private bool m_bWaitKey = false;
	
	private SpriteText m_pContinueText;
	
	private bool m_bInitDone = false;
	
	void OnDestroy()
	{
		GameContext.DestroyObject<PackedSprite>(ref m_pSiteManager);
		GameContext.DestroyObject<GameObject>(ref m_pTitle);
		GameContext.DestroyObject<GameObject>(ref m_pSun);
		GameContext.DestroyObject<UIProgressBar>(ref m_pGauge);
		GameContext.DestroyObject<UIButton>(ref m_pStartButton);
		GameContext.DestroyObject<PackedSprite>(ref MouseCursorSprite);
		
		// After the named objects, everything else instantiated through GameContext is removed,
		// unused assets are unloaded and a collection is forced.
		GameContext.DeleteInstantiatedObjects();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();	
	}
	
	void Awake()
	{
		Tools.ScaleCamera(Camera.mainCamera);
	}

	void Start()
	{
		//Create the background
		GameContext.InitBackground(out m_pBackground, out m_pSkyline);
		MouseCursorSprite = Tools.CreateMouseCursor(Camera.mainCamera);
		
		StartCoroutine(LoadMenuAssets());
		
		pSpriteBlackSquare = GameContext.InstantiateObject<PackedSprite>(BlackSquarePrefab);
		pSpriteBlackSquare.transform.parent = Camera.mainCamera.transform;
		pSpriteBlackSquare.transform.localPosition = new Vector3(0.0f,0.0f,5.0f);
		// Start fully black, so the scene fades in before the gauge moves.
		SetAlpha(1);
		m_fStartTime = Time.time;
		
		m_bIsAnimButtonDone = false;
		m_bIsStartButtonPushed = false;
	}
	
	private IEnumerator LoadMenuAssets()
	{		
		GameObject pContinue = GameObject.Find("ContinueText");
		if(pContinue != null)
		{
			m_pContinueText = pContinue.GetComponent<SpriteText>();
			m_pContinueText.SetCamera();
			m_pContinueText.Hide(true);
			// Monuments at or after Ronchamp in enum order move the continue text, gauge and site
			// manager and get no start button, so the player clicks to continue.
			if(GameContext.GetCurrentMonument() >= EMonument.Ronchamp)
			{
				m_pContinueText.transform.localPosition = new Vector3(30, -250, 5);
			}
		}
		
		//Wait for menu initialization
		if(!GameContext.IsMenuInitialized())
		{
			yield return StartCoroutine(GameContext.InitMenus());
		}
		
		//Progress bar creation
		GameObject pGo = GameContext.CreateMenuObject(MenuPrefab.LoadingPB, Camera.mainCamera.transform, new Vector3(1, -30, 100.5f));
		
		if(pGo != null)
		{
			//Progress bar initialization
			m_pGauge = pGo.GetComponent<UIProgressBar>();
			m_pGauge.Value = 0;
			m_pGauge.RenderCamera = Camera.mainCamera;
			Camera.mainCamera.orthographicSize = 381;
			if(GameContext.GetCurrentMonument() >= EMonument.Ronchamp)
			{
				m_pGauge.transform.localPosition = new Vector3(26, -256, 100.5f);
			}
			
			m_pGauge.SetCamera();
		}
		
		GameContext.m_fProgress = 0;
		
		
		//Current monument
		Vector3 vPosSM = new Vector3(-350, -38, 100);
		m_pSiteManager = GameContext.CreateSiteManager(Camera.mainCamera.transform, vPosSM);
		
		if((m_pSiteManager != null) && (GameContext.GetCurrentMonument() >= EMonument.Ronchamp))
		{
			m_pSiteManager.Anchor = SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT;
			// With the anchor at bottom-left, x moves left by half the sprite width, so a width of
			// 200 turns -350 into -450.
			vPosSM.x -= (m_pSiteManager.width/2);
			vPosSM.y = -410;
			m_pSiteManager.transform.localPosition = vPosSM;
			
			m_pSiteManager.SetCamera();
		}
		
		
		//Background
		GameContext.LoadMenuBackground(m_pBackground, m_pSkyline, out m_pSun);
		
		//<progress>
		GameContext.m_fProgress += 0.1f;
		yield return new WaitForEndOfFrame();
		
		m_pTitle = GameContext.CreateMenuObject(MenuPrefab.Title, Camera.mainCamera.transform, new Vector3(0, 200, 100));
		
		//Fix Sun's aspect ratio
		if(m_pSun != null)
		{
			Tools.ApplyScreenRatio(m_pSun.transform);
		}
		
		if(GameContext.GetCurrentMonument() < EMonument.Ronchamp)
		{
			pGo = GameContext.CreateMenuObject(MenuPrefab.BtnAnimated, Camera.mainCamera.transform, new Vector3(0, -210, 50));
			m_pStartButton = pGo.GetComponent<UIButton>();
			
			m_pStartButton.AddInputDelegate(CursorDelegate);
			m_pStartButton.methodToInvoke = "StartMainMenu";
			m_pStartButton.scriptWithMethodToInvoke = this;
			m_pStartButton.Hide(true);
		}
		
		AsyncOperation async = Application.LoadLevelAdditiveAsync("Managers");
		
		float fStartProgress = GameContext.m_fProgress;
		
		
		while (async.isDone == false)
		{
			// Loading is mapped above the 0.1 already reached: with fStartProgress 0.1 and
			// async.progress 0.5 the value is 0.5 * 0.9 + 0.1 = 0.55.
			GameContext.m_fProgress = async.progress*0.9f + fStartProgress;
			yield return new WaitForEndOfFrame();
		}
		
		GameContext.m_fProgress = 1;
		
		m_fStartTime = Time.time;
		
		m_bInitDone = true;
	}
	
	void Update()
	{	
		Tools.ManageMouseCursor(MouseCursorSprite);
		
		if(m_bWaitKey)
		{
			if(m_pContinueText != null)
			{
				// Alpha follows |sin(2t)|, so the text pulses from invisible to opaque about every
				// 1.57 seconds.
				m_pContinueText.SetColor(new Color(1.0f, 1.0f, 1.0f, Mathf.Abs(Mathf.Sin(Time.time * 2.0f))));
			}
			// StartMainMenu clears m_bWaitKey, so the next frame falls through to the fade-in
			// branch.
			if( Input.GetMouseButton( 0 ) || GameContext.m_bGameEditorLoaded)
			{
				StartMainMenu();
			}
		}
		//Gauge progression
		else if(m_pGauge != null)
		{
			// Until loading ends, the square fades out first, then the gauge fills by time: 1.5
			// seconds after the fade it reads 1.5 / 3 = 0.5, and it snaps to 1 once progress is
			// exactly 1.
			if(m_pGauge.Value < 1 || !m_bInitDone)
			{
				if(m_fAlpha > 0)
				{
					SetAlpha(1-(Time.time - m_fStartTime)/m_fFadeDuration);
					if(m_fAlpha<=0)
					{
						m_fStartTime = Time.time;
					}
				}
				else
				{	
			    	float fValue =  (Time.time - m_fStartTime)/m_fDisplayDuration;
					if(GameContext.m_fProgress==1){fValue=1;}
					m_pGauge.Value = fValue;
				}
			}
			else if(!m_bIsAnimButtonDone)
			{
				// Runs once after a full gauge and finished loading: the square is hidden and
				// either the start button animates in or the continue text appears.
				m_pGauge.Value = 1;
				pSpriteBlackSquare.Hide(true);
				m_bIsAnimButtonDone = true;
				if(m_pStartButton!=null)
				{
					m_pStartButton.Hide(false);
					m_pStartButton.animation.Play();
				}
				else
				{
					m_bWaitKey = true;
					if(m_pContinueText !=null)
					{
						m_pContinueText.Hide(false);
					}
				}
				
				SoundManager.PlaySfx(SfxMenus.Appear);
			}
			else if(m_bIsStartButtonPushed)
			{
				// m_fAlpha is 0 here, so the square fades in from transparent before MainMenu
				// loads.
				if(m_fAlpha<1)
				{
					SetAlpha((Time.time - m_fStartTime)/m_fFadeDuration);
				}
				else
				{
					Application.LoadLevel("MainMenu");
				}
			}
		}
		
		SuperCamera.CheckFullScreen(GameSave.GetFullscreenState());
	}
	
	void StartMainMenu()
	{	
		m_fStartTime = Time.time;
		m_bIsStartButtonPushed = true;
		pSpriteBlackSquare.Hide(false);
		if(m_pStartButton!=null)
		{
			m_pStartButton.controlIsEnabled = false;
		}
		SoundManager.PlaySfx(SfxMenus.Button1);
			
		SoundManager.m_bIsFirstRollover = true;
		
		m_bWaitKey = false;
		if(m_pContinueText != null)
		{
			m_pContinueText.Hide(true);
		}
	}
	
	private void SetAlpha(float fAlpha)
	{
		// Clamps to 0..1, so 1.3 becomes 1 and -0.2 becomes 0.
		if(fAlpha<0)
		{
			fAlpha=0;
		}
		else if(fAlpha>1)
		{
			fAlpha=1;
		}
		m_fAlpha = fAlpha;
		pSpriteBlackSquare.SetColor(new Color(1.0f, 1.0f, 1.0f, m_fAlpha));
	}
	
	private void CursorDelegate(ref POINTER_INFO ptr)
	{				
		if(MouseCursorSprite != null)
		{
			// Moving or resting over the start button plays cursor animation 1; any other pointer
			// event plays animation 0.
			if( ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE || ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE )
	        {
				MouseCursorSprite.PlayAnim(1);
			}
			else
	        {
				MouseCursorSprite.PlayAnim(0);
			}
		}
	}
	
}
