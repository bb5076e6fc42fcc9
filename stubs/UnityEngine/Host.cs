// A stand-in for the Unity engine: the host's part, which runs the scene a frame at a time, with its clock, keys and quit mark.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {
	public enum KeyCode { A, D, R, S, W, Z, UpArrow, DownArrow, LeftArrow, RightArrow, Escape, End, Pause }

	public static class Time {
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return held.Contains(key) && !before.Contains(key);
		}
	}

	public static class Application {
		public static void Quit() {
			Host.quit = true;
		}
	}

	public static class Resources {
		public static void UnloadUnusedAssets() {
		}
	}

	public static class Host {
		// Set by Application.Quit; the start reads it and stops.
		public static bool quit;
		internal static List<Component> components = new List<Component>();
		internal static List<Object> destroys = new List<Object>();
		static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
		static float unstepped;

		// Empties the scene and sets the clock, the keys and the quit mark as at start.
		public static void Reset() {
			components.Clear();
			destroys.Clear();
			touching.Clear();
			Input.held.Clear();
			Time.timeScale = 1;
			unstepped = 0;
			quit = false;
		}

		// Keeps a template (a prefab) out of the scene; its Instantiate copies are in it.
		public static void Template(GameObject g) {
			g.template = true;
		}

		// Presses a button, which takes the click only where every CanvasGroup above it is interactable.
		public static void Click(Button button) {
			for(Transform t = button.transform; t != null; t = t.parent) {
				if(t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.interactable) {
					return;
				}
			}
			button.onClick.Invoke();
		}

		// One frame with these keys held: Start, the fixed steps of the frame's scaled time, Update, then the Destroys.
		public static void Frame(params KeyCode[] keys) {
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>(keys);
			foreach(MonoBehaviour script in Scripts().Where(s => !s.started)) {
				script.started = true;
				Send(script, "Start");
			}
			for(unstepped += Time.deltaTime; unstepped > Time.fixedDeltaTime / 2; unstepped -= Time.fixedDeltaTime) {
				foreach(MonoBehaviour script in Scripts()) {
					Send(script, "FixedUpdate");
				}
				PhysicsStep();
			}
			foreach(MonoBehaviour script in Scripts()) {
				Send(script, "Update");
			}
			foreach(GameObject g in destroys.OfType<GameObject>().SelectMany(g => g.tree()).ToList()) {
				if(g.transform.parent != null) {
					g.transform.parent.children.Remove(g.transform);
				}
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			components.RemoveAll(c => c.destroyed);
			destroys.Clear();
		}

		static MonoBehaviour[] Scripts() {
			return Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToArray();
		}

		// Messages are found by name, private or public, as Unity does; an exception is reported and the frame goes on.
		internal static void Send(Component script, string message, params object[] args) {
			try {
				script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, args);
			}
			catch(TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// Moves the bodies, then tells both sides of each pair of spheres that have just begun to overlap.
		static void PhysicsStep() {
			foreach(Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
				body.Step(Time.fixedDeltaTime);
			}
			SphereCollider[] spheres = Object.FindObjectsOfType<SphereCollider>();
			HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
			for(int i = 0; i < spheres.Length; i++) {
				for(int j = i + 1; j < spheres.Length; j++) {
					SphereCollider a = spheres[i], b = spheres[j];
					if((a.transform.position - b.transform.position).magnitude < a.radius + b.radius && (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>())) {
						now.Add((a, b));
						if(!touching.Contains((a, b))) {
							Collide(a.gameObject, b.gameObject);
							Collide(b.gameObject, a.gameObject);
						}
					}
				}
			}
			touching = now;
		}

		static void Collide(GameObject g, GameObject other) {
			foreach(MonoBehaviour script in g.components.OfType<MonoBehaviour>()) {
				Send(script, "OnCollisionEnter", new Collision(other));
			}
		}
	}
}
