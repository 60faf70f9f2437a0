using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scene as a new run of the game: the scripts' statics as at a fresh start, then
// frames of 1/60 s holding keys, as the example does.
static class Play
{
	static Dictionary<FieldInfo, object> initial;

	public static void Start(int seed = 1)
	{
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (var type in typeof(GameInfo).Assembly.GetTypes())
				foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly) initial[field] = field.GetValue(null);
		}
		foreach (var pair in initial) pair.Key.SetValue(null, pair.Value);
		Scene.Start(seed);
	}

	public static void Frames(int count, params KeyCode[] keys)
	{
		for (int i = 0; i < count; i++) Engine.RunFrame(1 / 60f, keys);
	}

	// Long waits in frames of a tenth of a second.
	public static void Seconds(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f) Engine.RunFrame(0.1f);
	}

	// The title, a key once 2.5 s have passed, and the wait until control is given.
	public static void ToControl()
	{
		Frames(155);
		Frames(1, KeyCode.Return);
		Frames(95);
		Assert.True(GameInfo.canControl);
	}

	public static GameObject Find(string name) { return Engine.AllObjects().First(go => go.name == name); }

	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	public static int Count(string name) { return Engine.AllObjects().Count(go => go.name == name && go.activeInHierarchy); }

	public static Transform Player { get { return Find("Player").transform; } }
}
