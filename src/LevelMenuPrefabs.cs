/*
 * Keeps one scene-wide instance that maps each LevelMenuPrefab value, cast to an int, to a slot of
 * levelMenuPrefabs; any later copy destroys its own GameObject in Awake.
 */
using UnityEngine;

public class LevelMenuPrefabs : MonoBehaviour
{
	public Texture2D backgroundTexture;
	public GameObject[] levelMenuPrefabs = new GameObject[16];
	
	private static LevelMenuPrefabs pInstance = null;

	void Awake()
	{
		// singleton stuff
		if( pInstance == null ) 
		{
			pInstance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void OnDestroy()
	{
		if( pInstance == this ) { pInstance = null; }
		Destroy(gameObject);
	}
	
	public static GameObject GetPrefab(LevelMenuPrefab prefab)
	{
		if(pInstance == null) { return null;}
		return pInstance.levelMenuPrefabs[(int)prefab];
	}
	
	public static LevelMenuPrefabs Get()
	{
		return pInstance;	
	}
}
