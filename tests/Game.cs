using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// one game at a time: the engine and the game's singletons are static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new player at the title, and the typed input of the player stand-in.
static class Game
{
	public static string saveFolder;

	public static void Start(string save = null)
	{
		// Nulls every private static of GameSingleton, so no manager from an earlier test carries
		// over.
		foreach (FieldInfo f in typeof(GameSingleton).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, null);
		GameManager.load_stage = GameManager.force_clear_stage_id = GameManager.stage_select_focus_id = string.Empty;
		SelectStageManager.selected_stage_id = 0;
		// A fresh temp folder on each start keeps one test's save file out of the next.
		saveFolder = Directory.CreateTempSubdirectory().FullName;
		Application.persistentDataPath = saveFolder;
		// The save text is in place before boot, so the game starts from it.
		if (save != null) {
			Directory.CreateDirectory(saveFolder + "/Tactics");
			File.WriteAllText(saveFolder + "/Tactics/setting.dat", save);
		}
		Stages.register();
		UnityPlayer.boot();
	}

	// straight into a stage, as the map's start button does
	public static void Stage(string id, string save = null)
	{
		Start(save);
		GameManager.load_stage = id;
		// Half a second of play for the loading scene to bring up the stage.
		Play("load loading", "wait 0.5");
	}

	// what the game printed; no script may throw
	public static string Play(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach (string command in commands) UnityPlayer.command(command);
		} finally {
			// Restored in finally, so a command that throws does not leave the console captured.
			Console.SetOut(console);
		}
		// Any printed text holding "Exception" fails the calling test.
		Assert.DoesNotContain("Exception", output.ToString());
		return output.ToString();
	}

	// a tap on a ground's top, then time for what it sets going
	public static string Tap(string ground, float seconds) { return Play("click " + ground + "/top", "wait " + seconds); }

	public static GameObject Find(string path) { return GameObject.Find(path); }

	public static float Y(string path) { return GameObject.Find(path).transform.position.y; }

	/// <summary>
	/// A missing sprite gives null instead of throwing.
	/// </summary>
	public static string Sprite(string path) { return GameObject.Find(path).GetComponent<Image>().sprite?.name; }

	public static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

	public static AudioSource Audio(string path) { return GameObject.Find(path).GetComponent<AudioSource>(); }

	public static bool Effect { get { return GameSingleton.StatusManager.isNowEffect; } }

	public static string Var(string key) { return GameSingleton.EventManager.getVar(key); }

	public static string Save() { return File.ReadAllText(saveFolder + "/Tactics/setting.dat"); }
}
