// Stand-in for the Unity engine's player loop (not Unity): the host's side of the one scene, its frames, keys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The builders the host registers, one a scene name, for Application.LoadLevel.
		/// </summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static double now;
		internal static string level;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Every object of the scene goes, then the scene's builder makes the new one, which is awake and started
		/// before any input reaches it.
		/// </summary>
		public static void load(string scene)
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			scenes[scene]();
			begin(behaviours());
		}

		/// <summary>
		/// Takes an object and its children out of the scene: Instantiate copies it, the frames pass it by.
		/// </summary>
		public static GameObject prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children) prefab(child.gameObject);
			return go;
		}

		/// <summary>
		/// The scene's objects that are active and not destroyed.
		/// </summary>
		public static IEnumerable<GameObject> live() => objects.Where(go => !go.destroyed && go.activeInHierarchy).ToList();

		/// <summary>
		/// The first object of the scene with that name, active or not.
		/// </summary>
		public static GameObject find(string name) => objects.Find(go => !go.destroyed && go.name == name);

		/// <summary>
		/// The key is down for the next frame.
		/// </summary>
		public static void press(KeyCode key) { Input.pressed.Add(key); }

		public static void run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / 0.02); n > 0 && !quit; n--) frame();
		}

		/// <summary>
		/// 0.02 s: Awake, then Start, then FixedUpdate once a physics step and Update, then the coroutines whose wait is over;
		/// at its end the destroyed objects leave and a level that was asked for is loaded. A rendered frame holds one
		/// physics step here; as in Unity, a fast one may hold none and a slow one several.
		/// </summary>
		public static void frame(int steps = 1)
		{
			now += Time.deltaTime;
			Input.down.UnionWith(Input.pressed);
			Input.pressed.Clear();
			List<MonoBehaviour> all = behaviours();
			begin(all);
			for (int step = 0; step < steps; step++)
				foreach (MonoBehaviour b in all) if (b.started && b.enabled && runs(b)) call(b, "FixedUpdate");
			foreach (MonoBehaviour b in all) if (b.started && b.enabled && runs(b)) call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray()) if (c.wake <= now + 1e-6 && !c.owner.gameObject.destroyed) c.step();
			coroutines.RemoveAll(c => c.done || c.owner.gameObject.destroyed);
			objects.RemoveAll(go => go.destroyed);
			Input.down.Clear();
			if (level != null)
			{
				string scene = level;
				level = null;
				load(scene);
			}
		}

		/// <summary>
		/// A fresh start: no scene, time 0 at normal speed, the same random numbers as at any start.
		/// </summary>
		public static void reset()
		{
			objects.Clear();
			coroutines.Clear();
			now = 0;
			Time.timeScale = 1;
			quit = false;
			level = null;
			Input.pressed.Clear();
			Random.numbers = new System.Random(0);
		}

		static List<MonoBehaviour> behaviours() => live().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();

		// components not yet awake get Awake, then those not yet started get Start
		static void begin(List<MonoBehaviour> all)
		{
			foreach (MonoBehaviour b in all) if (!b.awake && runs(b)) { b.awake = true; call(b, "Awake"); }
			foreach (MonoBehaviour b in all) if (!b.started && b.enabled && runs(b)) { b.started = true; call(b, "Start"); }
		}

		static bool runs(MonoBehaviour b) => !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

		/// <summary>
		/// The scripts' lifecycle and message methods are private, so they are found by name.
		/// </summary>
		internal static void call(object target, string method, object value = null)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
				methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator body;
		internal MonoBehaviour owner;
		internal double wake;
		internal bool done;

		/// <summary>
		/// Runs the body up to its next yield; a WaitForSeconds counts in scaled time.
		/// </summary>
		internal void step()
		{
			if (!body.MoveNext()) done = true;
			else wake = Engine.now + (body.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}
}
