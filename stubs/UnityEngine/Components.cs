// A plain stand-in for the Unity engine (not rebuilt): cameras, ray casts, GUI, sound, animation,
// bodies and text, keeping their state, with no rendering, sound device or physics simulation.
using System.Collections.Generic;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public class Collider : Component { }

	// An axis-aligned box, size times localScale, around its object's position.
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public static class Physics {
		// The nearest box of an active object on the ray.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject g in GameObject.all) {
				BoxCollider b = g.GetComponent<BoxCollider> ();
				if (b == null || !g.activeInHierarchy) continue;
				Vector3 c = g.transform.position, s = g.transform.localScale;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { c.x - b.size.x * s.x / 2, c.y - b.size.y * s.y / 2, c.z - b.size.z * s.z / 2 };
				float[] hi = { c.x + b.size.x * s.x / 2, c.y + b.size.y * s.y / 2, c.z + b.size.z * s.z / 2 };
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					if (d[i] == 0) {
						if (o[i] < System.Math.Min (lo[i], hi[i]) || o[i] > System.Math.Max (lo[i], hi[i])) far = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = System.Math.Max (near, System.Math.Min (t1, t2));
					far = System.Math.Min (far, System.Math.Max (t1, t2));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = b, distance = near };
			}
			return hit.collider != null;
		}
	}

	// Projects orthographically: a view orthographicSize high each way from its centre.
	public class Camera : Component {
		public bool orthographic;
		public float orthographicSize = 5;

		// The active camera tagged MainCamera.
		public static Camera main {
			get { GameObject g = GameObject.all.Find (o => o.tag == "MainCamera" && o.activeInHierarchy && o.camera); return g == null ? null : g.camera; }
		}
		public Ray ScreenPointToRay (Vector3 p) {
			float k = orthographicSize / (Screen.height / 2f);
			Vector3 local = new Vector3 ((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, 0);
			return new Ray (transform.position + transform.rotation * local, transform.rotation * Vector3.forward);
		}
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 l = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			float k = (Screen.height / 2f) / orthographicSize;
			return new Vector3 (l.x * k + Screen.width / 2f, l.y * k + Screen.height / 2f, l.z);
		}
	}

	public class GUISkin { }
	public class GUIStyle { }

	public static class GUI {
		public static Color color;
		// What was drawn this frame, for the host to show.
		public static List<string> labels = new List<string> ();

		public static void Label (Rect position, string text, GUIStyle style) { labels.Add (text); }

		// The value given, except while the mouse is held inside the rect, when it follows the
		// pointer from topValue (rect top) to bottomValue (rect bottom).
		public static float VerticalSlider (Rect position, float value, float topValue, float bottomValue) {
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			if (!Input.mouseHeld || x < position.x || x > position.x + position.width || y < position.y || y > position.y + position.height) return value;
			return Mathf.Lerp (topValue, bottomValue, (y - position.y) / position.height);
		}
	}

	public class AudioSource : Component {
		public bool loop;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animation : Component {
		string playing;
		public void Play (string animation) { playing = animation; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	// Forces and torques add to the body's velocity and spin; nothing simulates them.
	public class Rigidbody : Component {
		public bool freezeRotation;
		public Vector3 velocity, angularVelocity;
		public void AddForce (Vector3 force) { velocity = velocity + force; }
		public void AddTorque (Vector3 torque) { angularVelocity = angularVelocity + torque; }
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}
}
