// Stand-in for the Unity engine's built-in components: Camera, renderers and sprites, audio, the
// Animator and 2D circle colliders. Nothing is drawn or heard; each keeps its state for a run to read.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// An orthographic view of Screen.width by Screen.height pixels centred on the camera.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		/// <summary>
		/// The first active camera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in World.objects) {
					Camera camera = go.GetComponent<Camera>();
					if (camera && camera.enabled && go.activeInHierarchy) {
						return camera;
					}
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;

		/// <summary>
		/// Enabled, active and inside the main camera's view.
		/// </summary>
		public bool isVisible {
			get {
				Camera camera = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || !camera) {
					return false;
				}
				Vector3 p = camera.WorldToScreenPoint(transform.position);
				return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public int sortingLayerID;
	}

	/// <summary>
	/// A blank placeholder, one unit wide.
	/// </summary>
	public class Sprite : Object {
		public Bounds bounds { get { return new Bounds { extents = new Vector3(0.5f, 0.5f, 0) }; } }
	}

	public class AudioClip : Object {
	}

	public enum AudioRolloffMode {
		Logarithmic,
		Linear,
		Custom
	}

	/// <summary>
	/// Plays nothing: a clip that starts stays playing until Stop.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public float maxDistance = 500f;
		public float dopplerLevel = 1f;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot) {
			isPlaying = true;
		}
	}

	/// <summary>
	/// Keeps the state played last and the parameters set, triggers as true.
	/// </summary>
	public class Animator : Behaviour {
		public string state;
		[NonSerialized] Dictionary<string, bool> _parameters = new Dictionary<string, bool>();

		public void Play(string stateName) {
			state = stateName;
		}

		public void SetTrigger(string name) {
			_parameters[name] = true;
		}

		public void SetBool(string name, bool value) {
			_parameters[name] = value;
		}

		public bool GetBool(string name) {
			bool value;
			return _parameters.TryGetValue(name, out value) && value;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal virtual bool Overlaps(Collider2D other) {
			return false;
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		float WorldRadius { get { return radius * Math.Abs(transform.localScale.x); } }

		internal override bool Overlaps(Collider2D other) {
			CircleCollider2D circle = other as CircleCollider2D;
			if (circle == null) {
				return false;
			}
			Vector3 d = transform.position - circle.transform.position;
			float reach = WorldRadius + circle.WorldRadius;
			return d.x * d.x + d.y * d.y < reach * reach;
		}
	}

	public class Collision2D {
		public readonly Collider2D collider;

		internal Collision2D(Collider2D collider) {
			this.collider = collider;
		}
	}

	/// <summary>
	/// The rectangle of a UI element: its size, and its position through the object's transform.
	/// </summary>
	public class RectTransform {
		readonly Transform _transform;

		public Vector2 sizeDelta;

		internal RectTransform(Transform transform) {
			_transform = transform;
		}

		public Rect rect { get { return new Rect { width = sizeDelta.x }; } }

		public Vector3 position { get { return _transform.position; } set { _transform.position = value; } }
	}
}
