/*
 * Slides a banner along local y between a hidden height of 22*up and a shown height of 18.5*up,
 * using coroutines that the S and H keys start. The show flag is set as each coroutine starts, so
 * Showfn and Hidefn act as guards, and flipping the flag ends the loop of the opposite coroutine.
 * A click on the banner opens a web page, but only while it is shown.
 */
using UnityEngine;
using System.Collections;

public class MyBannerAd : MonoBehaviour {
	//======
	public int up;
	public GameObject banner;
	float speed = 0.2f;
	bool show = true;
	//======
	Ray r;
	RaycastHit hitinfo;

	// Use this for initialization
	void Start () {
		// Parks the banner at the hidden height at startup.
		banner.transform.localPosition = new Vector3 (banner.transform.localPosition.x, 22 * up, banner.transform.localPosition.z);
		show = false;
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log (show+"");
		if (Input.GetKey (KeyCode.S)) {
			Showfn ();
		} else if (Input.GetKey (KeyCode.H)) {
			Hidefn ();
		}

		if (show) {
			if(Input.GetMouseButtonUp (0)){
				r = camera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(r, out hitinfo)){
					if(hitinfo.collider.gameObject == banner){
						Application.OpenURL ("http://unity3d.com/");
					}
				}
			}
		}




	}

	IEnumerator ShowBanner(){
		show = true;
		while (show) {
			// Moves by speed*up per frame; the 3.5-unit trip at 0.2 takes about 18 frames.
			if(banner.transform.localPosition.y > (18.5f * up)){
				banner.transform.localPosition = new Vector3 (banner.transform.localPosition.x, banner.transform.localPosition.y - speed*up, banner.transform.localPosition.z);
			}else{
				break;
			}
			yield return null;
		}
		// If HideBanner starts mid-slide, the loop above ends and this line snaps the banner to
		// the shown height, so hiding then proceeds from there.
		banner.transform.localPosition = new Vector3 (banner.transform.localPosition.x, 18.5f *up, banner.transform.localPosition.z);
		yield return null;
	}
	
	IEnumerator HideBanner(){
		show = false;
		while (!show) {
			if(banner.transform.localPosition.y < (22f * up)){
				banner.transform.localPosition = new Vector3 (banner.transform.localPosition.x, banner.transform.localPosition.y + speed*up, banner.transform.localPosition.z);
			}
			else{
				break;
			}
			yield return null;
		}

		banner.transform.localPosition = new Vector3 (banner.transform.localPosition.x, 22f * up, banner.transform.localPosition.z);
		yield return null;
	}
	
	/// <summary>
	/// Starts a slide only on a state change, which keeps a held key from stacking coroutines.
	/// </summary>
	void Showfn(){	
		if (!show) {
			StartCoroutine (ShowBanner ());
		}
	}
	void Hidefn(){
		if (show) {
			StartCoroutine (HideBanner ());
		}
	}
}
