// Stand-in for the Unity engine, which does not run here: only what the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;

namespace UnityEngine.UI {
	public class Image : Component {
		float fill;
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0, 1); }
	}
}

namespace UnityEngine.AI {
	public class NavMeshAgent : Behaviour {
		Vector3? destination;
		public bool SetDestination (Vector3 target) { destination = target; return true; }
		// Walks straight to the destination at Unity's default speed: there is no navigation mesh.
		void Update () {
			if (!enabled || destination is not Vector3 target) return;
			var way = target - transform.position;
			transform.position += way.Length () < 3.5f * Time.deltaTime ? way : Vector3.Normalize (way) * 3.5f * Time.deltaTime;
		}
	}
}

namespace UnityEngine {
	public class Object {
		public static Object FindObjectOfType (Type type) => Engine.Scripts ().FirstOrDefault (type.IsInstanceOfType);
		public static Object[] FindObjectsOfType (Type type) {
			var found = Engine.Scripts ().Where (type.IsInstanceOfType).ToList ();
			var typed = (Component[]) Array.CreateInstance (type, found.Count);
			found.CopyTo (typed);
			return typed;
		}
	}

	public class GameObject : Object {
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws for a tag that the project does
		/// not define.
		/// </summary>
		public string name, tag;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new ();
		public GameObject (string name) { this.name = name; transform = new Transform { gameObject = this }; Engine.objects.Add (this); }
		public GameObject gameObject => this;
		internal bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);
		public void SetActive (bool value) => activeSelf = value;
		/// <summary>
		/// Awake waits for the next Engine.Frame, whereas Unity calls it inside AddComponent on an
		/// active object; RequireComponent adds nothing here.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () { var c = new T { gameObject = this }; components.Add (c); return c; }
		/// <summary>
		/// The Transform is not in the component list, so GetComponent&lt;Transform&gt;() gives
		/// null here, unlike Unity.
		/// </summary>
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.active && o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Only the object itself and its direct children are searched, where Unity searches all
		/// descendants.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component => GetComponent<T> () ?? Engine.Scripts ().OfType<T> ().FirstOrDefault (c => c.transform.parent == transform);
		public void StartCoroutine (IEnumerator routine) => Engine.Run (routine);
	}

	public class Transform : Component {
		Vector3 local;
		public Transform parent;
		public Quaternion rotation = Quaternion.Identity;
		Vector3 origin => parent?.position ?? Vector3.Zero;
		public Vector3 position { get => origin + local; set => local = value - origin; }
		public Vector3 forward => Vector3.Transform (Vector3.UnitZ, rotation);
		// CreateWorld points -Z along its forward.
		public void LookAt (Vector3 target) => rotation = Quaternion.CreateFromRotationMatrix (Matrix4x4.CreateWorld (position, position - target, Vector3.UnitY));
		public void RotateAround (Vector3 point, Vector3 axis, float degrees) {
			var turn = Quaternion.CreateFromAxisAngle (Vector3.Normalize (axis), degrees * MathF.PI / 180);
			position = point + Vector3.Transform (position - point, turn);
			rotation = turn * rotation;
		}
	}

	public class Camera : Behaviour { }
	public class Animator : Behaviour { public string state; public void Play (string stateName) => state = stateName; }
	public enum RigidbodyConstraints { None, FreezeAll }
	public class Rigidbody : Component { public RigidbodyConstraints constraints; }
	public class Collider : Component { public bool isTrigger; public float radius; }
	public class CapsuleCollider : Collider { }
	public class Collision { public GameObject gameObject; }
	public class WaitForSeconds { public float seconds; public WaitForSeconds (float seconds) => this.seconds = seconds; }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent (Type type) { } }
	public static class Time { public static float deltaTime, time, timeScale = 1; }

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
	}

	public static class Engine {
		internal static List<GameObject> objects = new ();
		static HashSet<Component> seen = new ();
		static HashSet<(Collider, Collider)> touching = new ();
		static List<(IEnumerator routine, float due)> routines = new ();

		internal static List<Component> Scripts () => objects.Where (o => o.active).SelectMany (o => o.components).ToList ();

		internal static void Run (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		/// <summary>
		/// Messages also reach behaviours whose enabled is false, which Unity skips for Update and
		/// FixedUpdate.
		/// </summary>
		static void Send (List<Component> to, string message, params object[] args) {
			foreach (var c in to)
				if (c.gameObject.active)
					c.GetType ().GetMethod (message, Instance | Public | NonPublic)?.Invoke (c, args);
		}

		static void Touch (Collider self, Collider other, bool first) {
			var scripts = self.gameObject.components;
			if (self.isTrigger || other.isTrigger) {
				if (first)
					Send (scripts, "OnTriggerEnter", other);
				Send (scripts, "OnTriggerStay", other);
			} else if (first)
				Send (scripts, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
		}

		// One frame in Unity's order; contacts of collider radii stand in for the physics engine.
		public static void Frame () {
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			var fresh = Scripts ().Where (seen.Add).ToList ();
			Send (fresh, "Awake");
			Send (fresh, "Start");
			Send (Scripts (), "FixedUpdate");
			var colliders = Scripts ().OfType<Collider> ().ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					var (a, b) = (colliders[i], colliders[j]);
					if (a.gameObject == b.gameObject || Vector3.Distance (a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add ((a, b));
					bool first = !touching.Contains ((a, b));
					Touch (a, b, first);
					Touch (b, a, first);
				}
			touching = now;
			Send (Scripts (), "Update");
			foreach (var due in routines.Where (r => r.due <= Time.time).ToList ()) {
				routines.Remove (due);
				Run (due.routine);
			}
		}

		public static void Clear () {
			objects.Clear (); seen.Clear (); touching.Clear (); routines.Clear ();
			Time.time = 0; Time.timeScale = 1;
		}
	}
}
