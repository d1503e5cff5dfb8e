/*
 * Turns clicks on HUD objects into train-cab actions: releasing the left mouse button casts a ray
 * from the HUD camera, and the hit object decides whether to cycle the view camera, brake, sound
 * the horn or go back to scene 0. A brake click sets the static isBraking flag. The bottom of
 * Update then pulls the shared SplineWalkerDistance.Speed toward zero on every frame until it
 * reaches zero.
 */
using UnityEngine;

public class CameraChange : MonoBehaviour {
	//===========================
	public GameObject[] cameras;//SET IN INSPECTOR
	//===========================

	GameObject cam;
	int camera_current;
	int camera_total;

	Camera hudcam;
	Ray r;
	RaycastHit hitinfo;

	/// <summary>
	/// Set by a brake click and cleared only once the speed reaches exactly zero.
	/// </summary>
	public static bool isBraking = false;

	TextMesh camera_text;

	// Use this for initialization
	void Start () {
		camera_current = 1;
		// Swaps the first and third inspector cameras so the third one becomes view 1, which means
		// the array needs at least three entries.
		GameObject temp = cameras [0];
		cameras [0] = cameras [2];
		cameras [2] = temp;
		cameras [0].SetActive (true);
		cameras [2].SetActive (false);

		camera_total = cameras.Length;
		hudcam = GameObject.Find ("Camera_HUD").camera;
		cam = GameObject.Find ("CameraAngle");

		camera_text = GameObject.Find ("camera_text").GetComponent<TextMesh> ();
		camera_text.text = "cam " + camera_current;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp (0)) {
			r = hudcam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(r, out hitinfo)){
				if(hitinfo.collider.gameObject == cam){
					// The view number is 1-based; with three cameras it runs 1, 2, 3, 1.
					camera_current++;
					if(camera_current > camera_total){
						camera_current = 1;
					}
					// Counting i from 1 to camera_total maps the 1-based view number to
					// cameras[i-1], leaving exactly one camera active.
					for(int i = 1; i<(camera_total+1); i++){
						if(i != camera_current){
							cameras[i-1].SetActive(false);
						}else{
							cameras[i-1].SetActive(true);
						}
					}
					camera_text.text = "cam " + camera_current;				}
				else if(hitinfo.collider.gameObject.name == "brake"){
					isBraking = true;
					// The brake sound plays, and the speed sounds stop, only above speed 10.
					if(SplineWalkerDistance.Speed > 10){
						soundscript2.too_slow_s.Stop();
						soundscript2.slow_s.Stop();
						soundscript2.medium_s.Stop();
						soundscript2.fast_s.Stop();
						soundscript2.brake_s.Play();
					}
				}
				else if(hitinfo.collider.gameObject.name == "horn"){
					soundscript2.horn_s[MyInputController.train_index].Play();
				}
				else if(hitinfo.collider.gameObject.name == "back"){
					MyInputController.loadingcam.transform.localScale = new Vector3(1, 1, 1);
					Application.LoadLevel(0);
				}
				else if(hitinfo.collider.gameObject.name == "light"){
					
				}
			}
		}
		if (isBraking) {
			// Speeds within 0.5 of zero snap to zero so the fixed steps below cannot overshoot; on
			// the next frame the final branch clears isBraking.
			if(Mathf.Abs(SplineWalkerDistance.Speed) > 0 && Mathf.Abs(SplineWalkerDistance.Speed) < 0.5f){
				SplineWalkerDistance.Speed = 0;
			}
			if(SplineWalkerDistance.Speed > 0){
				// The step is 0.06 per frame, not scaled by time, so braking from 10 takes about
				// 160 frames.
				SplineWalkerDistance.Speed -= 0.06f;
			}else if(SplineWalkerDistance.Speed < 0){
				SplineWalkerDistance.Speed += 0.06f;
			}else{
				isBraking = false;
			}
		}
	}
}
