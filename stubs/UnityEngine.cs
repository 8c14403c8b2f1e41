// A plain stand-in for the Unity engine: only the members that the scripts in src/ call, and the
// frame loop (Engine) that runs them. It renders nothing; colliders are spheres.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : this; } }
		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit { public Collider collider; }

	public enum ForceMode { Impulse }

	public enum KeyCode { W }

	public class Object {
		public string name;
		internal static List<Object> destroyed = new List<Object> ();

		public static void Destroy (Object obj) { destroyed.Add (obj); }

		// The original stands for a prefab asset, so the copy is active in the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original, copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			foreach (Component c in source.components) {
				Component clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;
		/// <summary>
		/// SetActive only flips this flag. Unlike Unity, it calls no OnEnable or OnDisable.
		/// </summary>
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			Engine.scene.Add (this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public void SetActive (bool value) { activeSelf = value; }
		/// <summary>
		/// No Awake or OnEnable is called here, unlike Unity, which runs Awake as soon as a
		/// behaviour is added; Start still comes on the next frame.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () { T c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.scene.FirstOrDefault (o => o.activeSelf && o.tag == tag); }
		public static GameObject Find (string name) { return Engine.scene.FirstOrDefault (o => o.activeSelf && o.name == name); }

		// Calls the method, public or not, on each behaviour of this object.
		public void SendMessage (string methodName, object value = null) {
			// A method name that no behaviour has is ignored silently here, whereas Unity's
			// SendMessage by default logs an error when there is no receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (b, methodName, value == null ? null : new [] { value });
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3 (0, 0, 1);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (new Engine.Routine { owner = this, body = routine }); }
		public void StopAllCoroutines () { Engine.routines.RemoveAll (r => r.owner == this); }
		public static void print (object message) { Console.WriteLine (message); }
	}

	public class Light : Behaviour { }

	public class Camera : Behaviour { }

	public class Animation : Behaviour { }

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { bool value; bools.TryGetValue (name, out value); return value; }
	}

	public class HingeJoint : Component { public bool useMotor; }

	public class FixedJoint : Component { }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1, drag;

		public void AddRelativeForce (Vector3 force, ForceMode mode) {
			Vector3 forward = transform.forward, right = Vector3.Cross (new Vector3 (0, 1, 0), forward).normalized;
			velocity = velocity + (right * force.x + Vector3.Cross (forward, right) * force.y + forward * force.z) * (1 / mass);
		}

		public void AddRelativeForce (float x, float y, float z, ForceMode mode) { AddRelativeForce (new Vector3 (x, y, z), mode); }

		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude < explosionRadius)
				velocity = velocity + away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius) * Engine.step / mass);
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Collision {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Shader {
		public string name;
		/// <summary>
		/// Any name gives a new shader here, while Unity's Shader.Find returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material {
		public Shader shader;
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public void SetColor (string propertyName, Color color) { colors [propertyName] = color; }
		public Color GetColor (string propertyName) { Color color; colors.TryGetValue (propertyName, out color); return color; }
	}

	public class Renderer : Component { public Material material = new Material (); }

	public class SpriteRenderer : Renderer { public Color color = new Color (1, 1, 1); }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Screen { public static bool lockCursor; }

	public static class Time { public static float time { get { return Engine.frame * Engine.step; } } }

	// The host side sets the input.
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<string> held = new HashSet<string> ();
		// Button names, KeyCodes and mouse buttons down this frame.
		public static HashSet<object> down = new HashSet<object> ();

		public static float GetAxis (string axisName) { float value; axes.TryGetValue (axisName, out value); return value; }
		public static bool GetButton (string buttonName) { return held.Contains (buttonName); }
		public static bool GetButtonDown (string buttonName) { return down.Contains (buttonName); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return down.Contains (button); }
	}

	public static class Physics {
		// The nearest collider that the ray enters within distance.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit ();
			foreach (Collider c in Engine.Live<Collider> ()) {
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot (toCentre, ray.direction);
				float halfChord = c.radius * c.radius - Vector3.Dot (toCentre, toCentre) + along * along;
				float enter = along - (float)Math.Sqrt (Math.Max (halfChord, 0));
				if (halfChord >= 0 && enter >= 0 && enter <= distance) {
					distance = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	// The host side: the scene and the frame loop.
	public static class Engine {
		public const float step = 0.02f;
		internal static int frame;
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		internal static List<T> Live<T> () { return scene.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<T> ().ToList (); }

		internal static void Call (MonoBehaviour target, string method, object[] args = null) {
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (target, args);
		}

		// Runs the routine to its next yield; it resumes in a later frame, once its wait has passed.
		internal static void Resume (Routine r) {
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			if (!routines.Contains (r)) routines.Add (r);
		}

		static void Run (string method) {
			foreach (MonoBehaviour b in Live<MonoBehaviour> ())
				if (b.enabled) Call (b, method);
		}

		public static void Frame () {
			foreach (MonoBehaviour b in Live<MonoBehaviour> ())
				if (b.enabled && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			Run ("FixedUpdate");
			foreach (Rigidbody body in Live<Rigidbody> ()) {
				body.velocity = body.velocity * (1 / (1 + body.drag * step));
				body.transform.position = body.transform.position + body.velocity * step;
			}
			Contacts ();
			Run ("Update");
			foreach (Routine r in routines.ToList ())
				if (routines.Contains (r) && r.frame < frame && Time.time >= r.until - step / 2) Resume (r);
			foreach (Object o in Object.destroyed) {
				if (o is Component) ((Component)o).gameObject.components.Remove ((Component)o);
				else scene.Remove ((GameObject)o);
			}
			Object.destroyed.Clear ();
			Input.down.Clear ();
			frame++;
		}

		// Two colliders that come to overlap: OnTriggerEnter to both if either is a trigger, else OnCollisionEnter.
		static void Contacts () {
			List<Collider> all = Live<Collider> ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					// Any two overlapping colliders get messages here, even when neither has a
					// Rigidbody, and they are never pushed apart. Unity sends collision and
					// trigger messages only when at least one of the pair has a Rigidbody, and it
					// separates solid colliders.
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b))) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage ("OnTriggerEnter", b);
						b.gameObject.SendMessage ("OnTriggerEnter", a);
					} else {
						a.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = b.gameObject });
						b.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		// Empties the scene and the input, and sets the time back to 0.
		public static void Clear () {
			scene.Clear ();
			routines.Clear ();
			touching.Clear ();
			Object.destroyed.Clear ();
			Input.axes.Clear ();
			Input.held.Clear ();
			Input.down.Clear ();
			Screen.lockCursor = false;
			frame = 0;
		}
	}
}
