// Stand-in for the Unity engine's player loop. Host is the engine's own part, used only by the example, the tests
// and the other stand-ins: it runs frames, loads scenes through a hook, holds prefabs, feeds input, resets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Host settings.
		public static string prefsPath = "PlayerPrefs.prefs";
		public static int screenWidth = 720, screenHeight = 1280;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string version = "1.0";
		public static Action<string> sceneLoader;

		// What the devices showed.
		public static readonly List<string> sounds = new List<string>();
		public static readonly List<string> urls = new List<string>();
		public static readonly List<string> logs = new List<string>();
		public static readonly List<string> exceptions = new List<string>();
		public static bool quit;
		internal static bool drawing;

		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invoked> invokes = new List<Invoked>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedClock;

		internal class Invoked
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		// Runs frames of 1/60 s for the given seconds of real time.
		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Frame();
		}

		public static void Frame()
		{
			// Every frame lasts exactly 1/60 s of unscaled time, where Unity measures the real
			// time between frames.
			Time.unscaledDeltaTime = 1f / 60;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			StartPending();
			fixedClock += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				ForEachBehaviour(b => Call(b, "FixedUpdate", null));
				Physics2D.Step();
				StartPending();
			}
			Time.deltaTime = frameDelta;

			// No LateUpdate is sent, unlike Unity, which calls it on each script after Update and
			// the coroutines.
			ForEachBehaviour(b => Call(b, "Update", null));
			RunInvokes();
			RunCoroutines(false);
			drawing = true;
			RunCoroutines(true);
			drawing = false;
			FlushDestroyed();
			RunLoads();
			Input.EndFrame();
		}

		// Drops every object, invoke, coroutine, tween, record and in-memory pref.
		public static void Reset()
		{
			DropScene();
			destroyQueue.Clear();
			prefabs.Clear();
			loads.Clear();
			sounds.Clear();
			urls.Clear();
			logs.Clear();
			exceptions.Clear();
			quit = false;
			fixedClock = 0;
			Time.timeScale = 1;
			Time.time = Time.unscaledTime = 0;
			Input.Clear();
			PlayerPrefs.Drop();
			DG.Tweening.DOTween.ResetStandIn();
			UICamera.ResetStandIn();
			GooglePlayGames.PlayGamesPlatform.ResetStandIn();
			AndroidInAppPurchaseManager.ResetStandIn();
		}

		// Drops the current scene's objects and builds the named one through the hook.
		public static void LoadScene(string scene)
		{
			DropScene();
			if (sceneLoader != null) sceneLoader(scene);
		}

		static void DropScene()
		{
			foreach (GameObject go in live)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			live.Clear();
			coroutines.Clear();
			invokes.Clear();
			Physics2D.contacts.Clear();
		}

		// A prefab for a Resources path: an object that is not in the scene.
		public static GameObject NewPrefab(string path, string name)
		{
			GameObject go = new GameObject(name, false);
			prefabs[path] = go;
			return go;
		}
		internal static void MakePrefab(GameObject go)
		{
			go.live = false;
			live.Remove(go);
			foreach (Transform c in go.transform.children) MakePrefab(c.gameObject);
		}

		public static void SetMouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; }
		public static void PressKey(KeyCode key) { Input.pressed = key; }

		// The app was sent to the background (or came back).
		public static void ApplicationPause(bool paused)
		{
			ForEachBehaviour(b => Call(b, "OnApplicationPause", paused), false);
		}

		static void ForEachBehaviour(Action<MonoBehaviour> act, bool startedOnly = true)
		{
			foreach (GameObject go in live.ToArray())
			{
				if (!go.live || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && b.enabled && (b.started || !startedOnly) && go.activeInHierarchy) act(b);
				}
			}
		}

		static void StartPending()
		{
			ForEachBehaviour(b =>
			{
				if (b.started) return;
				b.started = true;
				Call(b, "Start", null);
			}, false);
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) AwakeAll(t.gameObject);
		}
		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		// Calls a message on a script as Unity does: found by name, an IEnumerator result runs as a coroutine, an
		// exception is logged and the frame goes on.
		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null);
				if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				LogException(b.GetType().Name + "." + name, e.InnerException);
			}
		}

		internal static void LogException(string where, Exception e)
		{
			string line = e.GetType().Name + " in " + where + ": " + e.Message;
			// Printed once; every time is recorded.
			if (!exceptions.Contains(line)) Console.WriteLine(line + "\n" + e.StackTrace);
			exceptions.Add(line);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		// Advances a coroutine to its next wait.
		static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex)
				{
					LogException(c.owner.GetType().Name + " coroutine", ex);
					more = false;
					c.stack.Clear();
					break;
				}
				if (!more) { c.stack.Pop(); continue; }
				object w = e.Current;
				if (w is IEnumerator) { c.stack.Push((IEnumerator)w); continue; }
				c.wait = w;
				if (w is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)w).seconds;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				object w = c.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.waitUntil - 1e-5f;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else ready = true;
				if (ready) Step(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new Invoked { owner = owner, method = method, due = Time.time + delay, rate = rate });
		}

		static void RunInvokes()
		{
			foreach (Invoked i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (Time.time < i.due - 1e-5f) continue;
				if (i.rate < 0) invokes.Remove(i);
				else i.due += Math.Max(i.rate, 1e-4f);
				Call(i.owner, i.method, null);
			}
		}

		static void FlushDestroyed()
		{
			Object[] queue = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queue)
			{
				if (o.destroyed) continue;
				if (o is GameObject) DestroyTree((GameObject)o);
				else if (o is Component)
				{
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
				else o.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			live.Remove(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		// A scene load activates once it is allowed, at the end of a frame.
		static void RunLoads()
		{
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (!op.allowSceneActivation) continue;
				loads.Remove(op);
				LoadScene(op.scene);
				op.isDone = true;
			}
		}

		// Copies a hierarchy with its components and field values; references into the copied hierarchy point
		// into the copy.
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)(Object)original).gameObject : original as GameObject;
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			Transform t = copy.transform;
			if (position.HasValue) { t.localPosition = position.Value; t.localRotation = rotation.Value; }
			else { t.localPosition = source.transform.position; t.localRotation = source.transform.rotation; }
			AddLive(copy);
			// Only Awake is sent here; Unity also sends OnEnable to each enabled script right
			// after its Awake.
			if (copy.activeInHierarchy) AwakeAll(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.SetActive(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			for (int i = 1; i < src.components.Count; i++)
			{
				Component c = Create(src.components[i].GetType());
				c.gameObject = go;
				go.components.Add(c);
				map[src.components[i]] = c;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parent = go.transform;
			}
			return go;
		}

		// A new component; as Unity's serializer does, a script's serialized strings start empty, not null.
		internal static Component Create(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			if (type.Assembly != typeof(Host).Assembly)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.FieldType == typeof(string) && f.GetValue(c) == null && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
						f.SetValue(c, "");
			return c;
		}

		static void AddLive(GameObject go)
		{
			go.live = true;
			live.Add(go);
			foreach (Transform c in go.transform.children) AddLive(c.gameObject);
		}

		// Scripts copy public and [SerializeField] fields; the stand-ins' own components copy all their fields.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool all = src.GetType().Assembly == typeof(Host).Assembly;
			for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(MonoBehaviour) || t == typeof(Transform) && f.Name == "children") continue;
					if (t == typeof(Transform) && f.Name == "parentTransform") continue;
					if (!all && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t != typeof(Behaviour)) continue;
					object v = f.GetValue(src);
					Object o = v as Object;
					Object mapped;
					if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) v = mapped;
					f.SetValue(dst, v);
				}
			}
		}
	}
}
