// Stand-in for the Unity engine's own part: the scene list, the frame loop, coroutines, messages by
// name and the input and physics events that the player and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// A fixed step: every frame is 1/30 s and the clock advances by it.
		/// </summary>
		public const float step = 1f / 30;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public int frame;
		}

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		internal static bool building;
		internal static string pendingScene;
		internal static KeyCode heldKey;
		static int frame;

		public static bool quit;
		internal static double clock { get { return frame / 30.0; } }

		public static void Register(string name, Action build) { scenes[name] = build; }

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes and
		/// starts its active objects. An unregistered name changes nothing.
		/// </summary>
		public static void LoadScene(string name) {
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Console.WriteLine("error: scene '" + name + "' is not registered");
				return;
			}
			foreach (GameObject go in objects.ToList()) {
				if (!go.transform.root.gameObject.kept) Destroy(go);
			}
			building = true;
			build();
			building = false;
			Application.loadedLevelName = name;
			foreach (GameObject go in objects.ToList()) {
				if (go.activeInHierarchy) Awake(go);
			}
			StartPending();
		}

		/// <summary>
		/// Forgets the running program as a new process would: its objects, coroutines, input,
		/// the cached preferences and the plug-in stand-ins' state.
		/// </summary>
		public static void Restart() {
			foreach (GameObject go in objects.ToList()) Destroy(go);
			routines.Clear();
			pendingScene = null;
			quit = false;
			PlayerPrefs.Forget();
			UnityEngine.Advertisements.Advertisement.initialized = false;
			GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
			SA_Singletons.instances.Clear();
		}

		internal static void Destroy(GameObject go) {
			foreach (Transform child in go.transform) Destroy(child.gameObject);
			go.transform.parent = null;
			objects.Remove(go);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		/// <summary>
		/// Calls Awake once on each behaviour of this active object and of its active children.
		/// </summary>
		internal static void Awake(GameObject go) {
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
				if (!b.awoken && !b.destroyed) {
					b.awoken = true;
					Send(b, "Awake", null);
				}
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeInHierarchy) Awake(child.gameObject);
			}
		}

		static List<MonoBehaviour> Behaviours() {
			return Object.FindObjectsOfType<MonoBehaviour>().ToList();
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

		static void StartPending() {
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => b.awoken && !b.started).ToList()).Count > 0) {
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					if (Live(b)) Send(b, "Start", null);
				}
			}
		}

		/// <summary>
		/// One frame: Start where due, then on the advanced clock Update, the coroutines whose wait is over, LateUpdate, then a
		/// scene load asked for during the frame.
		/// </summary>
		public static void Frame() {
			StartPending();
			frame++;
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && Live(b)) Send(b, "Update", null);
			}
			foreach (Routine r in routines.ToList()) {
				if (r.owner.destroyed) {
					routines.Remove(r);
				} else if (Live(r.owner) && frame > r.frame && clock >= r.wake - 1e-4) {
					Advance(r);
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && Live(b)) Send(b, "LateUpdate", null);
			}
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		/// <summary>
		/// Runs the game for a number of seconds; paced, each frame waits for its 1/30 s of real time.
		/// </summary>
		public static void Run(float seconds, bool paced) {
			Stopwatch watch = Stopwatch.StartNew();
			int frames = (int)Math.Round(seconds * 30);
			for (int i = 1; i <= frames && !quit; i++) {
				Frame();
				if (paced) {
					int ahead = (int)(i * 1000 / 30 - watch.ElapsedMilliseconds);
					if (ahead > 0) Thread.Sleep(ahead);
				}
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			Advance(r);
		}

		static void Advance(Routine r) {
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = clock + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			if (!routines.Contains(r)) routines.Add(r);
		}

		/// <summary>
		/// Calls a method by name at any access level; one that returns IEnumerator starts as a
		/// coroutine.
		/// </summary>
		internal static void Send(MonoBehaviour target, string methodName, object value) {
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			object result;
			try {
				result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine(target, routine);
		}

		/// <summary>
		/// A tap on an active object with an enabled Collider: OnMouseDown, then OnMouseUp.
		/// </summary>
		public static bool Tap(string name) {
			GameObject go = GameObject.Find(name);
			Collider collider = go == null ? null : go.GetComponent<Collider>();
			if (collider == null || !collider.enabled) {
				Console.WriteLine("tap " + name + ": " + (go == null ? "no active object of that name" : "its collider is off"));
				return false;
			}
			go.SendMessage("OnMouseDown", null);
			go.SendMessage("OnMouseUp", null);
			return true;
		}

		/// <summary>
		/// Holds a key for one frame.
		/// </summary>
		public static void Key(KeyCode key) {
			heldKey = key;
			Frame();
			heldKey = KeyCode.None;
		}

		/// <summary>
		/// Sends a physics message to an object, as the physics would: OnTrigger messages carry the
		/// other object's Collider, OnCollision messages a Collision with it.
		/// </summary>
		public static void Contact(string message, string name, string otherName) {
			GameObject go = GameObject.Find(name);
			GameObject other = GameObject.Find(otherName);
			Collision collision = new Collision();
			collision.gameObject = other;
			go.SendMessage(message, message.StartsWith("OnCollision") ? (object)collision : other.GetComponent<Collider>());
		}
	}
}
