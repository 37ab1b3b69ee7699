using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the game from the start as a player does, through typed commands, with PlayerPrefs in a
// file of the test's own.
public static class Play
{
	public static void Start(params (string key, object value)[] saved)
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		PlayerPrefs.DeleteAll();
		foreach ((string key, object value) in saved)
			if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetFloat(key, (float)value);
		Program.Boot();
	}

	public static void Restart() => Program.Boot();

	public static void Click(float x, float y) => Program.Command($"click {x} {y}");

	public static void Hold(float x, float y, int frames) => Program.Command($"hold {x} {y} {frames}");

	public static void Wait(int frames) => Program.Command($"wait {frames}");

	public static string Scene => Engine.LoadedScene;

	public static List<string> Texts => GUI.drawn.Where(r => r.text != null).Select(r => r.text).ToList();

	public static List<GUIRecord> Drawn(string textureOrSkin) => GUI.drawn.Where(r => r.texture == textureOrSkin || r.text == null && r.skin == textureOrSkin).ToList();

	public static AudioSource Playing(string clip) => Engine.All<AudioSource>().FirstOrDefault(a => a.isPlaying && a.clip.name == clip);

	// Plays frames until the condition holds; false if it does not within the frames given.
	public static bool Until(Func<bool> condition, int frames)
	{
		for (int i = 0; i < frames && !condition(); i++) Wait(1);
		return condition();
	}
}
