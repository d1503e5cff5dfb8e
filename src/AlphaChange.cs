using UnityEngine;

public class AlphaChange : MonoBehaviour {

	TextMesh text;
	float alpha;

	// Use this for initialization
	void Start () {
		text = GetComponent<TextMesh> ();
		alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Fades from transparent to opaque over a second, then goes, so the next fade starts anew.
		alpha = Mathf.Clamp (alpha + Time.deltaTime, 0, 1);
		text.color = new Color (text.color.r, text.color.g, text.color.b, alpha);
		if (alpha >= 1) {
			Destroy (this);
		}
	}
}
