// The start of the game: the title scene, then one button press or dropdown choice a line from
// standard input (see README), printing what changed on screen. Argument: the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static Dictionary<object, string> shown = new Dictionary<object, string>();

	static void Main(string[] args)
	{
		string sSave = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
		Directory.CreateDirectory(sSave);
		Scene.onBuilt = () => { Console.WriteLine("== scene " + Scene.sName); shown.Clear(); Print(false); };
		Scene.Start(sSave);
		Print(true);
		string line;
		while (!Host.isQuit && (line = Console.ReadLine()) != null)
		{
			// An empty line lets the frames run on, as when the player waits.
			try { if (line.Trim() == "") Scene.Settle(); else Scene.Run(line); }
			catch (Exception e) { Console.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message); }
			Print(true);
		}
	}

	// Prints each object shown or hidden, each text, dropdown and track that changed since the
	// last line, and the addresses opened.
	static void Print(bool bPrint)
	{
		foreach (GameObject go in Host.objects.ToArray())
		{
			Text t = go.GetComponent<Text>();
			if (t != null) Show(bPrint, t, t.text, go.name + ": ");
			else Show(bPrint, go, go.activeSelf ? "shown" : "hidden", "[" + go.name + "] ");
			Dropdown d = go.GetComponent<Dropdown>();
			if (d != null) Show(bPrint, d.options, string.Join(" | ", d.options.ConvertAll(o => o.text)), go.name + " options: ");
			if (d != null) Show(bPrint, d, d.value < d.options.Count ? d.options[d.value].text : "", go.name + " = ");
			AudioSource a = go.GetComponent<AudioSource>();
			if (a != null) Show(bPrint, a, a.isPlaying ? "playing" : "stopped", "music " + go.name + ": ");
		}
		foreach (string url in Host.openedURLs) Console.WriteLine("open " + url);
		Host.openedURLs.Clear();
	}

	// An object made after the last line counts as hidden, empty and silent before.
	static void Show(bool bPrint, object o, string sNow, string sLabel)
	{
		string sWas;
		if (!shown.TryGetValue(o, out sWas)) sWas = sNow == "hidden" || sNow == "stopped" ? sNow : "";
		if (bPrint && sWas != sNow && sNow != "") Console.WriteLine(sLabel + sNow.Replace("\n", "\n    "));
		shown[o] = sNow;
	}
}
