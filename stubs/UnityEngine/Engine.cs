// Stand-in for the Unity engine's player loop, and the host's entry to it: the host registers a scene
// builder (LoadScene) and runs frames of a given length (RunFrame) holding the keys it names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<BoxCollider> boxes = new List<BoxCollider>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool loading;
		internal static bool reloadRequested;
		static Action builder;
		static double fixedTime;

		// Where print and the stand-in's own reports go.
		public static Action<string> log = Console.WriteLine;

		// Set by Application.Quit; the host stops after the frame.
		public static bool quitRequested;

		// Every object in the scene, active or not, in the order they were made.
		public static GameObject[] AllObjects() { return objects.ToArray(); }

		// Starts the game: a new clock, no keys held, the default quality level, then the scene.
		public static void LoadScene(Action sceneBuilder)
		{
			builder = sceneBuilder;
			Time.time = 0;
			fixedTime = 0;
			quitRequested = false;
			Input.NextFrame(new KeyCode[0]);
			QualitySettings.level = 0;
			Load();
		}

		static void Load()
		{
			foreach (var go in objects.ToArray()) go.Remove();
			objects.Clear();
			components.Clear();
			boxes.Clear();
			pendingDestroy.Clear();
			Physics.contacts.Clear();
			Time.levelStart = Time.time;
			loading = true;
			try { builder(); }
			finally { loading = false; }
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null) go.Activate();
		}

		public static void RunFrame(float deltaTime, params KeyCode[] keys)
		{
			Input.NextFrame(keys);
			Time.time += deltaTime;
			StartAll();
			fixedTime += deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				SendAll("FixedUpdate");
				Physics.Step();
			}
			Time.deltaTime = deltaTime;
			StartAll();
			SendAll("Update");
			SendAll("LateUpdate");
			foreach (var c in components.ToArray())
				if (c is Renderer r && !r.destroyed && r.isVisible != r.wasVisible)
				{
					r.wasVisible = r.isVisible;
					Message(r.gameObject, r.wasVisible ? "OnBecameVisible" : "OnBecameInvisible");
				}
			foreach (var obj in pendingDestroy.ToArray()) Object.DestroyImmediate(obj);
			pendingDestroy.Clear();
			components.RemoveAll(c => c.destroyed);
			if (reloadRequested)
			{
				reloadRequested = false;
				Load();
			}
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// Components made during a pass wait for the next one.
		static void StartAll()
		{
			for (int i = 0, count = components.Count; i < count; i++)
				if (components[i] is MonoBehaviour mb && !mb.started && Runs(mb))
				{
					mb.started = true;
					mb.Send("Start");
				}
		}

		static void SendAll(string message)
		{
			for (int i = 0, count = components.Count; i < count; i++)
				if (components[i] is MonoBehaviour mb && mb.started && Runs(mb)) mb.Send(message);
		}

		// Sends a message to every running script on one object.
		internal static void Message(GameObject go, string message, object argument = null)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && Runs(mb)) mb.Send(message, argument);
		}
	}
}
