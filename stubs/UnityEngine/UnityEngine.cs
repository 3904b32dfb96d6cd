// Stands in for the Unity engine, which is not on these machines: only the members that src/ calls
// and that example/ needs to build a scene and feed it input. Nothing is rendered, simulated or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Unity also gives false for a destroyed object; this stub checks only for null.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name, GameObject parent)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (parent != null)
			{
				transform.parent = parent.transform;
				parent.transform.children.Add(transform);
			}
		}

		public virtual T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Collider collider
		{
			get { return (Collider)GetComponent(typeof(Collider)); }
		}

		public Renderer renderer
		{
			get { return (Renderer)GetComponent(typeof(Renderer)); }
		}

		public Animation animation
		{
			get { return (Animation)GetComponent(typeof(Animation)); }
		}

		public AudioSource audio
		{
			get { return (AudioSource)GetComponent(typeof(AudioSource)); }
		}

		public virtual Component GetComponent(Type type)
		{
			return gameObject.components.Find(type.IsInstanceOfType);
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the routine to its end at once; what it yields has finished loading already.
		/// </summary>
		public virtual void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public virtual Transform FindChild(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Answers what the host set for this frame.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}
	}

	public struct Ray
	{
		public Vector2 point;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera
	{
		public static Camera main = new Camera();

		public virtual Ray ScreenPointToRay(Vector2 point)
		{
			// Unity projects the point through the camera; this stub keeps the screen point as it
			// is.
			return new Ray { point = point };
		}
	}

	/// <summary>
	/// A collider is a rectangle on the screen, from min up to max.
	/// </summary>
	public class Collider : Component
	{
		public Vector2 min;
		public Vector2 max;

		public Collider()
		{
			Physics.colliders.Add(this);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The colliders of the scene; the host clears them before it builds another.
		/// </summary>
		public static List<Collider> colliders = new List<Collider>();

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			Vector2 p = ray.point;
			hit = new RaycastHit { collider = colliders.Find(c => p.x >= c.min.x && p.x < c.max.x && p.y >= c.min.y && p.y < c.max.y) };
			return hit.collider != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public byte[] bytes;
	}

	public class Animation : Component
	{
		public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public int played;

		/// <summary>
		/// Unity gives null for a name with no state; this stub creates and keeps a new state.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
				{
					states[name] = new AnimationState();
				}
				return states[name];
			}
		}

		public virtual bool IsPlaying(string name)
		{
			return this[name].enabled;
		}

		/// <summary>
		/// Unity plays the default clip; this stub only counts the call in played.
		/// </summary>
		public virtual void Play()
		{
			played++;
		}

		public virtual void Stop()
		{
			foreach (AnimationState state in states.Values)
			{
				state.enabled = false;
			}
		}
	}

	public enum AnimationBlendMode
	{
		Blend,
		Additive
	}

	public class AnimationState
	{
		public AnimationBlendMode blendMode;
		public float weight = 1;
		public int layer;
		public bool enabled;
		public Transform mixingTransform;

		public virtual void AddMixingTransform(Transform mix)
		{
			mixingTransform = mix;
		}
	}

	public class AudioSource : Component
	{
		public virtual void Play()
		{
			Console.WriteLine("sound played");
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine("opened " + url);
		}
	}

	public class WWW
	{
		public string error;
		public Texture2D texture;

		/// <summary>
		/// Loads the bytes at an http or file URL.
		/// </summary>
		public WWW(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				// Unity's WWW loads in the background; this stub blocks in the constructor until
				// the bytes or an error arrive.
				byte[] bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : new HttpClient().GetByteArrayAsync(uri).GetAwaiter().GetResult();
				texture = new Texture2D { bytes = bytes };
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
