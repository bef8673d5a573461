// Stand-in for Unity's value types, settings, devices and 2D physics parts (UnityEngine, UnityEngine.Events, UnityEngine.UI).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (); } }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float f) { return new Vector2 (a.x * f, a.y * f); }
		public static Vector2 operator * (float f, Vector2 a) { return a * f; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 up { get { return new Vector3 (0, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator - (Vector3 a) { return a * -1; }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	/// <summary>
	/// Unlike Unity's four-component quaternion, this stub keeps only a z angle in degrees, which
	/// Euler normalises into [0, 360), so eulerAngles always has x and y of zero.
	/// </summary>
	public struct Quaternion {
		internal float a;
		public static Quaternion identity { get { return new Quaternion (); } }
		public Vector3 eulerAngles { get { return new Vector3 (0, 0, a); } }
		public static Quaternion Euler (Vector3 e) { return new Quaternion { a = (e.z % 360 + 360) % 360 }; }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
	}

	public static class Random {
		static System.Random r = new System.Random ();
		public static int Range (int a, int b) { return r.Next (a, b); }
		public static void InitState (int s) { r = new System.Random (s); }
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
		internal const float step = 1 / 60f;
	}

	public static class Input {
		public static bool anyKey, anyKeyDown;
	}

	public static class Screen {
		public static int width = 720, height = 1280;
	}

	public static class Application {
		public static int loadedLevel;
		public static string identifier = "com.Company.ProductName", companyName = "DefaultCompany";
		/// <summary>
		/// Unlike Unity, this ignores the level number: it only sets a flag that makes Engine.Frame
		/// reload the scene at the end of the frame.
		/// </summary>
		public static void LoadLevel (int n) { Engine.load = true; }
		/// <summary>
		/// OpenURL and CaptureScreenshot only print a line here, where Unity opens the address or
		/// writes an image file.
		/// </summary>
		public static void OpenURL (string u) { Console.WriteLine ("OpenURL " + u); }
		public static void CaptureScreenshot (string f) { Console.WriteLine ("CaptureScreenshot " + f); }
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> d = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
		public static int GetInt (string k, int v = 0) { return d.TryGetValue (k, out int x) ? x : v; }
		/// <summary>
		/// Unlike Unity, which writes to disk on Save or on quit, every SetInt and DeleteAll
		/// rewrites PlayerPrefs.txt; only int values are kept.
		/// </summary>
		public static void SetInt (string k, int v) { d[k] = v; Save (); }
		public static void DeleteAll () { d.Clear (); Save (); }
		static void Save () { File.WriteAllLines (file, d.Select (p => p.Key + "=" + p.Value)); }
	}

	public static class Resources {
		public static T Load<T> (string path) where T : Object {
			return Engine.objs.First (o => o.name == "Resources").transform.Find (path)?.gameObject as T;
		}
	}

	public class Camera : Component {
		public float orthographicSize = 5;
		public static Camera main { get { return GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> (); } }
		public Vector3 ScreenToWorldPoint (Vector3 s) {
			float h = orthographicSize;
			return transform.position + new Vector3 ((s.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (s.y / Screen.height * 2 - 1) * h, s.z);
		}
	}

	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyConstraints2D { None, FreezeAll = 7 }

	public class Rigidbody2D : Component {
		public Vector2 velocity, centerOfMass;
		public float angularVelocity, gravityScale = 1, mass = 1;
		public RigidbodyConstraints2D constraints;
		public void AddForce (Vector2 f, ForceMode2D m = ForceMode2D.Force) { velocity += f * ((m == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass); }
		/// <summary>
		/// The position is ignored, so no spin results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition (Vector2 f, Vector2 p, ForceMode2D m = ForceMode2D.Force) { AddForce (f, m); }
	}

	public class Collider2D : Component {
		public bool isTrigger;
		public Vector2 size = new Vector2 (1, 1);
		internal bool Hits (Collider2D o) {
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs (a.x - b.x) * 2 < size.x + o.size.x && Math.Abs (a.y - b.y) * 2 < size.y + o.size.y;
		}
	}

	public struct ContactPoint2D { }

	public class HideInInspector : Attribute { }

	/// <summary>
	/// Trigger and bool calls do nothing here.
	/// </summary>
	public class Animator : Component {
		public void SetTrigger (string n) { }
		public void ResetTrigger (string n) { }
		public void SetBool (string n, bool v) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip c) { Console.WriteLine ("Sound " + c.name); }
	}

	public class ParticleSystem : Component {
		public float duration = 1;
		float begin = -1;
		public bool IsAlive () {
			if (begin < 0) begin = Time.time;
			return Time.time - begin < duration;
		}
	}

	public class AndroidJavaObject {
		string n;
		List<string> calls = new List<string> ();
		public AndroidJavaObject (string name) { n = name; }
		public T Call<T> (string m, params object[] a) {
			Call (m, a);
			return (T)(object)this;
		}
		public void Call (string m, params object[] a) {
			calls.Add (m + "(" + string.Join (", ", a) + ")");
			if (m == "startActivity") Console.WriteLine (n + "." + calls.Last ());
		}
		public T GetStatic<T> (string f) { return typeof (T) == typeof (string) ? (T)(object)f : (T)(object)new AndroidJavaObject (f); }
		public T CallStatic<T> (string m, params object[] a) { return (T)(object)new AndroidJavaObject (m + "(" + string.Join (", ", a) + ")"); }
		public override string ToString () { return n + " " + string.Join (" ", calls); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string name) : base (name) { }
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> l = new List<UnityAction> ();
		public void AddListener (UnityAction a) { l.Add (a); }
		public void RemoveAllListeners () { l.Clear (); }
		public void Invoke () {
			foreach (var a in l.ToList ()) if (!(a.Target is Object o) || o) a ();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
