// The host's part, as the engine's player would do it: loads level 0, feeds typed input to
// frames of 1/30 s, and prints what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host {
	/// <summary>
	/// The names pair by position with an object's AudioSource components in the order they were
	/// added: Show calls the i-th playing source sounds[i], so this list and the sources built in
	/// Levels must keep the same order.
	/// </summary>
	static readonly string[] sounds = { "engine1", "engine2", "engine3", "engine4", "too_slow", "slow", "medium", "fast", "brake", "horn1", "horn2", "horn3", "horn4" };

	public static void Start () {
		// With the invariant culture, float.Parse and the formatted screen both use a dot for
		// decimals on any machine.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		PlayerLoop.levels = Levels.names;
		PlayerLoop.build = Levels.Build;
		// Load calls build(levels[level]), so both must be set first.
		PlayerLoop.Load (0);
		// This one frame runs the level's Awake and Start before the first Show.
		Frames (1);
	}

	static void Frames (int count) {
		// Stops as soon as the game quits, so a long wait ends there.
		for (int i = 0; i < count && !Application.quit; i++) PlayerLoop.Frame ();
	}

	// Runs one typed command, and returns the screen after it.
	public static string Do (string line) {
		// An empty line leaves w empty, and w[0] then throws IndexOutOfRangeException, which the
		// catch below reports as unreadable.
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string error = null;
		try {
			switch (w [0]) {
			case "click":
				Click (float.Parse (w [1]), float.Parse (w [2]));
				break;
			case "tap":
				// Names may contain spaces, so the rest of the line is joined back; "tap Main
				// Camera" looks up "Main Camera".
				string name = string.Join (" ", w.Skip (1));
				GameObject g = GameObject.Find (name);
				Camera cam = g == null ? null : Showing (g, Cameras ());
				if (cam == null) {
					error = "no " + name + " on the screen";
				} else {
					// The object's centre in pixels. For example, the main menu camera at (0, 0)
					// with size 10 gives 40 pixels a unit, so Location1 at (-8, 3) is clicked at
					// (280, 520).
					Vector3 p = cam.WorldToScreenPoint (g.transform.position);
					Click (p.x, p.y);
				}
				break;
			case "key":
				// Enum.Parse throws ArgumentException on an unknown key name, which the catch
				// turns into "can't read". The key counts as pressed for exactly one frame.
				Input.key = (KeyCode)Enum.Parse (typeof (KeyCode), w [1]);
				Frames (1);
				Input.key = KeyCode.None;
				Frames (1);
				break;
			case "drag":
				Input.mousePosition = new Vector3 (float.Parse (w [1]), float.Parse (w [2]), 0);
				Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2 (float.Parse (w [3]), float.Parse (w [4])) } };
				Frames (1);
				Input.touches = new Touch[0];
				Frames (1);
				break;
			case "wait":
				// Seconds become frames at 30 a second: "wait 2.5" runs 75 frames, and "wait 0.01"
				// rounds to none.
				Frames ((int)Math.Round (float.Parse (w [1]) * 30));
				break;
			default:
				error = "unknown command: " + line;
				break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			error = "can't read: " + line;
		}
		return (error == null ? "" : error + "\n") + Show ();
	}

	// Pressed for a frame, released on the next; one more frame shows what it did.
	static void Click (float x, float y) {
		Input.mousePosition = new Vector3 (x, y, 0);
		// Held is set together with down, so GUI.VerticalSlider already follows the pointer in the
		// press frame.
		Input.mouseDown = Input.mouseHeld = true;
		Frames (1);
		Input.mouseDown = Input.mouseHeld = false;
		Input.mouseUp = true;
		Frames (1);
		Input.mouseUp = false;
		Frames (1);
	}

	static bool Shown (GameObject g) {
		// A zero x scale counts as hidden, which is how Levels hides its loading and report
		// cameras.
		return g.activeInHierarchy && g.transform.localScale.x != 0;
	}

	// The active orthographic camera in whose view the object stands.
	static Camera Showing (GameObject g, Camera[] cameras) {
		foreach (Camera c in cameras) {
			Vector3 p = c.WorldToScreenPoint (g.transform.position);
			// Perspective cameras never match, so objects are only ever listed under orthographic
			// ones; p.z > 0 keeps those in front of the camera.
			if (c.orthographic && p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return c;
		}
		return null;
	}

	static Camera[] Cameras () {
		return UnityEngine.Object.FindObjectsOfType<Camera> ().Where (c => Shown (c.gameObject)).ToArray ();
	}

	static string At (Vector3 p) {
		return string.Format ("({0:0.#}, {1:0.#}, {2:0.#})", p.x, p.y, p.z);
	}

	// Each camera and what it shows: the blank objects, buttons and texts in its view.
	public static string Show () {
		StringBuilder s = new StringBuilder ("level " + PlayerLoop.levels [Application.loadedLevel] + string.Format (", {0:0.0} s\n", Time.time));
		Camera[] cameras = Cameras ();
		GameObject[] objects = UnityEngine.Object.FindObjectsOfType<GameObject> ();
		foreach (Camera c in cameras) {
			s.Append ("camera " + c.name + (c.orthographic ? "" : " at " + At (c.transform.position)) + "\n");
			foreach (GameObject g in objects) {
				// Only leaf objects with no script and no camera are listed, that is, the blank
				// placeholders, buttons and texts. Each is listed under the first camera whose
				// view holds it, so it appears once.
				if (!Shown (g) || g.transform.childCount > 0 || g.GetComponent<MonoBehaviour> () || g.camera || Showing (g, cameras) != c) continue;
				Vector3 p = c.WorldToScreenPoint (g.transform.position);
				s.AppendFormat ("  {0} at ({1:0}, {2:0})", g.name, p.x, p.y);
				TextMesh text = g.GetComponent<TextMesh> ();
				if (text && text.text != "") s.Append (" \"" + text.text + "\"");
				if (text && text.color.a < 1) s.AppendFormat (" alpha {0:0.00}", text.color.a);
				if (g.transform.localEulerAngles.x != 0) s.AppendFormat (" angle {0:0.#}", g.transform.localEulerAngles.x);
				if (g.transform.localScale.y != 1) s.AppendFormat (" height {0:0.##}", g.transform.localScale.y);
				s.Append ("\n");
			}
		}
		foreach (GameObject g in objects) {
			AudioSource[] a = g.GetComponents<AudioSource> ();
			for (int i = 0; i < a.Length; i++)
				if (a [i].isPlaying) s.AppendFormat ("sound {0} pitch {1:0.00} volume {2:0.00}\n", sounds [i], a [i].pitch, a [i].volume);
			SplineWalkerDistance w = g.GetComponent<SplineWalkerDistance> ();
			// The parent's name is the train's, giving lines such as "Train1 Engine at ...".
			if (g.name == "Engine" && w) s.AppendFormat ("{3} Engine at {0}, mDistance {1:0.#}, speed {2:0.##}\n", At (g.transform.position), w.mDistance, SplineWalkerDistance.Speed, g.transform.parent.name);
			if (g.rigidbody) s.AppendFormat ("{0} derailed at {1}: velocity {2}, spin {3}\n", g.name, At (g.transform.position), At (g.rigidbody.velocity), At (g.rigidbody.angularVelocity));
		}
		// These are the labels of the last OnGUI pass of the last frame.
		foreach (string label in GUI.labels) s.Append ("label \"" + label + "\"\n");
		foreach (string url in Application.opened) s.Append ("opened " + url + "\n");
		// Cleared so that each opened URL is shown once.
		Application.opened.Clear ();
		if (Application.quit) s.Append ("quit\n");
		return s.ToString ();
	}
}
