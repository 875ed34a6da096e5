// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and RectTransform). Unity is not on this machine; this plain
// C# keeps the scene's objects, finds them by name, tag and type, copies and destroys them the way
// the game's scripts rely on. Engine.cs runs the frame loop over them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string object_name = "";
		internal bool destroyed;

		public virtual string name { get => object_name; set => object_name = value; }

		/// <summary>
		/// A destroyed object converts to false and equals null, as scripts test it.
		/// </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool a_gone = !a, b_gone = !b;
			if (a_gone || b_gone) return a_gone && b_gone;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Equals is plain reference identity here, so a destroyed object's Equals(null) is false;
		/// Unity's Equals treats a destroyed object as equal to null, as == does.
		/// </summary>
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>
		/// A destroyed object's members throw, as Unity's do.
		/// </summary>
		internal void Check()
		{
			if (destroyed) throw new MissingReferenceException("The object of type " + GetType().Name + " has been destroyed but you are still trying to access it.");
		}

		public static void Destroy(Object o) => Engine.Destroy(o, 0f);
		public static void Destroy(Object o, float t) => Engine.Destroy(o, t);
		public static void DestroyObject(Object o, float t) => Engine.Destroy(o, t);

		/// <summary>
		/// The GameObject an object is, or is part of.
		/// </summary>
		internal static GameObject Owner(Object o) => o is Component c ? c.gameObject : (GameObject)o;

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = Owner(o);
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.persistent = true;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> Instantiate(original, position, rotation, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T copy = Engine.Clone(original, null);
			Transform t = Owner(copy).transform;
			t.position = position;
			t.rotation = rotation;
			if (parent != null) t.parent = parent;
			Engine.Wake(t.gameObject);
			return copy;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			T copy = Engine.Clone(original, parent);
			Engine.Wake(Owner(copy));
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool persistent;
		internal bool asset;
		string game_object_name;

		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			game_object_name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			transform = t;
			Engine.Register(this);
		}

		public override string name
		{
			get => game_object_name;
			set { Engine.Rename(this, game_object_name, value); game_object_name = value; }
		}

		public Transform transform { get; internal set; }
		public GameObject gameObject => this;
		public bool activeSelf => active_self;
		public bool activeInHierarchy => !destroyed && active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == active_self) return;
			bool before = activeInHierarchy;
			active_self = value;
			if (!before && activeInHierarchy) Engine.Wake(this);
			if (before && !activeInHierarchy) Engine.Sleep(this);
		}

		public T GetComponent<T>()
		{
			Check();
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		/// <summary>
		/// There is no Check here, so a destroyed GameObject still returns its components; in Unity
		/// this call on a destroyed object throws MissingReferenceException.
		/// </summary>
		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			if (c is RectTransform rt)
			{
				// A RectTransform takes the place of the plain Transform, as in Unity.
				Transform old = transform;
				rt.gameObject = this;
				rt.Adopt(old);
				components[components.IndexOf(old)] = rt;
				transform = rt;
				return c;
			}
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && !Engine.building && !asset) Engine.WakeComponent(c);
			return c;
		}

		public static GameObject Find(string name) => Engine.Find(name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.FindWithTag(tag);
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Component : Object
	{
		internal bool awoken;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>()
		{
			Check();
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Called on a copy made by Instantiate once its fields are copied.
		/// </summary>
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		internal bool enabled_flag = true;

		public bool enabled
		{
			get => enabled_flag;
			set
			{
				if (value == enabled_flag) return;
				enabled_flag = value;
				if (this is MonoBehaviour mb && awoken && gameObject.activeInHierarchy)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void InvokeRepeating(string method_name, float time, float repeat_rate)
			=> Engine.invokes.Add(new Engine.Invocation { owner = this, method = method_name, at = Time.time + time, every = repeat_rate });
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resume_at;
	}

	/// <summary>
	/// Position is the parent's position plus the local offset; angles are Euler angles kept in
	/// [0, 360) and added to the parent's; scale multiplies down the hierarchy.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local_position;
		Vector3 local_euler;

		public Vector3 localScale = Vector3.one;

		internal void Adopt(Transform old)
		{
			local_position = old.local_position;
			local_euler = old.local_euler;
			localScale = old.localScale;
			parent_transform = old.parent_transform;
			if (parent_transform != null) parent_transform.children[parent_transform.children.IndexOf(old)] = this;
			foreach (Transform child in old.children) { children.Add(child); child.parent_transform = this; }
			old.destroyed = true;
		}

		internal static Vector3 Wrap(Vector3 e) => new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));

		static float Wrap(float a)
		{
			a %= 360f;
			if (a < 0) a += 360f;
			return a >= 360f ? 0f : a;
		}

		public Vector3 localPosition { get => local_position; set => local_position = value; }

		public Vector3 position
		{
			// Unity rotates and scales the local offset by the parent before adding it, so this
			// matches Unity only while every ancestor is unrotated and has scale one.
			get => parent_transform == null ? local_position : parent_transform.position + local_position;
			set => local_position = parent_transform == null ? value : value - parent_transform.position;
		}

		public Vector3 localEulerAngles { get => local_euler; set => local_euler = Wrap(value); }

		public Vector3 eulerAngles
		{
			// Adding Euler angles matches Unity's composed rotation only when the rotations share
			// one axis, for example turns about y alone.
			get => parent_transform == null ? local_euler : Wrap(parent_transform.eulerAngles + local_euler);
			set => local_euler = Wrap(parent_transform == null ? value : value - parent_transform.eulerAngles);
		}

		public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
		public Quaternion localRotation { get => Quaternion.Euler(local_euler); set => localEulerAngles = value.eulerAngles; }
		public Vector3 lossyScale => parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale);
		public Vector3 up => rotation * Vector3.up;

		/// <summary>
		/// Setting the parent keeps the world position and angles, as Unity does.
		/// </summary>
		public Transform parent
		{
			get => parent_transform;
			set
			{
				if (value == parent_transform) return;
				bool was_active = gameObject.activeInHierarchy;
				Vector3 world = position, world_euler = eulerAngles;
				if (parent_transform != null) parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null) value.children.Add(this);
				position = world;
				eulerAngles = world_euler;
				if (value != null && value.gameObject.asset) Engine.MakeAsset(gameObject);
				if (!was_active && gameObject.activeInHierarchy) Engine.Wake(gameObject);
				if (was_active && !gameObject.activeInHierarchy) Engine.Sleep(gameObject);
			}
		}

		/// <summary>
		/// Moves along the transform's own axes.
		/// </summary>
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		/// <summary>
		/// Finds a direct child by name, inactive ones too.
		/// </summary>
		public Transform Find(string child_name)
		{
			// Unity's Find also takes paths such as "a/b" down to grandchildren; here only the
			// names of direct children are compared.
			foreach (Transform child in children)
				if (!child.destroyed && child.gameObject.name == child_name) return child;
			return null;
		}

		public int childCount => children.Count;

		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
	}

	public class RectTransform : Transform { }
}
