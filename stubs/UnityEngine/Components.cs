// Stand-in for the Unity engine: cameras, renderers, audio, attributes and coroutine yields.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		/// <summary>The first camera in the scene.</summary>
		public static Camera main { get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }

		/// <summary>For an orthographic camera: pixels from the bottom left, and depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float aspect = (rect.width * Screen.width) / (rect.height * Screen.height);
			float vx = local.x / (orthographicSize * aspect * 2f) + 0.5f;
			float vy = local.y / (orthographicSize * 2f) + 0.5f;
			return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, local.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		/// <summary>
		/// Unity reports whether any camera renders it; this stub checks only the enabled and
		/// active flags.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class Material : Object { }

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>There is no sound here: each clip played is printed.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;

		public void Play() { PlayOneShot(clip); }

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("[Audio] " + name + " plays " + (clip == null ? "no clip" : clip.name) + " at volume " + volume);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public class ContextMenu : Attribute { public ContextMenu(string name) { } }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
