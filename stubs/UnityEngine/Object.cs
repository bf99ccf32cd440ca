// Stand-in for the Unity engine: objects, components and the scene they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		internal Object CloneRaw() { return (Object)MemberwiseClone(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Unity removes a destroyed object at the end of the frame.</summary>
		public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }

		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		/// <summary>The stand-in holds one scene, so every object already outlives loads.</summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object Instantiate(Object original) { return Host.Clone(original); }

		/// <summary>Active objects only, as in Unity.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<GameObject> live = Host.objects.Where(o => o.activeInHierarchy).ToList();
			if (typeof(GameObject).IsAssignableFrom(type)) return live.ToArray();
			return live.SelectMany(o => o.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool _active = true;
		internal bool isAsset;
		internal bool destroyed;
		Transform _transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			Host.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!_active || destroyed) return false;
				Transform p = _transform.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool before = activeInHierarchy;
			_active = value;
			if (before != activeInHierarchy) Host.Propagate(this, !before);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.type) == null) AddComponent(req.type);
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) Host.Activate(mb);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null, options); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value, options); }

		/// <summary>Calls the method, public or not, on each script of this object that has it.</summary>
		void Send(string methodName, bool hasValue, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo[] found = Host.Methods(mb.GetType(), methodName);
				MethodInfo m = found.FirstOrDefault(f => hasValue && f.GetParameters().Length == 1 && (value == null || f.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
					?? found.FirstOrDefault(f => f.GetParameters().Length == 0);
				if (m == null) continue;
				received = true;
				Host.Call(mb, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name)
		{
			// Compares the whole name only, so a '/'-separated path finds nothing here, unlike
			// Unity, which follows such a path down the hierarchy.
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; Host.Sync(this as MonoBehaviour); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;
		internal List<Host.Routine> routines = new List<Host.Routine>();
		internal List<Host.Repeat> repeats = new List<Host.Repeat>();

		/// <summary>Runs the routine up to its first yield now, and the rest in later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// Gives nothing back, unlike Unity, whose StartCoroutine returns a Coroutine that can
			// be yielded on or stopped.
			Host.Routine r = new Host.Routine();
			r.body = routine;
			if (Host.Step(this, r)) routines.Add(r);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.Repeat r = new Host.Repeat();
			r.method = methodName;
			r.next = Time.time + time;
			r.rate = repeatRate;
			repeats.Add(r);
		}

		public void CancelInvoke(string methodName) { repeats.RemoveAll(r => r.method == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				bool before = go.activeInHierarchy;
				if (_parent != null) _parent.children.Remove(this);
				// Only the parent link changes and localPosition is kept, so the world position
				// moves with the new parent, unlike Unity, whose parent setter keeps the world
				// position.
				_parent = value;
				if (value != null) value.children.Add(this);
				if (before != go.activeInHierarchy) Host.Propagate(go, !before);
			}
		}

		/// <summary>
		/// Private here, unlike Unity, where lossyScale is public; it multiplies local scales up
		/// the parent chain without regard to rotation.
		/// </summary>
		Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 p = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				Vector3 s = _parent.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		/// <summary>The old form: turns about an axis through this object, by an angle in radians.</summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
