// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): plain objects with
// only the members the game calls, and a Host class for what Unity's player loop does (the frame
// pump, the scene asked for, addresses opened, quit). It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<IEnumerator> coroutines = new List<IEnumerator>();
		public static string sSceneToLoad;
		public static List<string> openedURLs = new List<string>();
		public static bool isQuit;

		// A new run of the engine with its save folder (persistentDataPath).
		public static void Reset(string saveFolder)
		{
			objects.Clear();
			coroutines.Clear();
			openedURLs.Clear();
			sSceneToLoad = null;
			isQuit = false;
			Application.persistentDataPath = saveFolder;
			PlayerPrefs.Load();
		}

		// One frame: each running coroutine takes one step. True while any is still running.
		public static bool RunFrame()
		{
			foreach (IEnumerator c in coroutines.ToArray())
			{
				bool bRunning = false;
				try { bRunning = c.MoveNext(); }
				finally { if (!bRunning) coroutines.Remove(c); }
			}
			return coroutines.Count > 0;
		}
	}

	public class Object
	{
		public string name;

		// Clones the object and its children with new components of the same types.
		public static GameObject Instantiate(GameObject original)
		{
			GameObject go = new GameObject(original.name + "(Clone)");
			go.SetActive(original.activeSelf);
			foreach (Component c in original.components)
				if (!(c is Transform)) go.AddComponent(c.GetType());
			foreach (Transform child in original.transform)
				Instantiate(child.gameObject).transform.SetParent(go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component
	{
		// Runs the routine to its first yield now; the rest runs a step a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Host.coroutines.Add(routine);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool bActive = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(RectTransform));
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return bActive; } }
		public void SetActive(bool value) { bActive = value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parent;
		List<Transform> children = new List<Transform>();

		public void SetParent(Transform p)
		{
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Sprite : Object { }

	public class Texture2D : Object
	{
		int width, height;
		Color[] pixels;

		// A blank texture: every pixel is the default Color.
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y)
		{
			x = Math.Clamp(x, 0, width - 1);
			y = Math.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class WaitForSeconds
	{
		// No real time passes: the coroutine goes on at the next frame.
		public WaitForSeconds(float seconds) { }
	}

	public static class Random
	{
		static System.Random rnd = new System.Random();
		public static int Range(int min, int max) { return min < max ? rnd.Next(min, max) : min; }
	}

	// Kept as lines "key=value" in a file in the save folder, so a second start sees them.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string sFile { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			prefs.Clear();
			if (File.Exists(sFile))
				foreach (string line in File.ReadAllLines(sFile))
				{
					int i = line.IndexOf('=');
					prefs[line.Substring(0, i)] = line.Substring(i + 1);
				}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in prefs) lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(sFile, lines);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return prefs.ContainsKey(key) && int.TryParse(prefs[key], out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return prefs.ContainsKey(key) ? prefs[key] : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value.ToString(); Save(); }
		public static void SetString(string key, string value) { prefs[key] = value; Save(); }
	}

	public enum SystemLanguage
	{
		Arabic, Chinese, English, French, German, Indonesian, Italian, Japanese, Korean, Polish,
		Portuguese, Russian, Spanish, Thai, Turkish, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static string persistentDataPath = ".";
		public static string dataPath = AppContext.BaseDirectory.TrimEnd('/');
		// The system's language, from the user's culture, as Unity reads it from the device.
		public static SystemLanguage systemLanguage = SystemLanguageOf(CultureInfo.CurrentUICulture);

		static SystemLanguage SystemLanguageOf(CultureInfo c)
		{
			if (c.Name == "zh-CN" || c.Name.StartsWith("zh-Hans")) return SystemLanguage.ChineseSimplified;
			if (c.Name == "zh-TW" || c.Name.StartsWith("zh-Hant")) return SystemLanguage.ChineseTraditional;
			SystemLanguage l;
			string sName = c.Name == "" ? "" : new CultureInfo(c.TwoLetterISOLanguageName).EnglishName;
			return Enum.TryParse(sName, out l) ? l : SystemLanguage.Unknown;
		}

		public static void OpenURL(string url) { Host.openedURLs.Add(url); }
		public static void Quit() { Host.isQuit = true; }
	}

	// Reads "jar:file://DIR!/PATH" as the file DIR/PATH, at once.
	public class WWW
	{
		public bool isDone = true;
		public byte[] bytes;

		public WWW(string url)
		{
			string[] parts = url.Substring("jar:file://".Length).Split("!/");
			bytes = File.ReadAllBytes(Path.Combine(parts[0], parts[1]));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.sSceneToLoad = sceneName; }
	}
}
