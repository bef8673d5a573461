// Stand-in for the Unity engine (UnityEngine): objects, the frame loop, 2D physics and the devices that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool dead;
		string n;
		public virtual string name { get { return n; } set { n = value; } }
		public static implicit operator bool (Object o) { return !(o is null) && !o.dead; }
		public static bool operator == (Object a, Object b) { return a ? (object)a == b : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static GameObject Instantiate (GameObject o, Vector3 p, Quaternion r) {
			var c = Instantiate (o, null);
			c.transform.position = p;
			c.transform.rotation = r;
			return c;
		}
		public static GameObject Instantiate (GameObject o, Transform parent) {
			var map = new Dictionary<Object, Object> ();
			var c = Clone (o, parent, map);
			c.name = o.name + "(Clone)";
			foreach (var x in map.Values)
				foreach (var f in x.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.GetValue (x) is Object v && map.ContainsKey (v)) f.SetValue (x, map[v]);
			return c;
		}
		/// <summary>
		/// Components are copied with MemberwiseClone, so a list or array field is shared with the
		/// source, whereas Unity's Instantiate copies serialized fields.
		/// </summary>
		static GameObject Clone (GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject (o.name) { tag = o.tag };
			g.SetActive (o.activeSelf);
			var t = g.transform;
			map[o] = g;
			map[o.transform] = t;
			t.p = parent;
			parent?.kids.Add (t);
			t.localPosition = o.transform.localPosition;
			t.la = o.transform.la;
			foreach (var c in o.comps.Where (c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone ();
				g.comps.Add (k);
				map[c] = k;
			}
			foreach (var k in o.transform.kids) Clone (k.gameObject, t, map);
			return g;
		}
		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame, this marks the object dead at once
		/// and unlinks it from objs and from its parent.
		/// </summary>
		public static void Destroy (Object o, float t = 0) {
			if (t > 0) Engine.After (t, null, () => Destroy (o));
			else if (o is GameObject g && g) {
				g.dead = true;
				Engine.objs.Remove (g);
				foreach (var c in g.comps) c.dead = true;
				foreach (var k in g.transform.kids.ToList ()) Destroy (k.gameObject);
				g.transform.p?.kids.Remove (g.transform);
			} else if (o is Component c && c) {
				c.dead = true;
				c.go.comps.Remove (c);
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component> ();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public GameObject (string n) {
			name = n;
			transform = AddComponent<Transform> ();
			Engine.objs.Add (this);
		}
		public bool activeInHierarchy { get { return activeSelf && (!transform.p || transform.p.gameObject.activeInHierarchy); } }
		public void SetActive (bool a) { activeSelf = a; }
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { go = this };
			comps.Add (c);
			return c;
		}
		public T GetComponent<T> () { return comps.OfType<T> ().FirstOrDefault (); }
		public T GetComponentInChildren<T> () {
			var c = GetComponent<T> ();
			foreach (var k in transform.kids) if (c == null) c = k.gameObject.GetComponentInChildren<T> ();
			return c;
		}
		public static GameObject Find (string n) { return Engine.objs.FirstOrDefault (o => o.name == n && o.activeInHierarchy); }
		public static GameObject FindWithTag (string t) { return Engine.objs.FirstOrDefault (o => o.tag == t && o.activeInHierarchy); }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
	}

	public class Transform : Component {
		internal List<Transform> kids = new List<Transform> ();
		internal Transform p;
		internal float la;
		public Vector3 localPosition;
		public Transform parent {
			get { return p; }
			set {
				Vector3 w = position;
				Quaternion r = rotation;
				p?.kids.Remove (this);
				p = value;
				p?.kids.Add (this);
				position = w;
				rotation = r;
			}
		}
		public Vector3 position {
			get { return p ? p.position + Rot (p.rotation.a, localPosition) : localPosition; }
			set { localPosition = p ? p.InverseTransformPoint (value) : value; }
		}
		public Quaternion rotation {
			get { return Quaternion.Euler (new Vector3 (0, 0, (p ? p.rotation.a : 0) + la)); }
			set { la = value.a - (p ? p.rotation.a : 0); }
		}
		public Vector3 right { get { return Rot (rotation.a, new Vector3 (1, 0)); } }
		public Transform root { get { return p ? p.root : this; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild (int i) { return kids[i]; }
		public Transform Find (string n) {
			Transform t = this;
			foreach (var s in n.Split ('/')) t = t?.kids.FirstOrDefault (k => k.name == s);
			return t;
		}
		/// <summary>
		/// Only the z angle turns; x and y are ignored, unlike Unity.
		/// </summary>
		public void Rotate (float x, float y, float z) { la += z; }
		public Vector3 InverseTransformPoint (Vector3 w) { return Rot (-rotation.a, w - position); }
		static Vector3 Rot (float d, Vector3 v) {
			double r = d * Math.PI / 180;
			float c = (float)Math.Cos (r), s = (float)Math.Sin (r);
			return new Vector3 (c * v.x - s * v.y, s * v.x + c * v.y, v.z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started, on;
		public void StartCoroutine (IEnumerator e) {
			// Any yield other than WaitForSeconds resumes after zero seconds, which can be the
			// same frame's timer pass rather than the next frame as in Unity.
			if (e.MoveNext ()) Engine.After ((e.Current as WaitForSeconds)?.s ?? 0, this, () => StartCoroutine (e));
		}
		public void Invoke (string m, float t) { Engine.After (t, this, () => Engine.Call (this, m)); }
		public static void print (object o) { Console.Error.WriteLine (o); }
	}

	public class WaitForSeconds {
		internal float s;
		public WaitForSeconds (float t) { s = t; }
	}

	public static class Engine {
		internal static List<GameObject> objs = new List<GameObject> ();
		static List<(float t, MonoBehaviour b, Action a)> timers = new List<(float, MonoBehaviour, Action)> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
		internal static bool load;
		public static Action scene;
		internal static void After (float s, MonoBehaviour b, Action a) { timers.Add ((Time.time + s, b, a)); }
		internal static void Call (Object o, string m, params object[] a) {
			try {
				o.GetType ().GetMethod (m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (o, a);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}
		static List<T> All<T> () { return objs.SelectMany (o => o.comps.OfType<T> ()).ToList (); }
		public static void Load () {
			foreach (var o in objs.ToList ()) Object.Destroy (o);
			timers.Clear ();
			touching.Clear ();
			load = false;
			scene ();
		}
		public static void Frame () {
			Time.deltaTime = Time.step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in All<MonoBehaviour> ()) {
				if (!b || !b.gameObject.activeInHierarchy) {
					b.on = false;
					continue;
				}
				if (!b.on) Call (b, "OnEnable");
				b.on = true;
				if (!b.started) Call (b, "Start");
				b.started = true;
				Call (b, "Update");
			}
			foreach (var x in timers.Where (x => x.t <= Time.time).ToList ()) {
				timers.Remove (x);
				if (x.b is null || x.b && x.b.gameObject.activeInHierarchy) x.a ();
			}
			// Physics here is only gravity and velocity integration; colliders never push bodies
			// apart, unlike Unity.
			foreach (var r in All<Rigidbody2D> ())
				if (r.gameObject.activeInHierarchy && r.constraints != RigidbodyConstraints2D.FreezeAll && r.gameObject.comps.OfType<MonoBehaviour> ().All (b => b.started)) {
					r.velocity += new Vector2 (0, -9.81f * r.gravityScale * Time.deltaTime);
					r.transform.position += (Vector3)(r.velocity * Time.deltaTime);
				}
			var cs = All<Collider2D> ().Where (c => c.gameObject.activeInHierarchy).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			// Only OnTriggerEnter2D is sent, and boxes are tested without rotation; Unity's stay
			// and exit messages never come.
			foreach (var a in cs)
				foreach (var b in cs)
					if (a && b && a != b && (a.isTrigger || b.isTrigger) && a.Hits (b) && now.Add ((a, b)) && !touching.Contains ((a, b)))
						foreach (var m in a.gameObject.comps.OfType<MonoBehaviour> ().ToList ()) Call (m, "OnTriggerEnter2D", b);
			touching = now;
			if (load) {
				Load ();
				Frame ();
			}
		}
	}
}
