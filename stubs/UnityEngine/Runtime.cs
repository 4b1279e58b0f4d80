// Stand-in for the Unity engine's runtime services (not Unity): time, keys, stored preferences, log, levels, random numbers, collisions and animator flags.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// One frame is 0.02 s of real time; time grows by the scaled deltaTime.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
		public static float time => (float)Engine.now;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	/// <summary>
	/// Kept in memory for the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	/// <summary>
	/// The player log goes to standard error.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { System.Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		public static void Quit() { Engine.quit = true; }

		/// <summary>
		/// The level is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) { Engine.level = name; }
	}

	public static class Random
	{
		internal static System.Random numbers = new System.Random(0);

		public static float Range(float min, float max) => min + (float)numbers.NextDouble() * (max - min);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collision2D
	{
		public readonly GameObject gameObject;

		public Collision2D(GameObject other) { gameObject = other; }
	}

	public class Collider2D : Component
	{
		public Collider2D(GameObject other) { gameObject = other; }
	}

	/// <summary>
	/// Keeps the bool parameters the scripts set; it plays no animation.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> flags = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { flags[name] = value; }
		public bool GetBool(string name) => flags.TryGetValue(name, out bool v) && v;

		/// <summary>
		/// The parameters set true, for the host to show.
		/// </summary>
		public IEnumerable<string> true_flags => flags.Where(f => f.Value).Select(f => f.Key);

		internal override Component copy()
		{
			var copy = (Animator)MemberwiseClone();
			copy.flags = new Dictionary<string, bool>(flags);
			return copy;
		}
	}
}
