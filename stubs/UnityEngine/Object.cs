// A plain stand-in for the Unity engine (not rebuilt): objects, components and transforms,
// with only the members that the game's scripts, the host (example/) and the tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object tests false, as in Unity.
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		// Destroys at the end of the frame; a GameObject goes with its children.
		public static void Destroy (Object o) { PlayerLoop.destroys.Add (o); }

		// Active objects, and the components of active objects, of that type.
		public static T[] FindObjectsOfType<T> () where T : Object {
			List<T> found = new List<T> ();
			foreach (GameObject g in GameObject.all.FindAll (g => g.activeInHierarchy)) {
				if (g is T) found.Add (g as T);
				found.AddRange (g.GetComponents<Component> ().OfType<T> ());
			}
			return found.ToArray ();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { activeSelf = value; }

		// Active objects only, as in Unity.
		public static GameObject Find (string name) {
			return all.Find (g => g.name == name && g.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour) PlayerLoop.behaviours.Add (c as MonoBehaviour);
			return c;
		}
		public T GetComponent<T> () where T : Component { return components.Find (c => c is T) as T; }
		public T[] GetComponents<T> () where T : Component { return components.FindAll (c => c is T).ConvertAll (c => (T)c).ToArray (); }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () where T : Component { return gameObject.GetComponents<T> (); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		// Runs to the first yield at once; the player loop resumes it.
		public void StartCoroutine (System.Collections.IEnumerator routine) { PlayerLoop.Resume (new PlayerLoop.Routine { owner = this, body = routine }); }
	}

	// World position and rotation compose through the parents' (scale is not composed).
	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		// Kept as set, as Unity keeps its euler hint, so that angles read back as written.
		public Vector3 localEulerAngles;

		public int childCount { get { return children.Count; } }
		public Transform parent {
			get { return parentTransform; }
			set { if (parentTransform != null) parentTransform.children.Remove (this); parentTransform = value; if (parentTransform != null) parentTransform.children.Add (this); }
		}
		public Quaternion localRotation { get { return Quaternion.Euler (localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		// A direct child by name.
		public Transform FindChild (string name) { return children.Find (t => t.name == name); }
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }
	}
}
