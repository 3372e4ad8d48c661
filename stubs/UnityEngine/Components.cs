// Stand-in for the Unity 4 engine (namespace UnityEngine), not the engine itself: cameras, rays and box
// colliders, renderers and materials, textures, text, sound, animation and particles, with only the
// members that the scripts in src/ call. Nothing is drawn or heard: each keeps its state for the start.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject o in Loop.objects) {
					Camera c = o.tag == "MainCamera" && o.active ? o.GetComponent<Camera>() : null;
					if (c && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>A perspective ray from the camera through a pixel (origin bottom-left).</summary>
		public Ray ScreenPointToRay (Vector3 pixel) {
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			var d = new Vector3((2 * pixel.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * pixel.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>The nearest active collider that the ray meets within maxDistance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Loop.Colliders()) {
				Vector3 min, max;
				c.Bounds(out min, out max);
				// near starts at 0, so a ray that begins inside a box hits that box at distance 0;
				// Unity's Raycast does not detect a collider that contains the ray's origin.
				float near = 0, far = best;
				if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far) && Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
					&& Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far)) {
					best = near;
					hit.collider = c;
				}
			}
			return hit.collider;
		}

		static bool Slab (float origin, float direction, float min, float max, ref float near, ref float far) {
			if (Math.Abs(direction) < 1e-6f) return origin >= min && origin <= max;
			float a = (min - origin) / direction, b = (max - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}

	/// <summary>An axis-aligned box around its object's world position: size times the world scale.</summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal void Bounds (out Vector3 min, out Vector3 max) {
			// The box ignores the object's rotation, unlike Unity's BoxCollider, which turns with
			// its object.
			Vector3 s = Vector3.Scale(size, transform.lossyScale), p = transform.position;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			min = p - s;
			max = p + s;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		internal Material own;

		/// <summary>The renderer's own copy, made from sharedMaterial on first use.</summary>
		public Material material {
			get {
				if (!own) own = new Material(sharedMaterial);
				return own;
			}
		}
	}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
		internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		internal Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material () {
		}

		public Material (Material source) {
			if (!source) return;
			name = source.name;
			color = source.color;
			textures = new Dictionary<string, Texture>(source.textures);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public void SetTexture (string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture (string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureScale (string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	}

	public class Texture : Object {
	}

	public enum FilterMode { Point, Bilinear }

	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture2D : Texture {
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
		internal Color[] pixels;
		public Texture2D (int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public int width { get; private set; }
		public int height { get; private set; }
		public void SetPixel (int x, int y, Color color) { pixels[y * width + x] = color; }
		/// <summary>
		/// This does nothing; Unity's Apply uploads the pixels set with SetPixel to the graphics
		/// card.
		/// </summary>
		public void Apply () { }
	}

	public class Mesh : Object {
	}

	public class TextMesh : Component {
		public string text;
		public Color color = new Color(1, 1, 1, 1);
		public float characterSize = 1;
		public int fontSize;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		internal AudioClip played;
		public void Play () { played = clip; }
		public void PlayOneShot (AudioClip clip) { played = clip; }
	}

	public class Animator : Behaviour {
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		public float speed = 1;
		internal string trigger;

		public static int StringToHash (string name) {
			int hash = 17;
			foreach (char c in name) hash = hash * 31 + c;
			names[hash] = name;
			return hash;
		}

		public void SetTrigger (int id) { names.TryGetValue(id, out trigger); }
	}

	public enum PlayMode { StopAll = 4 }

	public class Animation : Behaviour {
		internal string playing;
		/// <summary>
		/// This always returns true; Unity's Play returns false when the animation has no clip of
		/// that name.
		/// </summary>
		public bool Play (string animation, PlayMode mode) { playing = animation; return true; }
	}

	public class ParticleSystem : Component {
		public int maxParticles = 1000;
	}
}
