// The host's part: builds a scene's objects and fills its components' public fields as the scene
// file would, then runs Awake and Start; takes a button press or a dropdown choice and runs the
// frames that follow it.
using System;
using System.Collections.Generic;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	public static string sName;
	public static List<MonoBehaviour> components = new List<MonoBehaviour>();
	const int iFrameCap = 300;
	// Called once a scene's objects are built, before Awake and Start.
	public static Action onBuilt;

	static readonly string[] sLanguages = { "English", "简体中文", "繁體中文", "Français", "Español", "Português", "Русский", "العربية", "Deutsch", "日本語", "Türkçe", "한국어", "Italiano", "Bahasa Indonesia", "Polski", "فارسی", "ไทย", "Tiếng Việt", "Shqip" };
	static readonly string[] sMusic = { "Off", "On", "Track 1", "Track 2", "Track 3" };

	// A new run of the game with its save folder, at the title scene.
	public static void Start(string saveFolder)
	{
		Host.Reset(saveFolder);
		Load("Title");
	}

	public static T Get<T>() where T : MonoBehaviour
	{
		foreach (MonoBehaviour c in components) if (c is T) return (T)c;
		return null;
	}

	public static void Load(string scene)
	{
		sName = scene;
		Host.objects.Clear();
		Host.coroutines.Clear();
		components.Clear();
		if (scene == "Main")
		{
			Add(typeof(GOR));
			foreach (FieldInfo f in typeof(GOR).GetFields())
				if (f.FieldType.IsSubclassOf(typeof(MonoBehaviour))) Add(f.FieldType);
		}
		else
		{
			// The title; the Tutorial scene is not among these scripts, so it shows the title too.
			foreach (Type t in new[] { typeof(IniStart), typeof(ISE), typeof(SetLanguage), typeof(DataVerExe) }) Add(t);
		}
		foreach (MonoBehaviour c in components) Fill(c);

		IniStart ini = Get<IniStart>();
		if (ini != null)
		{
			Options(ini.dropdown_language, sLanguages);
			Options(ini.dropdown_gameMusic, sMusic);
			ini.dropdown_country.onValueChanged.AddListener(v => ini.CountryListSelect());
			ini.dropdown_language.onValueChanged.AddListener(v => ini.LanguageSwitch());
			ini.dropdown_gameMusic.onValueChanged.AddListener(v => ini.GameMusicSwitch());
		}
		GOR gor = Get<GOR>();
		if (gor != null)
		{
			gor.ui_situation_mainRectT = gor.ui_situation_main.GetComponent<RectTransform>();
			gor.mapTopographic = new Texture2D(810, 412);
		}
		onBuilt?.Invoke();
		foreach (string sMethod in new[] { "Awake", "Start" })
			foreach (MonoBehaviour c in components.ToArray())
				c.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
	}

	static void Add(Type t)
	{
		components.Add((MonoBehaviour)new GameObject(t.Name).AddComponent(t));
	}

	static void Options(Dropdown d, string[] sTexts)
	{
		foreach (string s in sTexts) d.options.Add(new Dropdown.OptionData { text = s });
	}

	// What the scene file gives each public field that the code leaves empty.
	static void Fill(MonoBehaviour c)
	{
		foreach (FieldInfo f in c.GetType().GetFields())
			if (f.GetValue(c) == null && !f.IsStatic)
			{
				if (f.FieldType.IsArray)
				{
					Array a = Array.CreateInstance(f.FieldType.GetElementType(), f.Name == "img_allFlag" ? 88 : 8);
					for (int i = 0; i < a.Length; i++) a.SetValue(Make(f.FieldType.GetElementType(), f.Name + i), i);
					f.SetValue(c, a);
				}
				else f.SetValue(c, Make(f.FieldType, f.Name));
			}
	}

	static object Make(Type t, string sField)
	{
		foreach (MonoBehaviour c in components) if (c.GetType() == t) return c;
		if (t == typeof(GameObject))
		{
			GameObject go = new GameObject(sField);
			go.SetActive(false);
			if (sField.StartsWith("pre_"))
			{
				// A prefab: an image with its label.
				go.AddComponent<Image>();
				new GameObject(sField + ".Text").AddComponent<Text>().transform.SetParent(go.transform);
			}
			return go;
		}
		if (t == typeof(RectTransform)) return new GameObject(sField).GetComponent<RectTransform>();
		if (t.IsSubclassOf(typeof(Component))) return new GameObject(sField).AddComponent(t);
		if (t == typeof(Sprite)) return new Sprite { name = sField };
		return null;
	}

	// One line of input: "Component.Method [argument]" presses a button, "Component.dropdown
	// option" picks that option (its text or index). Then frames run until no coroutine is
	// pending (at most iFrameCap), and a scene the code asked for is built.
	public static void Run(string line)
	{
		string[] sWords = line.Trim().Split(' ', 2);
		string[] sTarget = sWords[0].Split('.');
		MonoBehaviour c = components.Find(x => x.GetType().Name == sTarget[0]);
		if (c == null) throw new ArgumentException("no component " + sTarget[0] + " in scene " + sName);
		string sArg = sWords.Length > 1 ? sWords[1].Trim() : null;
		FieldInfo f = c.GetType().GetField(sTarget[1]);
		if (f != null && f.FieldType == typeof(Dropdown))
		{
			Dropdown d = (Dropdown)f.GetValue(c);
			int i = d.options.FindIndex(o => o.text == sArg);
			d.value = i >= 0 ? i : int.Parse(sArg);
		}
		else
		{
			MethodInfo m = c.GetType().GetMethod(sTarget[1]);
			if (m == null) throw new ArgumentException("no button " + sWords[0]);
			m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { int.Parse(sArg) });
		}
		Settle();
	}

	public static void Settle()
	{
		for (int i = 0; i < iFrameCap && Host.RunFrame(); i++) { }
		if (Host.sSceneToLoad != null)
		{
			string scene = Host.sSceneToLoad;
			Host.sSceneToLoad = null;
			Load(scene);
			Settle();
		}
	}
}
