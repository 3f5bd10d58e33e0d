// Stand-in for the Unity engine: cameras, sprites, textures, GUI elements, 2D physics, animation
// and audio. Nothing is drawn or heard; each keeps the state that the player shows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Orthographic: orthographicSize is half the view's height in world units.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// The enabled camera of an active object tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Scene.objects)
				{
					if (go.tag != "MainCamera" || !go.IsLive || !go.activeInHierarchy) continue;
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * halfWidth, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / (2 * halfWidth) + 0.5f, (w.y - c.y) / (2 * orthographicSize) + 0.5f, w.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Reads the size from a PNG file's header; the pixels are not kept.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot };
		}

		/// <summary>
		/// The sprite's size in world units.
		/// </summary>
		public Vector2 size { get { return new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit); } }
	}

	public sealed class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>
		/// Enabled, on an active object, and inside the main camera's view.
		/// </summary>
		public bool isVisible
		{
			get
			{
				Camera camera = Camera.main;
				if (!enabled || camera == null || !gameObject.IsLive || !gameObject.activeInHierarchy) return false;
				Bounds b = bounds;
				Vector3 low = camera.WorldToViewportPoint(b.min);
				Vector3 high = camera.WorldToViewportPoint(b.max);
				return high.x >= 0 && low.x <= 1 && high.y >= 0 && low.y <= 1;
			}
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(sprite.size.x * Mathf.Abs(s.x), sprite.size.y * Mathf.Abs(s.y), 0));
			}
		}
	}

	/// <summary>
	/// Shown at its transform's position, in viewport coordinates.
	/// </summary>
	public sealed class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public Color color = Color.white;
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class Collider2D : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		/// <summary>
		/// Only the zero-length cast the game makes: a point test that gives the enabled collider of
		/// an active object under the point, the newest first.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			for (int i = Scene.objects.Count - 1; i >= 0; i--)
			{
				GameObject go = Scene.objects[i];
				if (!go.IsLive || !go.activeInHierarchy) continue;
				foreach (Collider2D collider in go.GetComponents<Collider2D>())
				{
					if (collider.enabled && collider.bounds.Contains(origin))
					{
						return new RaycastHit2D { collider = collider };
					}
				}
			}
			return new RaycastHit2D();
		}
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Character" };

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(layers, layerName); }
	}

	/// <summary>
	/// Holds the timed animation events of each state: the default state, or the state a bool
	/// switches on. After the set time in a state the named method is called on the object's scripts.
	/// </summary>
	public sealed class RuntimeAnimatorController : Object
	{
		internal readonly List<KeyValuePair<string, KeyValuePair<float, string>>> events = new List<KeyValuePair<string, KeyValuePair<float, string>>>();

		public RuntimeAnimatorController(string name) { this.name = name; }

		/// <summary>
		/// whenBool is null for the default state.
		/// </summary>
		public void AddEvent(string whenBool, float time, string function)
		{
			events.Add(new KeyValuePair<string, KeyValuePair<float, string>>(whenBool, new KeyValuePair<float, string>(time, function)));
		}
	}

	public sealed class Animator : Behaviour
	{
		[SerializeField] RuntimeAnimatorController controller;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string state;
		float stateTime = -1;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				controller = value;
				state = null;
				stateTime = -1;
			}
		}

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		internal void Tick(float deltaTime)
		{
			if (controller == null) return;
			string current = controller.events.Select(e => e.Key).FirstOrDefault(b => b != null && GetBool(b));
			if (current != state)
			{
				state = current;
				stateTime = -1;
			}
			float before = stateTime < 0 ? -1 : stateTime;
			stateTime = System.Math.Max(stateTime, 0) + deltaTime;
			foreach (var e in controller.events.ToArray())
			{
				if (e.Key == state && e.Value.Key > before && e.Value.Key <= stateTime && !destroyed)
				{
					Scene.SendMessage(gameObject, e.Value.Value, true);
				}
			}
		}
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>
	/// There is no sound device: a source only keeps whether it plays.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}

	/// <summary>
	/// Unity's standard blur image effect: nothing is drawn here, only its enabled state is kept.
	/// </summary>
	public class BlurEffect : MonoBehaviour { }
}
