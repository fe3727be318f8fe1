// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour) and the attributes the scripts use. Its run-time part is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Equality, and the bool conversion built on it, treat a destroyed object as null; creating,
	/// cloning, destroying, activating and enabling hand off to Engine.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static void Destroy(Object o) { Engine.Destroy(o); }
		/// <summary>
		/// This makes the same call as Destroy, so the two act alike here, unlike Unity, where
		/// Destroy waits for the end of the frame and DestroyImmediate does not.
		/// </summary>
		public static void DestroyImmediate(Object o) { Engine.Destroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			// A component or child object marks the root of its hierarchy to keep, whereas Unity
			// applies this only to root objects.
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, asset;
		bool selfActive = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == selfActive) return;
			var before = Engine.ActiveStates(this);
			selfActive = value;
			Engine.ActivationChanged(before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in Engine.objects) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>()
		{
			object c = owner.GetComponent(typeof(T));
			if (c != null && owner.activeInHierarchy) return (T)c;
			foreach (Transform child in transform)
			{
				T found = child.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				object c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour && owner.activeInHierarchy && !owner.asset && !Engine.building)
				{
					var mb = (MonoBehaviour)this;
					Engine.Awaken(mb);
					Engine.Send(mb, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal bool done;
		internal int waitFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine((IEnumerator)Engine.Call(this, methodName, value, true));
		}
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Engine.Invocation { method = methodName, due = Time.time + time, repeat = repeatRate });
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	public class ExecuteInEditMode : Attribute { }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
}
