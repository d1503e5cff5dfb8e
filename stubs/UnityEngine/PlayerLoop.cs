// A plain stand-in for the Unity engine (not rebuilt): the player loop, time, input and the
// application. PlayerLoop is the stand-in's own: the host registers its levels and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int resumeFrame; }

		// The levels in build order, and the host's builder of a level's objects by name.
		public static string[] levels;
		public static Action<string> build;
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Object> destroys = new List<Object> ();
		internal static int frame, pendingLevel = -1;

		// Every object goes, the new level is built; statics stay.
		public static void Load (int level) {
			foreach (GameObject g in GameObject.all.ToArray ()) Kill (g);
			destroys.Clear ();
			pendingLevel = -1;
			Application.loadedLevel = level;
			build (levels[level]);
		}

		public static void Frame () {
			frame++;
			List<MonoBehaviour> live = behaviours.FindAll (b => b.gameObject.activeInHierarchy);
			foreach (MonoBehaviour b in live) if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
			foreach (MonoBehaviour b in live) if (!b.started) { b.started = true; Call (b, "Start"); }
			Each ("Update");
			foreach (Routine r in routines.ToArray ())
				if (frame >= r.resumeFrame && routines.Remove (r)) Resume (r);
			Each ("LateUpdate");
			// Twice, for the layout and the repaint events, as in Unity.
			for (int pass = 0; pass < 2; pass++) {
				GUI.labels.Clear ();
				Each ("OnGUI");
			}
			foreach (Object o in destroys.ToArray ()) Kill (o);
			destroys.Clear ();
			if (pendingLevel >= 0) Load (pendingLevel);
		}

		// Runs a coroutine to its next yield; null waits a frame, WaitForSeconds its time.
		internal static void Resume (Routine r) {
			if (r.owner.destroyed || !r.body.MoveNext ()) return;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.resumeFrame = frame + (w == null ? 1 : Math.Max (1, (int)Math.Ceiling (w.seconds / Time.deltaTime - 0.001)));
			routines.Add (r);
		}

		static void Each (string method) {
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call (b, method);
		}

		static void Call (MonoBehaviour b, string method) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke (b, null);
			} catch (TargetInvocationException e) {
				// As Unity does, the error is logged and the frame goes on.
				Debug.Log (e.InnerException);
			}
		}

		static void Kill (Object o) {
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = (Component)o;
				c.gameObject.components.Remove (c);
				behaviours.Remove (c as MonoBehaviour);
				routines.RemoveAll (r => r.owner == c);
				return;
			}
			foreach (Transform t in g.transform.children.ToArray ()) Kill (t.gameObject);
			foreach (Component c in g.components.ToArray ()) Kill (c);
			g.transform.parent = null;
			GameObject.all.Remove (g);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public const float deltaTime = 1f / 30;
		public const float fixedDeltaTime = 0.02f;
		public static float time { get { return PlayerLoop.frame * deltaTime; } }
	}

	public static class Screen {
		public const int width = 1200;
		public const int height = 800;
	}

	public enum KeyCode { None, Escape, S, H }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// The host sets these before a frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static KeyCode key;
		public static Touch[] touches = new Touch[0];

		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown (KeyCode k) { return k == key; }
		public static bool GetKey (KeyCode k) { return k == key; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}

	public static class Application {
		public static int loadedLevel;
		public static int targetFrameRate;
		// Kept for the host to show.
		public static bool quit;
		public static List<string> opened = new List<string> ();

		public static void LoadLevel (int index) { PlayerLoop.pendingLevel = index; }
		public static void LoadLevel (string name) { LoadLevel (Array.IndexOf (PlayerLoop.levels, name)); }
		public static void Quit () { quit = true; }
		public static void OpenURL (string url) { opened.Add (url); }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}
}
