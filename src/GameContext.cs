// The game's shared state, and what is instantiated through it.
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public static class GameContext
{
	public static float m_fProgress = 0;
	public static bool m_bGameEditorLoaded = false;
	public static EMonument m_eCurrentMonument;
	
	private static bool m_bMenuInitialized = false;
	private static Dictionary<MenuPrefab, GameObject> m_pMenuPrefabs = new Dictionary<MenuPrefab, GameObject>();
	private static List<Object> m_pInstantiatedObjects = new List<Object>();
	
	public static EMonument GetCurrentMonument() => m_eCurrentMonument;
	
	public static bool IsMenuInitialized() => m_bMenuInitialized;
	
	/// <summary>
	/// A coroutine that loads one menu prefab per resume; with three MenuPrefab values, the
	/// initialized flag turns true only on the fourth resume.
	/// </summary>
	public static IEnumerator InitMenus()
	{
		foreach(MenuPrefab ePrefab in System.Enum.GetValues<MenuPrefab>())
		{
			// A missing or non-GameObject resource is stored as null, which CreateMenuObject then
			// turns into a null result.
			m_pMenuPrefabs[ePrefab] = Resources.Load(ePrefab.ToString()) as GameObject;
			yield return null;
		}
		m_bMenuInitialized = true;
	}
	
	/// <summary>
	/// Also null before InitMenus has stored the prefab.
	/// </summary>
	public static GameObject CreateMenuObject(MenuPrefab ePrefab, Transform pParent, Vector3 vLocalPos) => Create(m_pMenuPrefabs.GetValueOrDefault(ePrefab), pParent, vLocalPos);
	
	// Null where there is no prefab.
	public static GameObject Create(Object pPrefab, Transform pParent, Vector3? vLocalPos = null)
	{
		GameObject pGo = pPrefab as GameObject;
		if(pGo == null) { return null; }
		pGo = InstantiateObject<GameObject>(pGo);
		pGo.transform.parent = pParent;
		// Without a position, the copy keeps the prefab's local position, now relative to the new
		// parent.
		pGo.transform.localPosition = vLocalPos ?? pGo.transform.localPosition;
		return pGo;
	}
	
	public static T InstantiateObject<T>(T pPrefab) where T : Object
	{
		T pObject = Object.Instantiate<T>(pPrefab);
		// Every copy is recorded for DeleteInstantiatedObjects and stays recorded even after being
		// destroyed elsewhere, until that call clears the list.
		m_pInstantiatedObjects.Add(pObject);
		return pObject;
	}
	
	// A component goes with its GameObject.
	public static void DestroyObject<T>(ref T pObject) where T : Object
	{
		Component pComponent = pObject as Component;
		Object.Destroy(pComponent != null ? pComponent.gameObject : pObject);
		// Nulls the caller's reference, so the caller's field no longer holds the object.
		pObject = null;
	}
	
	public static void DeleteInstantiatedObjects()
	{
		// The lambda passes its own variable by ref, so the list entries are not nulled; Clear
		// empties the list afterwards.
		m_pInstantiatedObjects.ForEach(pObject => DestroyObject<Object>(ref pObject));
		m_pInstantiatedObjects.Clear();
	}
	
	public static void InitBackground(out GameObject pBackground, out GameObject pSkyline)
	{
		pBackground = Create(Resources.Load("Background"), null);
		pSkyline = Create(Resources.Load("Skyline"), null);
	}
	
	public static void LoadMenuBackground(GameObject pBackground, GameObject pSkyline, out GameObject pSun) => pSun = Create(Resources.Load("Sun"), pBackground?.transform);
	
	// The site manager's prefab is named after the monument.
	public static PackedSprite CreateSiteManager(Transform pParent, Vector3 vLocalPos)
	{
		// Null when the monument has no prefab or the prefab has no PackedSprite.
		return Create(Resources.Load(m_eCurrentMonument.ToString()), pParent, vLocalPos)?.GetComponent<PackedSprite>();
	}
}
