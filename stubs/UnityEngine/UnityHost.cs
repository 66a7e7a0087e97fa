// The host's door of the Unity stand-in (not Unity API): what the engine itself does between
// the scripts' calls. A host (a test, the example) creates objects, registers assets, and steps
// frames: Start, FixedUpdate, Update, coroutines and LateUpdate run here, Time advances, and a
// level asked for by Application.LoadLevel is loaded at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
[assembly: InternalsVisibleTo("Example")]

namespace UnityEngine
{
	public static class UnityHost
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static List<RunningCoroutine> coroutines = new List<RunningCoroutine>();
		static bool stepping;
		static List<Invocation> invocations = new List<Invocation>();

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeatRate;
		}

		class RunningCoroutine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Coroutine handle = new Coroutine();
			public float resumeAt = -1;
			public int resumeFrame = -1;
			public Coroutine waitFor;
		}

		/// Destroys every object (kept ones too), drops assets, coroutines and what the stand-ins
		/// recorded, and sets the clock to zero: a new start of the game.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) Destroy(go);
			objects.Clear();
			resources.Clear();
			coroutines.Clear();
			invocations.Clear();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Screen.Reset();
			SystemInfo.deviceModel = ""; SystemInfo.operatingSystem = "";
			RenderSettings.ambientLight = new Color(0, 0, 0, 0);
			Debug.logged.Clear();
			errors.Clear();
			Prime31.GoogleIAB.Reset();
			Prime31.PlayGameServices.Reset();
			Chartboost.Reset();
			AdColony.Reset();
			UnityEngine.Advertisements.Advertisement.Reset();
			GoogleMobileAds.Api.InterstitialAd.Reset();
			GoogleMobileAds.Api.BannerView.banners.Clear();
			ImmersiveMode.activityAdded = false;
			fgStorage.Unload();
		}

		/// Makes a GameObject an asset (a prefab): not in the scene, no lifecycle, found by no Find.
		public static GameObject Asset(GameObject go)
		{
			go.isAsset = true;
			return go;
		}

		/// Registers what Resources.Load(path) returns; a GameObject becomes an asset.
		public static T AddResource<T>(string path, T asset) where T : Object
		{
			if (asset is GameObject) Asset(asset as GameObject);
			resources[path] = asset;
			return asset;
		}

		/// Loads a scene's objects as Unity does: all are active before the first Awake runs.
		public static void LoadScene(params GameObject[] scene)
		{
			List<List<Behaviour>> before = new List<List<Behaviour>>();
			foreach (GameObject go in scene) { before.Add(LiveBehaviours(go)); go.activeSelfFlag = true; }
			for (int i = 0; i < scene.Length; i++) ActivationChanged(scene[i], before[i]);
		}

		/// Steps one frame of dt seconds (of real time; scaled by Time.timeScale for game time).
		public static void Step(float dt = 1f / 60f)
		{
			stepping = true;
			try
			{
				Time.Advance(dt);
				foreach (Behaviour b in Live())
					if (!b.started && b.enabledFlag && b.owner.running)
					{
						b.started = true;
						Call(b, "Start", null, false);
					}
				Message("FixedUpdate");
				Message("Update");
				foreach (RunningCoroutine c in coroutines.ToArray())
					if (c.owner.owner.running && c.waitFor == null && Time.frameCount > c.resumeFrame && Time.time >= c.resumeAt)
						Advance(c);
					else if (c.waitFor != null && c.waitFor.done)
					{ c.waitFor = null; Advance(c); }
				foreach (Invocation i in invocations.ToArray())
					if (Time.time >= i.at && i.owner.owner.running && invocations.Contains(i))
					{
						if (i.repeatRate > 0) i.at += i.repeatRate; else invocations.Remove(i);
						Call(i.owner, i.method, null, false);
					}
				Message("LateUpdate");
			}
			finally { stepping = false; }
			Application.FinishLoad();
		}

		/// Steps frames until the given seconds of real time have passed.
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		static void Message(string method)
		{
			foreach (Behaviour b in Live())
				if (b.started && b.enabledFlag && b.owner.running) Call(b, method, null, false);
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.inScene)
					foreach (Component c in go.components.ToArray())
						if (c is Behaviour) live.Add((Behaviour)c);
			return live;
		}

		internal static bool Stepping { get { return stepping; } }

		static MethodInfo Find(Type type, string method, object value)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length <= 1 && (m.GetParameters().Length == 0 || value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
						return m;
			return null;
		}

		/// Calls a message method on a behaviour; an IEnumerator result runs as a coroutine.
		internal static bool Call(Behaviour b, string method, object value, bool passValue)
		{
			MethodInfo m = Find(b.GetType(), method, value);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Fail(e.InnerException); return true; }
			if (result is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)result);
			return true;
		}

		// As Unity does, an exception in a script is logged and the frame goes on.
		internal static List<Exception> errors = new List<Exception>();

		static void Fail(Exception e)
		{
			errors.Add(e);
			Debug.LogError(e);
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
			if (b.enabledFlag && b.owner.running && !b.destroyed) Call(b, "OnEnable", null, false);
		}

		internal static List<Behaviour> LiveBehaviours(GameObject go)
		{
			List<Behaviour> found = new List<Behaviour>();
			if (go.running)
			{
				List<Component> all = new List<Component>();
				Collect(go.transform, typeof(Behaviour), all);
				foreach (Component c in all)
					if (c.owner.running) found.Add((Behaviour)c);
			}
			return found;
		}

		internal static void ActivationChanged(GameObject go, List<Behaviour> before)
		{
			List<Behaviour> after = LiveBehaviours(go);
			foreach (Behaviour b in before)
				if (!after.Contains(b))
				{
					if (b.enabledFlag) Call(b, "OnDisable", null, false);
					coroutines.RemoveAll(c => c.owner == b);
				}
			foreach (Behaviour b in after)
				if (!before.Contains(b)) Wake(b);
		}

		internal static void Collect(Transform t, Type type, List<Component> found)
		{
			foreach (Component c in t.gameObject.components)
				if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in t.children) Collect(child, type, found);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			RunningCoroutine c = new RunningCoroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c.handle;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeatRate)
		{
			invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeatRate = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour owner) { invocations.RemoveAll(i => i.owner == owner); }

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (RunningCoroutine c in coroutines.FindAll(c => c.owner == owner)) c.handle.done = true;
			coroutines.RemoveAll(c => c.owner == owner);
		}

		static void Advance(RunningCoroutine c)
		{
			c.resumeAt = -1;
			c.resumeFrame = Time.frameCount;
			while (c.stack.Count > 0)
			{
				if (c.owner.destroyed || !coroutines.Contains(c)) return;
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Fail(e); coroutines.Remove(c); return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine && !((Coroutine)y).done) c.waitFor = (Coroutine)y;
				return;
			}
			c.handle.done = true;
			coroutines.Remove(c);
		}

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (Object o in map.Values)
				if (o is Component) Remap((Component)o, map);
			List<Behaviour> woken = LiveBehaviours(copy);
			foreach (Behaviour b in woken) Wake(b);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			go.tag = source.tag;
			go.activeSelfFlag = source.activeSelfFlag;
			map[source] = go;
			Transform t = go.transform;
			map[source.transform] = t;
			if (parent != null) { t.parent = parent; }
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)c.ShallowCopy();
				n.owner = go;
				if (n is Behaviour) { ((Behaviour)n).awoken = false; ((Behaviour)n).started = false; }
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object && map.ContainsKey((Object)v)) f.SetValue(c, map[(Object)v]);
					else if (v is Array && !(c is Transform))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							object e = a.GetValue(i);
							if (e is Object && map.ContainsKey((Object)e)) a.SetValue(map[(Object)e], i);
						}
						f.SetValue(c, a);
					}
				}
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				foreach (Behaviour b in LiveBehaviours(go))
					if (b.enabledFlag) Call(b, "OnDisable", null, false);
				List<Component> all = new List<Component>();
				Collect(go.transform, typeof(Component), all);
				foreach (Component c in all)
				{
					if (c is Behaviour && ((Behaviour)c).awoken) Call((Behaviour)c, "OnDestroy", null, false);
					if (c is MonoBehaviour) { coroutines.RemoveAll(r => r.owner == c); invocations.RemoveAll(i => i.owner == c); }
				}
				foreach (Component c in all) { c.destroyed = true; c.owner.destroyed = true; objects.Remove(c.owner); }
				go.transform.parent = null;
			}
			else if (obj is Component && !(obj is Transform))
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour) { coroutines.RemoveAll(r => r.owner == c); invocations.RemoveAll(i => i.owner == c); }
				c.owner.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		/// Destroys every object not kept by DontDestroyOnLoad (a level change).
		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isAsset && go.transform.parent == null && !go.keptOnLoad) Destroy(go);
		}
	}
}
