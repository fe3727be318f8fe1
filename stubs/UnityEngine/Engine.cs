// Stand-in for the Unity engine's run time: scenes, the order of Awake/OnEnable/Start/Update,
// coroutines and invokes, trigger and collision messages between box colliders, and cloning.
// The host (example/) registers the scenes, loads scene 0 and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public string method; public float due, repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Every object in the world, in creation order, for the host to show.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<int, AsyncOperation>> pendingLoads = new List<KeyValuePair<int, AsyncOperation>>();
		class Contact { public BoxCollider a, b; public bool trigger; }
		static readonly Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
		static readonly Dictionary<Object, long> ids = new Dictionary<Object, long>();
		static List<Action> later = new List<Action>();
		static Dictionary<FieldInfo, object> initial;
		internal static bool building, makingAssets;
		internal static int frame;
		public static bool quit;
		public static readonly List<string> errors = new List<string>();
		public static readonly List<string> log = new List<string>();

		/// <summary>Registers the builder of a scene under its build index and name.</summary>
		public static void AddScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

		/// <summary>Objects made inside this call are assets (prefabs): outside the world until cloned.</summary>
		public static T Asset<T>(Func<T> make)
		{
			makingAssets = true;
			try { return make(); } finally { makingAssets = false; }
		}

		/// <summary>Ends the running game, as a new process would start: every static field of the
		/// game's and the stand-ins' classes goes back to the value it had before the first game.</summary>
		public static void Reset(string dataPath, int seed)
		{
			if (initial == null)
			{
				initial = new Dictionary<FieldInfo, object>();
				foreach (Type t in typeof(Engine).Assembly.GetTypes())
					if (!t.ContainsGenericParameters && t != typeof(Engine))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
			}
			foreach (var pair in initial)
			{
				object value = pair.Value;
				if (value is Array) value = ((Array)value).Clone();
				else if (value is IEnumerable && value.GetType().IsGenericType) value = Activator.CreateInstance(value.GetType(), value);
				pair.Key.SetValue(null, value);
			}
			objects.Clear(); later.Clear(); scenes.Clear(); pendingLoads.Clear(); contacts.Clear(); ids.Clear();
			errors.Clear(); log.Clear();
			building = makingAssets = quit = false;
			frame = 0;
			Application.persistentDataPath = dataPath;
			Random.InitState(seed);
		}

		/// <summary>What an outside service answers: run at the start of the next frame.</summary>
		public static void Later(Action action) { later.Add(action); }

		public static void Start(int scene) { LoadScene(scene, false, null); }

		/// <summary>One frame of dt seconds, with the keys pressed in it.</summary>
		public static void Step(float dt, params KeyCode[] keys) { Step(dt, null, keys); }

		/// <summary>One frame whose touch input runs after the new objects' Start, as input reaches
		/// the scripts in Update; an exception in it is logged as the engine logs a script's.</summary>
		public static void Step(float dt, Action touch, params KeyCode[] keys)
		{
			if (quit) return;
			frame++;
			Time.deltaTime = dt;
			Time.time += dt;
			Time.realtimeSinceStartup += dt;
			Input.pressed = new HashSet<KeyCode>(keys);
			var loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (var load in loads) LoadScene(load.Key, load.Value != null, load.Value);
			var due = later.ToArray();
			later.Clear();
			foreach (Action action in due)
			{
				try { action(); } catch (Exception e) { Debug.LogException(e); }
			}
			for (bool more = true; more; )
			{
				more = false;
				foreach (var mb in Behaviours())
					if (!mb.started && Live(mb)) { mb.started = true; more = true; Send(mb, "Start"); }
			}
			Physics();
			if (touch != null)
			{
				try { touch(); } catch (Exception e) { Debug.LogException(e); }
			}
			foreach (var mb in Behaviours()) if (mb.started && Live(mb)) Send(mb, "Update");
			foreach (var mb in Behaviours()) if (Live(mb)) RunInvokes(mb);
			foreach (var mb in Behaviours())
				foreach (var co in mb.coroutines.ToArray())
					if (mb.gameObject.activeInHierarchy && !co.done && Ready(co)) Advance(mb, co);
			foreach (var mb in Behaviours()) if (mb.started && Live(mb)) Send(mb, "LateUpdate");
			Input.pressed = new HashSet<KeyCode>();
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.isEnabled && mb.gameObject.activeInHierarchy; }

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void QueueLoad(int index, AsyncOperation op) { pendingLoads.Add(new KeyValuePair<int, AsyncOperation>(index, op)); }

		static void LoadScene(int index, bool additive, AsyncOperation op)
		{
			if (!additive)
				foreach (var go in objects.ToArray())
					if (go.transform.parent == null && !go.keep && !go.destroyed) Destroy(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			int first = objects.Count;
			building = true;
			try { scenes[index].Value(); } finally { building = false; }
			var made = objects.GetRange(first, objects.Count - first);
			foreach (var go in made)
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy)
						{
							Awaken((MonoBehaviour)c);
							if (((MonoBehaviour)c).isEnabled && !c.destroyed) Send((MonoBehaviour)c, "OnEnable");
						}
			if (op != null) op.isDone = true;
			foreach (var mb in Behaviours()) if (Live(mb)) Send(mb, "OnLevelWasLoaded", index);
		}

		internal static void Register(GameObject go)
		{
			go.asset = makingAssets;
			if (!makingAssets) objects.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && !building && c.gameObject.activeInHierarchy)
			{
				Awaken(mb);
				if (mb.isEnabled) Send(mb, "OnEnable");
			}
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Send(mb, "Awake");
		}

		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject go)
		{
			var list = new List<KeyValuePair<GameObject, bool>>();
			Collect(go.transform, list);
			return list;
		}

		static void Collect(Transform t, List<KeyValuePair<GameObject, bool>> list)
		{
			list.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy));
			foreach (var child in t.children) Collect(child, list);
		}

		internal static void ActivationChanged(List<KeyValuePair<GameObject, bool>> before)
		{
			if (building) return;
			foreach (var entry in before)
			{
				GameObject go = entry.Key;
				if (go.destroyed || go.activeInHierarchy == entry.Value) continue;
				foreach (var c in go.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed || go.activeInHierarchy != !entry.Value) continue;
					if (!entry.Value)
					{
						Awaken(mb);
						if (mb.isEnabled && go.activeInHierarchy) Send(mb, "OnEnable");
					}
					else
					{
						mb.coroutines.Clear();
						mb.invokes.Clear();
						if (mb.isEnabled && mb.awoken) Send(mb, "OnDisable");
					}
				}
			}
		}

		internal static void Destroy(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (var c in go.components.ToArray()) Destroy(c);
				go.destroyed = true;
				objects.Remove(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			var mb = o as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				if (mb.isEnabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
				Send(mb, "OnDestroy");
			}
			if (mb != null) { mb.coroutines.Clear(); mb.invokes.Clear(); }
			o.destroyed = true;
			var comp = o as Component;
			if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name) { m = candidate; break; }
			methods[key] = m;
			return m;
		}

		/// <summary>Calls the method by name as the engine sends a message: exceptions are logged and
		/// the frame goes on; an IEnumerator result runs as a coroutine.</summary>
		internal static void Send(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return;
			object result = Call(mb, m, arg);
			if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
		}

		internal static object Call(MonoBehaviour mb, string name, object arg, bool required)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) { if (required) Debug.LogError("No method " + name + " on " + mb.GetType().Name); return null; }
			return Call(mb, m, arg);
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				args[i] = i == 0 && arg != null ? Convert(arg, ps[0].ParameterType) : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		static object Convert(object value, Type type)
		{
			return type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			var co = new Coroutine();
			if (routine == null) { co.done = true; return co; }
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because " + mb.name + " is inactive");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			mb.coroutines.Add(co);
			Advance(mb, co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			if (co.waiting is float) return Time.time >= (float)co.waiting - 1e-4f;
			if (co.waiting is AsyncOperation) return ((AsyncOperation)co.waiting).isDone;
			if (co.waiting is Coroutine) return ((Coroutine)co.waiting).done;
			return (int)co.waitFrame < frame;
		}

		static void Advance(MonoBehaviour mb, Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); moved = false; co.stack.Clear(); }
				if (!moved) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { co.stack.Push((IEnumerator)current); continue; }
				co.waiting = current is WaitForSeconds ? (object)(Time.time + ((WaitForSeconds)current).seconds) : current;
				if (co.waiting is float && (float)co.waiting <= Time.time) co.waiting = null;
				co.waitFrame = frame;
				return;
			}
			co.done = true;
			mb.coroutines.Remove(co);
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			foreach (var inv in mb.invokes.ToArray())
			{
				if (inv.due > Time.time + 1e-4f || !mb.invokes.Contains(inv)) continue;
				if (inv.repeat < 0) mb.invokes.Remove(inv); else inv.due += Math.Max(inv.repeat, 1e-3f);
				Call(mb, inv.method, null, true);
			}
		}

		// ---- physics ----

		static long Id(Object o)
		{
			long id;
			if (!ids.TryGetValue(o, out id)) { id = ids.Count + 1; ids[o] = id; }
			return id;
		}

		static void Physics()
		{
			var colliders = new List<BoxCollider>();
			foreach (var go in objects)
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is BoxCollider && ((BoxCollider)c).enabled) colliders.Add((BoxCollider)c);
			var bounds = colliders.ConvertAll(c => c.WorldBounds());
			var now = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (colliders[i].gameObject == colliders[j].gameObject || !bounds[i].Intersects(bounds[j])) continue;
					long a = Id(colliders[i]), b = Id(colliders[j]);
					long key = a < b ? (a << 32) | b : (b << 32) | a;
					now.Add(key);
					if (!contacts.ContainsKey(key))
					{
						bool trigger = colliders[i].isTrigger || colliders[j].isTrigger;
						contacts[key] = new Contact { a = colliders[i], b = colliders[j], trigger = trigger };
						if (trigger) Pair(colliders[i], colliders[j], "OnTriggerEnter");
						else
						{
							SendAll(colliders[i].gameObject, "OnCollisionEnter", new Collision(colliders[j]));
							SendAll(colliders[j].gameObject, "OnCollisionEnter", new Collision(colliders[i]));
						}
					}
					else if (contacts[key].trigger) Pair(colliders[i], colliders[j], "OnTriggerStay");
				}
			foreach (long key in new List<long>(contacts.Keys))
			{
				if (now.Contains(key)) continue;
				Contact contact = contacts[key];
				contacts.Remove(key);
				if (contact.trigger && !contact.a.destroyed && !contact.b.destroyed) Pair(contact.a, contact.b, "OnTriggerExit");
			}
		}

		static void Pair(BoxCollider a, BoxCollider b, string message)
		{
			SendAll(a.gameObject, message, b);
			SendAll(b.gameObject, message, a);
		}

		static void SendAll(GameObject go, string message, object arg)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && go.activeInHierarchy) Send((MonoBehaviour)c, message, arg);
		}

		// ---- cloning ----

		internal static Object Clone(Object original)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				foreach (var pair in map)
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			finally { building = wasBuilding; }
			copy.name = source.name + "(Clone)";
			if (!building)
			{
				var states = ActiveStates(copy);
				foreach (var entry in states)
					if (entry.Value)
						foreach (var c in entry.Key.components.ToArray())
							if (c is MonoBehaviour && !c.destroyed && entry.Key.activeInHierarchy)
							{
								Awaken((MonoBehaviour)c);
								if (((MonoBehaviour)c).isEnabled && !c.destroyed) Send((MonoBehaviour)c, "OnEnable");
							}
			}
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			map[source] = go;
			map[source.transform] = go.transform;
			if (!source.activeSelf) go.SetActive(false);
			if (parent != null) { go.transform.parent = parent; }
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				go.components.Add(cc);
				if (c is Behaviour) ((Behaviour)cc).isEnabled = ((Behaviour)c).isEnabled;
				map[c] = cc;
			}
			foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized;
					if (serialized) f.SetValue(to, MapValue(f.GetValue(from), map));
				}
		}

		static object MapValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array)
			{
				var array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(MapValue(array.GetValue(i), map), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(MapValue(item, map));
				return list;
			}
			if (value.GetType().IsClass && value.GetType().IsSerializable && !(value is string) && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, MapValue(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup;
	}

	public enum KeyCode { A, D, P, S, LeftArrow, RightArrow, Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKey(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = string.Empty;
		public static string version = "1.0";
		public static int targetFrameRate;
		public static string persistentDataPath = ".";
		public static string openedURL;
		public static void LoadLevel(int index) { Engine.QueueLoad(index, null); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			var op = new AsyncOperation();
			Engine.QueueLoad(index, op);
			return op;
		}
		public static void Quit() { PlayerPrefs.Save(); Engine.quit = true; }
		public static void OpenURL(string url) { openedURL = url; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log.Add(message == null ? "null" : message.ToString()); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); Engine.errors.Add(message.ToString()); }
		public static void LogException(Exception e) { LogError(e.ToString()); }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}

	public static class Handheld
	{
		public static int vibrations;
		public static void Vibrate() { vibrations++; }
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player" };
		public static int NameToLayer(string name) { return Array.IndexOf(layers, name); }
	}
}
