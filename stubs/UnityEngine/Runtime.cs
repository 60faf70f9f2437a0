// Stand-in for the Unity engine's global services: time, input, random numbers, screen, application,
// sound sources and the small attributes and helpers the scripts name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Escape, Space, A, D, R, S, W, UpArrow, DownArrow, RightArrow, LeftArrow }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public static class Time
	{
		internal static float levelStart;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Read-only and always 0.02 in this stub, whereas Unity lets scripts set the fixed
		/// timestep and 0.02 is only its default.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> last = new HashSet<KeyCode>();

		internal static void NextFrame(KeyCode[] keys)
		{
			last = held;
			held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !last.Contains(key); }

		public static bool anyKeyDown { get { return !held.IsSubsetOf(last); } }

		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Horizontal") return Pair(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
			if (axisName == "Vertical") return Pair(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		/// <summary>
		/// Returns the raw -1, 0 or 1 at once, while Unity's GetAxis eases toward the keys over
		/// several frames.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

		public static bool GetButton(string buttonName)
		{
			if (buttonName == "Jump") return GetKey(KeyCode.Space);
			throw new ArgumentException("Input Button " + buttonName + " is not setup.");
		}

		static float Pair(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
		{
			return (GetKey(plus) || GetKey(plus2) ? 1 : 0) - (GetKey(minus) || GetKey(minus2) ? 1 : 0);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random(1);

		public static int seed { set { generator = new System.Random(value); } }

		public static float value { get { return (float)generator.NextDouble(); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// The upper bound is excluded.
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool showCursor = true;
		public static bool lockCursor;
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground;
		public static int loadedLevel { get { return 0; } }

		public static void Quit() { Engine.quitRequested = true; }

		// Takes effect at the end of the frame: the host's scene builder makes the scene anew.
		public static void LoadLevel(int index) { Engine.reloadRequested = true; }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { Engine.log("Resources.UnloadUnusedAssets"); }
	}

	public static class Debug
	{
		/// <summary>
		/// Draws nothing here; Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}
}
