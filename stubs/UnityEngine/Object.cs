// Stand-in for the Unity 4 engine (namespace UnityEngine), not the engine itself: Object, GameObject,
// Component, Behaviour, MonoBehaviour and Transform, with only the members that the scripts in src/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object tests false and equals null.
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }

		/// <summary>
		/// Clones a GameObject with its children and components (or a component's GameObject, returning
		/// the clone's component); fields that point inside the cloned hierarchy point at the clones.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Component component = original as Component;
			GameObject source = component ? component.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = source.Clone(null, map);
			clone.name = source.name + "(Clone)";
			clone.activeSelf = true;
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			foreach (Object copy in map.Values)
				if (copy is Component) Remap((Component)copy, map);
			return component ? map[component] : clone;
		}

		static void Remap (Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					if (value is Object && map.ContainsKey((Object)value)) f.SetValue(c, map[(Object)value]);
					else if (value is Object[]) {
						var list = (Object[])((Object[])value).Clone();
						for (int i = 0; i < list.Length; i++)
							if (!ReferenceEquals(list[i], null) && map.ContainsKey(list[i])) list[i] = map[list[i]];
						f.SetValue(c, list);
					}
				}
		}

		/// <summary>
		/// MemberwiseClone copies every field, non-serialized and private ones too, and shares
		/// lists and other reference fields with the source; Unity's Instantiate copies only
		/// serialized fields and gives each copy its own lists.
		/// </summary>
		internal Object CloneFields () { return (Object)MemberwiseClone(); }

		/// <summary>Takes effect at the end of the frame; a GameObject takes its children with it.</summary>
		public static void Destroy (Object obj) { Loop.destroyQueue.Add((GameObject)obj); }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = Attach(new Transform());
			Loop.objects.Add(this);
		}

		T Attach<T> (T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal GameObject Clone (Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.Attach(parent, transform.localPosition, transform.localRotation, transform.localScale);
			foreach (Component c in components) {
				if (c is Transform) continue;
				var cc = (Component)c.CloneFields();
				if (cc is MonoBehaviour) ((MonoBehaviour)cc).started = false;
				map[c] = copy.Attach(cc);
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform, map);
			return copy;
		}

		/// <summary>Active when it and every parent are active.</summary>
		internal bool active { get { return activeSelf && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.active); } }

		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new() { return Attach(new T()); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent (Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent (string type) { return components.Find(c => c.GetType().Name == type); }

		/// <summary>
		/// Inactive children are included here; Unity's GetComponentsInChildren without arguments
		/// skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : Component {
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T> (List<T> found) where T : Component {
			foreach (Component c in components) if (c is T) found.Add((T)c);
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>Calls the method on every script of the object; with no receiver it logs an error.</summary>
		public void SendMessage (string method) {
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && Loop.Call((MonoBehaviour)c, method)) received = true;
			if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// A name with slashes is compared whole here, while Unity's Find reads it as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			return Loop.objects.Find(o => o.name == name && o.active);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs the routine to its first yield; the loop resumes it when its wait is over.</summary>
		public void StartCoroutine (IEnumerator routine) { Loop.StartRoutine(this, routine); }

		public static void print (object message) { Debug.Log(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		internal void Attach (Transform parent, Vector3 position, Quaternion rotation, Vector3 scale) {
			parentTransform = parent;
			if (!ReferenceEquals(parent, null)) parent.children.Add(this);
			localPosition = position;
			localRotation = rotation;
			localScale = scale;
		}

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
				Attach(value, localPosition, localRotation, localScale);
				position = p;
				rotation = r;
				localScale = ReferenceEquals(value, null) ? s : Vector3.Divide(s, value.lossyScale);
			}
		}

		Vector3 ToParent (Vector3 p) { return localPosition + localRotation.Normalized() * Vector3.Scale(localScale, p); }

		internal Vector3 TransformPoint (Vector3 p) {
			p = ToParent(p);
			return ReferenceEquals(parentTransform, null) ? p : parentTransform.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint (Vector3 p) {
			if (!ReferenceEquals(parentTransform, null)) p = parentTransform.InverseTransformPoint(p);
			return Vector3.Divide(localRotation.Normalized().Inverse() * (p - localPosition), localScale);
		}

		public Vector3 position {
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return (ReferenceEquals(parentTransform, null) ? localRotation : parentTransform.rotation * localRotation).Normalized(); }
			set {
				value = value.Normalized();
				localRotation = ReferenceEquals(parentTransform, null) ? value : parentTransform.rotation.Inverse() * value;
			}
		}

		internal Vector3 lossyScale {
			get { return ReferenceEquals(parentTransform, null) ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		/// <summary>A direct child by name.</summary>
		public Transform Find (string name) { return children.Find(c => c.gameObject.name == name); }

		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}
}
