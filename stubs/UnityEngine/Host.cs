// Stand-in for the Unity engine: the host's handle (frames, keys, platform, screen) and the scene's lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the engine's player does around the scripts: runs frames, feeds input and reports the
	/// platform. The example and the tests drive the game through this alone.
	/// </summary>
	public static class Host
	{
		internal class Routine { public IEnumerator body; public int frame; public float until; }
		internal class Repeat { public string method; public float next; public float rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static int frameCount;
		static Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Runs one frame of the given length: Start, Update, invokes, coroutines, LateUpdate.</summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Live()) if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Live()) if (Runs(mb) && mb.started) Call(mb, "Update");
			foreach (MonoBehaviour mb in Live())
			{
				foreach (Repeat r in mb.repeats.ToList())
				{
					if (!mb.gameObject.activeInHierarchy || !mb.repeats.Contains(r) || Time.time < r.next) continue;
					r.next += r.rate;
					Call(mb, r.method);
				}
			}
			foreach (MonoBehaviour mb in Live())
			{
				foreach (Routine r in mb.routines.ToList())
				{
					if (!mb.live || frameCount < r.frame || Time.time < r.until || !mb.routines.Contains(r)) continue;
					if (!Step(mb, r)) mb.routines.Remove(r);
				}
			}
			foreach (MonoBehaviour mb in Live()) if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
		}

		public static void Press(KeyCode key) { Input.Press(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); }
		/// <summary>Text typed on the keyboard, read through Input.inputString in the next frame.</summary>
		public static void Type(string text) { Input.typed += text; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>Where PlayerPrefs are kept; by default in the user's data folder.</summary>
		public static string prefsFile
		{
			get { return PlayerPrefs.file; }
			set { PlayerPrefs.file = value; PlayerPrefs.values = null; }
		}

		/// <summary>Takes an object out of the scene to serve as a prefab for Instantiate.</summary>
		public static void MakePrefab(GameObject go) { go.isAsset = true; }

		/// <summary>Sends OnApplicationQuit to every script, as the player does on exit.</summary>
		public static void Quit()
		{
			foreach (GameObject o in objects.ToList()) o.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Unloads the scene and sets time, input and the device back to a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(o);
			objects.Clear();
			destroyQueue.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.held.Clear();
			Input.pending.Clear();
			Input.typed = string.Empty;
			Input.BeginFrame();
			Application.platform = RuntimePlatform.LinuxPlayer;
			SetScreen(480, 800);
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Runs(MonoBehaviour mb) { return mb.live && mb.gameObject.activeInHierarchy; }

		internal static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methodCache.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null; t = t.BaseType) list.AddRange(t.GetMethods(All).Where(m => m.Name == name));
				found = list.ToArray();
				methodCache[key] = found;
			}
			return found;
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(f => f.GetParameters().Length == 0);
			if (m != null) Call(mb, m, null);
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
				return null;
			}
		}

		/// <summary>Resumes a coroutine; false once it has ended.</summary>
		internal static bool Step(MonoBehaviour mb, Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				return false;
			}
			if (!more) return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount + 1;
			r.until = wait == null ? 0f : Time.time + wait.seconds;
			return true;
		}

		/// <summary>Awake the first time a script is active, then OnEnable while it is enabled.</summary>
		internal static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			Sync(mb);
		}

		internal static void Sync(MonoBehaviour mb)
		{
			if (mb == null || !mb.awoken) return;
			bool on = mb.enabled && mb.gameObject.activeInHierarchy;
			if (on == mb.live) return;
			mb.live = on;
			if (!on) mb.routines.Clear();
			Call(mb, on ? "OnEnable" : "OnDisable");
		}

		internal static void Propagate(GameObject go, bool active)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (go.activeInHierarchy != active) return;
				if (active) Activate(mb); else Sync(mb);
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject._active && go.activeInHierarchy == active) Propagate(child.gameObject, active);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				if (go.destroyed) return;
				go.SetActive(false);
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(m => m.awoken)) Call(mb, "OnDestroy");
				go.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (c != null && c.go.components.Remove(c))
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken)
				{
					if (mb.live) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
			}
		}

		/// <summary>Copies an object with its children and components; references inside the original point into the copy.</summary>
		internal static Object Clone(Object original)
		{
			Component c = original as Component;
			GameObject source = c != null ? c.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Component k in map.Values.OfType<Component>()) Remap(k, map);
			if (copy.activeInHierarchy) Propagate(copy, true);
			return c != null ? map[c] : copy;
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy._active = source._active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component k in source.components.Where(k => !(k is Transform)))
			{
				Component n = (Component)k.CloneRaw();
				n.go = copy;
				MonoBehaviour mb = n as MonoBehaviour;
				if (mb != null)
				{
					mb.awoken = mb.started = mb.live = false;
					mb.routines = new List<Routine>();
					mb.repeats = new List<Repeat>();
				}
				copy.components.Add(n);
				map[k] = n;
			}
			foreach (Transform child in source.transform)
			{
				GameObject cc = Copy(child.gameObject, map);
				cc.transform.parent = copy.transform;
			}
			return copy;
		}

		static void Remap(Component k, Dictionary<Object, Object> map)
		{
			for (Type t = k.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(All))
				{
					object v = f.GetValue(k);
					Object o = v as Object;
					if (o != null && map.ContainsKey(o)) f.SetValue(k, map[o]);
					IList list = v as IList;
					if (list != null && list.OfType<Object>().Any(map.ContainsKey))
					{
						IList fresh = list is Array ? (IList)((Array)list).Clone() : (IList)Activator.CreateInstance(list.GetType(), list);
						for (int i = 0; i < fresh.Count; i++)
						{
							Object e = fresh[i] as Object;
							if (e != null && map.ContainsKey(e)) fresh[i] = map[e];
						}
						f.SetValue(k, fresh);
					}
				}
			}
		}
	}
}
