using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 40.0f;
	public float height = 15.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	private float wantedRotationAngle;
	private float wantedHeight;
	private float currentRotationAngle;
	private float currentHeight;
	private Quaternion currentRotation;
	private float cam = 0f;
	float camheighting = 0;
	
	void Start () { 
	}
	
	void LateUpdate ()
	{
		// Tracks yaw only. cam and camheighting stay 0, so the camera sits straight behind the
		// target at height above it.
		if (!target)
			return;
		
		// Calculate the current rotation angles
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		
		currentRotationAngle = transform.eulerAngles.y;
		currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle + cam, rotationDamping * Time.deltaTime);
		
		// Damp the height
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight  + camheighting, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		
		currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		
		transform.position = target.position;
		
		// The offset uses only the damped yaw, so the target's pitch and roll never tilt the
		// camera.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target	
		
		transform.LookAt (target);
	}
}
