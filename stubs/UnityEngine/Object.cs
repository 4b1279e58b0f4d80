// Stand-in for the Unity engine's objects (not Unity): game objects, components and transforms of one in-process scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies a prefab with its children and their components; fields that point into the copied tree point at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).copy(null, copies);
			foreach (Object c in copies.Values)
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object to)) f.SetValue(c, to);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// The object and its children leave the scene at the end of the frame; their coroutines stop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			var go = (GameObject)obj;
			go.destroyed = true;
			foreach (Transform child in go.transform.children) Destroy(child.gameObject);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		internal virtual Component copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { body = routine, owner = this };
			c.step();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, destroyed;

		public GameObject(string name)
		{
			this.name = name;
			add(new Transform());
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() => (T)add(new T());
		public Component AddComponent(Type type) => add((Component)Activator.CreateInstance(type));
		public T GetComponent<T>() where T : class => (T)(object)components.Find(c => c is T);

		/// <summary>
		/// Calls the method of that name, private ones included, on every component that has one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) Engine.call(c, methodName, value);
		}

		Component add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal GameObject copy(Transform parent, Dictionary<Object, Object> copies)
		{
			var go = new GameObject(name) { active = active };
			copies[this] = go;
			copies[transform] = go.transform;
			go.transform.parent = parent;
			go.transform.local = transform.local;
			go.transform.rotation = transform.rotation;
			for (int i = 1; i < components.Count; i++) copies[components[i]] = go.add(components[i].copy());
			foreach (Transform child in transform.children) child.gameObject.copy(go.transform, copies);
			return go;
		}

		/// <summary>
		/// The first active object of the scene with that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.live()) if (go.name == name) return go;
			return null;
		}
	}

	/// <summary>
	/// A child moves with its parent. Rotation is kept but not applied: Translate moves along the scene's axes.
	/// </summary>
	public class Transform : Component
	{
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 local;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parent_; }
			set
			{
				Vector3 at = position;
				parent_?.children.Remove(this);
				parent_ = value;
				parent_?.children.Add(this);
				position = at;
			}
		}

		public Vector3 position
		{
			get { return parent_ == null ? local : parent_.position + local; }
			set { local = parent_ == null ? value : value - parent_.position; }
		}

		public void Translate(Vector3 translation) { local = local + translation; }
	}
}
