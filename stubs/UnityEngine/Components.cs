// Stand-in for the Unity engine (UnityEngine): the built-in components and the blank assets. Nothing is
// drawn or played: each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A box of the given size about its object, for triggers and taps.
	public class Collider : Component
	{
		public Vector3 size = Vector3.one, center;

		internal Rect box {
			get {
				Vector3 c = transform.position + center;
				return new Rect (c.x - size.x / 2, c.y - size.y / 2, size.x, size.y);
			}
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		int order;

		// Kept in 16 bits, as in the engine: a larger order is clamped.
		public int sortingOrder { get { return order; } set { order = Math.Clamp (value, short.MinValue, short.MaxValue); } }
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);

		// The screen rect at the object's position in screen fractions plus the pixel inset.
		public bool HitTest (Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = new Rect (p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return enabled && gameObject.activeInHierarchy && r.Contains (screenPosition);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get { return Host.Active ().Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled); }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	// Keeps the parameters it is given; no clip plays.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		public void SetTrigger (string name) { parameters [name] = true; }

		public void SetBool (string name, bool value) { parameters [name] = value; }

		public bool GetBool (string name) { return parameters.TryGetValue (name, out bool value) && value; }
	}

	public class AudioSource : Behaviour
	{
		float level = 1;
		public float pitch = 1;

		// Clamped to 0..1 as the engine does.
		public float volume { get { return level; } set { level = Mathf.Clamp (value, 0, 1); } }

		public void PlayOneShot (AudioClip clip, float volumeScale) { Debug.Log (name + " plays " + clip); }
	}

	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public Texture (string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public struct RaycastHit
	{
	}

	public struct Ray
	{
	}
}
