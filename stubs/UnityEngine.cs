// Stand-in for the Unity engine's scripting API: the members the game's scripts call, kept plain,
// with no rendering, physics or sound. Engine.cs beside it runs scenes, frames and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		static Object Alive(Object o) { return ReferenceEquals(o, null) || o.destroyed ? null : o; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).transform.root.gameObject.kept = true;
		}

		public static void DestroyImmediate(Object target) { Destroy(target); }

		/// <summary>
		/// Destruction happens at once here, both for Destroy and for DestroyImmediate. In Unity,
		/// Destroy waits until after the current frame's updates and only DestroyImmediate acts at
		/// once.
		/// </summary>
		public static void Destroy(Object target) {
			GameObject go = target as GameObject;
			if (go != null) {
				Engine.Destroy(go);
			} else {
				Component c = (Component)target;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static T[] FindObjectsOfType<T>() {
			return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only Awake is sent on activation here. Unity also sends OnEnable, and OnDisable on
		/// deactivation, which this stub never does.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && !Engine.building) {
				Engine.Awake(this);
			}
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && transform != null && activeInHierarchy && !Engine.building) {
				Engine.Awake(this);
			}
			return c;
		}

		/// <summary>
		/// Finds an active object by name, or by a "parent/child" path.
		/// </summary>
		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.objects) {
				Transform t = go.name == path[0] ? go.transform : null;
				for (int i = 1; i < path.Length && t != null; i++) {
					t = t.FindChild(path[i]);
				}
				if (t != null && t.gameObject.activeInHierarchy) {
					return t.gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// A message that no behaviour handles is silently skipped here. Unity's default
		/// SendMessage logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) {
				Engine.Send(b, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }
		public void StartCoroutine(string methodName, object value) { Engine.Send(this, methodName, value); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 s = parent.lossyScale;
					Vector3 v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
					localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
				}
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// A direct child by name, active or not.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class TextMesh : Component { public string text = ""; }
	/// <summary>
	/// The getter returns the assigned Material itself, shared with any other renderer holding it.
	/// Unity's Renderer.material instead gives the renderer its own copy on first access.
	/// </summary>
	public class Renderer : Component { public Material material; }
	public class Collider : Component { public bool enabled = true; }
	public class Rigidbody : Component { public RigidbodyConstraints constraints; }
	public enum RigidbodyConstraints { None, FreezePositionY, FreezeAll }

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener { public static float volume = 1; }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public override string ToString() {
			return "(" + Format(x) + ", " + Format(y) + ", " + Format(z) + ")";
		}

		static string Format(float v) {
			return Math.Round(v, 2) == 0 ? "0" : v.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>
		/// Unity's order: z first, then x, then y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) {
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		static Quaternion Axis(float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public Vector3 eulerAngles {
			get {
				double sx = Math.Max(-1, Math.Min(1, 2 * (w * x - y * z)));
				double ex = Math.Asin(sx);
				double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		static float Degrees(double radians) {
			double d = radians * 180 / Math.PI;
			return (float)(d < 0 ? d + 360 : d);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0, Math.Min(1, t)); }

		public static float LerpAngle(float a, float b, float t) {
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180) delta -= 360;
			return a + delta * Math.Max(0, Math.Min(1, t));
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Always one fixed frame step here, whatever timeScale holds. In Unity, deltaTime is real
		/// frame time scaled by timeScale.
		/// </summary>
		public static float deltaTime { get { return Engine.step; } }
		/// <summary>
		/// Follows the frame count, so it is 1 after 30 frames however fast they ran. In Unity it
		/// is real elapsed time.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Engine.clock; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Kept in memory, read from playerprefs.txt in the working folder at first use and written back
	/// on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							string[] pair = line.Split('\t');
							prefs[pair[0]] = pair[1];
						}
					}
				}
				return prefs;
			}
		}

		internal static void Forget() { prefs = null; }

		static void Save() { File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value)); }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static string GetString(string key) { string value; return Prefs.TryGetValue(key, out value) ? value : ""; }
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static int GetInt(string key) { int value; int.TryParse(GetString(key), out value); return value; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// A settable field that Program overwrites. In Unity, platform is a read-only property
		/// reporting the platform actually running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		/// <summary>
		/// Only sets the flag that stops Engine.Run and Program's read loop. In the Unity editor,
		/// Application.Quit is ignored.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen
	{
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return key == Engine.heldKey; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum TextAnchor { LowerCenter }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Takes effect at the end of the current frame, as in Unity.
		/// </summary>
		public static void LoadScene(string name) { Engine.pendingScene = name; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { }
}
