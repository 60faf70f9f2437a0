// The host's part: starts the scene, reads lines of frames and keys from standard input, runs them and
// prints a status line after each, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Makes number parsing and the fixed-point formats in the status line use a dot for
		// decimals, whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Like the engine's console with Collapse on: a message repeated within one line of input
		// prints once, with its count.
		var messages = new List<string>();
		var counts = new Dictionary<string, int>();
		Engine.log = message =>
		{
			// Only the first occurrence of a message takes a place in the order; later repeats
			// only raise its count.
			if (!counts.ContainsKey(message)) messages.Add(message);
			counts[message] = counts.GetValueOrDefault(message) + 1;
		};
		// Prints the collected messages, a repeated one as "text (x3)", then empties both
		// collections so counting starts again with the next input line.
		Action flush = () =>
		{
			foreach (var message in messages) Console.WriteLine(counts[message] > 1 ? message + " (x" + counts[message] + ")" : message);
			messages.Clear();
			counts.Clear();
		};
		// The first argument, if given, must be an integer, because int.Parse throws on anything
		// else and ends the run; without an argument, 1 is passed.
		Scene.Start(args.Length > 0 ? int.Parse(args[0]) : 1);
		flush();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// "dump" takes the rest of the line as a name filter. With nothing after it, every
			// active object matches, since every name contains the empty string.
			if (words[0] == "dump")
			{
				Dump(line.Substring(4).Trim());
				continue;
			}
			// Any other line must start with a frame count. A count of 0 is accepted, runs no
			// frames and only prints the status.
			if (!int.TryParse(words[0], out int frames) || frames < 0)
			{
				Console.WriteLine("error: unknown word " + words[0]);
				continue;
			}
			var keys = new List<KeyCode>();
			for (int i = 1; i < words.Length && keys != null; i++)
			{
				// A word starting with a digit is refused because Enum.TryParse also accepts
				// numeric values, and the parse is case-sensitive. The first bad key drops the
				// whole line, so none of its frames run.
				if (!char.IsDigit(words[i][0]) && Enum.TryParse(words[i], out KeyCode key) && key != KeyCode.None) keys.Add(key);
				else
				{
					Console.WriteLine("error: unknown key " + words[i]);
					keys = null;
				}
			}
			if (keys == null) continue;
			// Each frame advances 1/60 s with the same key list, so "4 W" runs four frames with W
			// passed each time.
			for (int i = 0; i < frames; i++)
			{
				Engine.RunFrame(1 / 60f, keys.ToArray());
				// Quitting ends the run at once, and the remaining frames of the line and any
				// later input lines are not run.
				if (Engine.quitRequested)
				{
					flush();
					Console.WriteLine(Status());
					Console.WriteLine("quit");
					return 0;
				}
			}
			flush();
			Console.WriteLine(Status());
		}
		return 0;
	}

	/// <summary>
	/// Counts only objects active in the hierarchy, so an object that is deactivated or sits under
	/// an inactive parent is left out.
	/// </summary>
	static int Count(string name)
	{
		int count = 0;
		foreach (var go in Engine.AllObjects())
			if (go.name == name && go.activeInHierarchy) count++;
		return count;
	}

	/// <summary>
	/// Unlike Count and GameObject.Find, this matches inactive objects too and returns the first
	/// match in the scene list's order.
	/// </summary>
	static GameObject Named(string name)
	{
		foreach (var go in Engine.AllObjects())
			if (go.name == name) return go;
		return null;
	}

	static string Status()
	{
		var player = GameObject.Find("Player");
		var output = player.GetComponent<PlayerOutput>();
		var raft = Named("Raft");
		return string.Format("t={0:F2} state={1} control={2} cover={3:F2} player={4} yaw={5:F1} onRaft={6} steering={7} raft={8} raftYaw={9:F1} chaos={10:F2} chaosValue={11:F2} raining={12} ambient={13} fogEnd={14:F1} fov={15:F1} qualityDis={16:F1} quality={17} town={18} title={19:F2} poem={20:F2} fish={21} drops={22} petals={23} ripples={24}",
			Time.time, GameState.gameState, GameInfo.canControl, AmbientLight.adjustLight.a, player.transform.position, player.transform.eulerAngles.y,
			output.isOnRaft, output.isControllingRaft, raft.transform.position, raft.transform.eulerAngles.y, GameInfo.chaosLineValue, GameInfo.chaosValue,
			GameInfo.isRaining, AmbientLight.ambientLight, RenderSettings.fogEndDistance, Camera.main.fieldOfView, GameInfo.qualityDis,
			QualitySettings.GetQualityLevel(), Named("Town").activeInHierarchy, Named("Title").GetComponent<GUITexture>().color.a,
			Named("Poem").GetComponent<GUITexture>().color.a, Count("Fish"), Count("RainFall"), Count("Petal(Clone)"), Count("WaterMark(Clone)"));
	}

	static void Dump(string text)
	{
		foreach (var go in Engine.AllObjects())
		{
			if (!go.activeInHierarchy || !go.name.Contains(text)) continue;
			string path = go.name;
			// Walks up the parents to build a path, so an object c under b under a prints as
			// "a/b/c".
			for (var t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			var renderer = go.GetComponent<Renderer>();
			Console.WriteLine("{0} pos={1} euler={2} scale={3} active{4}", path, go.transform.position, go.transform.eulerAngles, go.transform.localScale,
				renderer == null ? "" : " color=" + renderer.sharedMaterials[0].color);
		}
	}
}
