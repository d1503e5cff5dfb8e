/*
 * Casts left-button presses through the "Report Camera" and reloads the current scene when the
 * Next or Restart button is hit; Home only writes a log line.
 */
using UnityEngine;

public class ReportCamera : MonoBehaviour {

	GameObject HomeButton;
	GameObject NextButton;
	GameObject RestartButton;
	GameObject ReportCam;
	
	Ray r;
	RaycastHit rh;
	// Use this for initialization
	void Start () {
		RestartButton = GameObject.Find ("RestartButton");
		NextButton = GameObject.Find ("NextButton");
		HomeButton = GameObject.Find ("HomeButton");
		ReportCam = GameObject.Find ("Report Camera");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			// The camera component is fetched on every press, so the "Report Camera" object must
			// carry one.
			r = ReportCam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(r, out rh)){
				if(rh.collider.gameObject == HomeButton){
					Debug.Log(" PlayButton");
				}
				// Next and Restart both reload Application.loadedLevel, so they behave the same.
				if(rh.collider.gameObject == NextButton){
					Application.LoadLevel(Application.loadedLevel);
					Debug.Log(" PlayButton");
				}
				if(rh.collider.gameObject == RestartButton){
					Application.LoadLevel(Application.loadedLevel);
					Debug.Log(" PlayButton");
				}
			}
		}
	}
}
