// A stand-in for the Unity engine: objects, components and transforms, all in one scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// On a component this stays null here, while in Unity a component's name is its
		/// GameObject's.
		/// </summary>
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return o != null;
		}

		// Takes effect at the end of the frame; a GameObject goes with its children.
		public static void Destroy(Object obj) {
			// Host.Frame removes only the GameObjects on this list, so a component given here
			// stays; Unity removes the component alone.
			Host.destroys.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			// Searches components only, so asking for GameObject gives an empty array here, unlike
			// Unity.
			return Host.components.Where(c => c.gameObject.inScene).OfType<T>().ToArray();
		}

		// Copies the GameObject of original, with its children, into the scene at that pose.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			// The copy keeps the source's name; Unity adds "(Clone)" to it.
			GameObject copy = source.Copy(null, scripts);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(MonoBehaviour script in scripts) {
				Host.Send(script, "Awake");
			}
			return (original is GameObject ? (Object) copy : copy.components[source.components.IndexOf(original as Component)]) as T;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool template;
		internal List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			Attach(new RectTransform());
		}

		public Transform transform { get { return (Transform) components[0]; } }
		internal bool inScene { get { return !destroyed && !template && (transform.parent == null || transform.parent.gameObject.inScene); } }

		// Itself, then all below it.
		internal IEnumerable<GameObject> tree() {
			return transform.children.SelectMany(child => child.gameObject.tree()).Prepend(this);
		}

		void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			Host.components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			Host.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInParent<T>() {
			T found = GetComponent<T>();
			return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return tree().SelectMany(g => g.components).OfType<T>().ToArray();
		}

		// A script copy keeps the public fields (lists copied) and starts its private ones anew; engine components keep all.
		internal GameObject Copy(Transform parent, List<MonoBehaviour> scripts) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach(Component c in components.Skip(1)) {
				Component n;
				if(c is MonoBehaviour) {
					n = (Component) Activator.CreateInstance(c.GetType());
					foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
						object v = f.GetValue(c);
						f.SetValue(n, v is IList ? Activator.CreateInstance(v.GetType(), v) : v);
					}
					scripts.Add((MonoBehaviour) n);
				}
				else {
					n = c.Clone();
				}
				copy.Attach(n);
			}
			foreach(Transform child in transform.children) {
				child.gameObject.Copy(copy.transform, scripts);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>() {
			return gameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}

		internal Component Clone() {
			return (Component) MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	// Children move and turn with their parent.
	public class Transform : Component {
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localPosition;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.rotation * localPosition + parent.position; }
			set { localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// Keeps the world pose.
		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		// About its own axes.
		public void Rotate(Vector3 eulers) {
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float degrees) {
			Quaternion turn = Quaternion.AngleAxis(degrees, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Vector3 point) {
			rotation = Quaternion.LookRotation(point - position);
		}
	}

	// Every GameObject's transform is one; rect is 100 x 100 around the pivot unless set.
	public class RectTransform : Transform {
		public Rect rect = new Rect(-50, -50, 100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
	}
}
