// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain C# objects in one static world that Host runs frame by frame.
// No editor, no serializer: Instantiate copies fields by reflection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		[NonSerialized] internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// A destroyed object counts as null, as in the engine.
		/// </summary>
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			// Equals compares references only, so a destroyed object does not equal null here,
			// unlike Unity, where Equals follows == and a destroyed object equals null.
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) {
			if (o) {
				World.toDestroy.Add(o);
			}
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.kept = true;
		}

		public static Object Instantiate(Object original) {
			return World.Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object clone = World.Clone(original, position);
			(clone as GameObject ?? ((Component)clone).gameObject).transform.rotation = rotation;
			return clone;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return World.objects.Where(go => !go.destroyed && go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool kept;

		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			World.objects.Add(this);
		}

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy {
			get { return activeFlag && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeFlag == value) {
				return;
			}
			if (!value) {
				World.Disable(this);
			}
			activeFlag = value;
			if (activeInHierarchy) {
				World.Activate(this);
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type) {
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(c => require.type.IsInstanceOfType(c))) {
					AddComponent(require.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			World.FillEmpty(component);
			Attach(component);
			if (World.loading != null) {
				World.loading.Add(component);
			} else if (activeInHierarchy) {
				World.Wake(component);
			}
			return component;
		}

		internal void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour) {
				World.behaviours.Add((MonoBehaviour)component);
			}
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.components.OfType<T>().ToArray();
		}

		/// <summary>
		/// This object first, then its children depth first.
		/// </summary>
		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			// Inactive children are included here, unlike Unity, whose GetComponentsInChildren and
			// GetComponentInChildren skip inactive objects unless told to include them.
			return Tree(transform).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t; t = t.parent) {
				T found = t.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		internal static IEnumerable<Transform> Tree(Transform root) {
			yield return root;
			foreach (Transform child in root.children.ToArray()) {
				foreach (Transform t in Tree(child)) {
					yield return t;
				}
			}
		}
	}

	public class Behaviour : Component {
		bool _enabled = true;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) {
					return;
				}
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy) {
					World.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
	}

	/// <summary>
	/// A child's world position is its parent's plus its local one; parents' rotation and scale are
	/// not applied.
	/// </summary>
	public class Transform : Component {
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion rotation { get; set; }
		public Vector3 localScale { get; set; }

		public Transform() {
			rotation = Quaternion.identity;
			localScale = new Vector3(1, 1, 1);
		}

		public Vector3 position {
			get { return _parent ? _parent.position + localPosition : localPosition; }
			set { localPosition = _parent ? value - _parent.position : value; }
		}

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				if (!ReferenceEquals(_parent, null)) {
					_parent.children.Remove(this);
				}
				_parent = value;
				if (value) {
					value.children.Add(this);
				}
				position = world;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}
}
