// Stand-in for the Unity engine, which no registry serves: only what the scripts call, and
// StepFrame, a frame that the start runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public string name;
	internal bool m_bDestroyed;

	// By name, private ones too.
	internal static void Call(object pTarget, string sMethod) => pTarget.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(pTarget, null);

	/// <summary>
	/// Clones each component shallowly with MemberwiseClone onto a new object, with no children and
	/// no remapped references, unlike Unity, which copies the whole hierarchy.
	/// </summary>
	public static T Instantiate<T>(T original) where T : Object
	{
		GameObject pSource = (original as Component)?.gameObject ?? original as GameObject;
		GameObject pCopy = new GameObject(pSource.name + "(Clone)");
		pCopy.m_Components.Clear();
		foreach(Component pEach in pSource.m_Components) { pCopy.Attach((Component)pEach.MemberwiseClone()); }
		int iPart = pSource.m_Components.IndexOf(original as Component);
		return (T)(iPart < 0 ? pCopy : (Object)pCopy.m_Components[iPart]);
	}

	/// <summary>
	/// Takes effect at once, and a destroyed component stays in its GameObject's list, where
	/// GetComponent still finds it; Unity waits until the frame ends and removes the component.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if(obj == null || obj.m_bDestroyed) { return; }
		obj.m_bDestroyed = true;
		GameObject pGo = obj as GameObject;
		if(pGo == null) { Call(obj, "OnDestroy"); return; }
		GameObject.s_Scene.Remove(pGo);
		pGo.m_Components.ForEach(Destroy);
	}
}

public class GameObject : Object
{
	public static readonly List<GameObject> s_Scene = new List<GameObject>();
	internal List<Component> m_Components = new List<Component>();

	public GameObject(string name) { this.name = name; Attach(new Transform()); s_Scene.Add(this); }
	public Transform transform => GetComponent<Transform>();
	public static GameObject Find(string name) => s_Scene.Find(pGo => pGo.name == name);
	public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
	public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

	internal Component Attach(Component pPart)
	{
		m_Components.Add(pPart);
		pPart.gameObject = this;
		Call(pPart, "Awake");
		return pPart;
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Animation animation => gameObject.GetComponent<Animation>();
}

public class Transform : Component
{
	public Transform parent;
	public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
}

public class Camera : Component
{
	public float orthographicSize;
	public static Camera mainCamera;
	void Awake() => mainCamera = this;
}

public class Animation : Component { public bool isPlaying; public void Play() => isPlaying = true; }
public class AudioClip : Object { }
public class Texture2D : Object { }

public class AudioSource : Component
{
	public static readonly List<string> played = new List<string>();
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => played.Add(clip.name);
}

public class MonoBehaviour : Component
{
	internal bool m_bStarted;

	public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(routine);
	/// <summary>
	/// Calls at once, ignoring time, whereas Unity waits that many seconds.
	/// </summary>
	public void Invoke(string methodName, float time) => Call(this, methodName);

	public static void StepFrame(float deltaTime)
	{
		Time.time += deltaTime;
		foreach(MonoBehaviour pEach in GameObject.s_Scene.SelectMany(pGo => pGo.m_Components.OfType<MonoBehaviour>()).ToArray())
		{
			if(pEach.m_bDestroyed) { continue; }
			if(!pEach.m_bStarted) { pEach.m_bStarted = true; Call(pEach, "Start"); }
			Call(pEach, "Update");
		}
		Coroutine.s_Running.ToList().ForEach(pRoutine => pRoutine.Step());
	}
}

// A yielded Coroutine waits for its end, anything else a frame.
public class Coroutine
{
	internal static readonly List<Coroutine> s_Running = new List<Coroutine>();
	private IEnumerator m_Routine;
	private bool m_bDone;

	internal Coroutine(IEnumerator pRoutine) { m_Routine = pRoutine; s_Running.Add(this); Step(); }

	internal void Step()
	{
		if((m_Routine.Current as Coroutine)?.m_bDone != false && !m_Routine.MoveNext()) { m_bDone = true; s_Running.Remove(this); }
	}
}

public class WaitForEndOfFrame { }
public class AsyncOperation
{
	public float progress;
	public bool isDone;

	internal IEnumerator Load()
	{
		for(int i = 1; i <= 20; i++) { yield return null; progress = i / 20.0f; }
		isDone = true;
	}
}

public static class Application
{
	public static string loadedLevelName;

	public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
	{
		AsyncOperation pLoad = new AsyncOperation();
		new Coroutine(pLoad.Load());
		return pLoad;
	}

	/// <summary>
	/// Destroys every object and stops every coroutine at once, loading nothing, whereas Unity
	/// swaps in the named scene and keeps objects marked DontDestroyOnLoad.
	/// </summary>
	public static void LoadLevel(string name)
	{
		GameObject.s_Scene.ToList().ForEach(Object.Destroy);
		Coroutine.s_Running.Clear();
		loadedLevelName = name;
	}
}

public static class Resources
{
	private static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

	public static void Add(string path, Object asset) { asset.name = path; GameObject.s_Scene.Remove(asset as GameObject); s_Assets[path] = asset; }
	public static Object Load(string path) => s_Assets.GetValueOrDefault(path);
	public static void UnloadUnusedAssets() { }
}

public record struct Vector3(float x, float y, float z);
public record struct Color(float r, float g, float b, float a);

public static class Mathf
{
	public static float Abs(float f) => System.Math.Abs(f);
	public static float Sin(float f) => System.MathF.Sin(f);
}

public static class Time { public static float time; }

public static class Input
{
	public static Vector3 mousePosition;
	public static bool[] mouseButtons = new bool[3];
	public static bool GetMouseButton(int button) => mouseButtons[button];
}

public static class Screen
{
	public static int width = 1024, height = 768;
	public static bool fullScreen;
}
