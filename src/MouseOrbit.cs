/*
 * Orbits this object around its parent by one-finger drags, keeping yaw in x and pitch in y and
 * rebuilding rotation and position from them in every LateUpdate.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour {

	public Transform Target;
	public float Distance = 10.0f;
	public float xSpeed = 80.0f;
	public float ySpeed = 40.0f;
	public float yMinLimit;
	public float yMaxLimit = 80f;
	
	Touch touch;
	float x;
	float y;
	
	void Awake(){
		Target = this.transform.parent;
		Vector3 angles = transform.eulerAngles;
		// x is used as yaw and y as pitch in Quaternion.Euler(y, x, 0) below.
		x = angles.x + 45;
		y = angles.y + 30;
		
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>()){
			rigidbody.freezeRotation = true;
		}
	}
	
	void LateUpdate () {
		if (Target != null){
			if( Input.touchCount == 1  )
			{
				if(Input.GetTouch(0).phase == TouchPhase.Moved){
					// Drags in the rightmost sixth of the screen are ignored.
					if(Input.mousePosition.x < (Screen.width/1.2f)){
						touch = Input.GetTouch (0);
						x = x + touch.deltaPosition.x * xSpeed * 0.02f;
						y = y - touch.deltaPosition.y * ySpeed * 0.02f;
					}
				}
			}
			
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			// Places the object Distance units behind the target along the view direction; with no
			// rotation and Distance 10 it sits 10 units toward -z.
			Vector3 position = rotation * new Vector3(0.0f,0.0f,-Distance) + Target.position;
			
			transform.rotation = rotation;
			transform.position = position;
		}
	}
	
	/// <summary>
	/// Wraps the angle by at most one turn and then clamps it; with the defaults, pitch stays
	/// between 0 and 80.
	/// </summary>
	static float ClampAngle(float angle, float min, float max) {
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp (angle, min, max);
	}
}
