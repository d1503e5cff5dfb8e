using UnityEngine;

public class SplineWalkerDistance : MonoBehaviour {
	//===========================
	public Vector3[] points;//SET IN INSPECTOR: the track, closed from the last point back to the first
	public float mDistance;//SET IN INSPECTOR: where this car stands along the track
	//===========================

	// Shared by every car of the train.
	public static float Speed;

	// Update is called once per frame
	void Update () {
		float length = 0;
		for (int i = 0; i < points.Length; i++) {
			length += Vector3.Distance (points [i], points [(i + 1) % points.Length]);
		}
		// Wraps around, so the train laps the track.
		mDistance = Mathf.Repeat (mDistance + Speed * Time.deltaTime, length);

		float left = mDistance;
		for (int i = 0; i < points.Length; i++) {
			Vector3 from = points [i];
			Vector3 to = points [(i + 1) % points.Length];
			float segment = Vector3.Distance (from, to);
			if (left <= segment) {
				transform.position = Vector3.MoveTowards (from, to, left);
				transform.rotation = Quaternion.LookRotation (to - from);
				break;
			}
			left -= segment;
		}
	}
}
