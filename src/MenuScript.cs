/*
 * Drives a click-driven main menu. Each frame it casts a ray from the mouse and, on left-button
 * release, acts on the name of the collider it hits. A state number picks which buttons respond.
 * State 1 stores a location and slides the menu container with the MoveMenu coroutine. State 2
 * stores a train in the static train_name and loads the scene named after the stored location.
 * Escape quits at any time.
 */
using UnityEngine;
using System.Collections;

public class MenuScript : MonoBehaviour {


    /// <summary>
    /// Static, so the chosen train stays readable after the scene loads; it holds Train1 if no
    /// train is clicked.
    /// </summary>
    public static string train_name = "Train1";
	/// <summary>
	/// True while MoveMenu is sliding the container; Update ignores all clicks then, so two slides
	/// cannot overlap.
	/// </summary>
	private bool is_menu_moving;
	private GameObject container;
	private GameObject loadingcam;
	private GameObject InitObj;
	private string location_name;
	private string weather_name;
	private Ray r;
	private RaycastHit hitinfo;
	/// <summary>
	/// Current menu page: 1 is locations, 2 is trains and 3 is weather.
	/// </summary>
	private int state = 1;
	// Use this for initialization
	void Start () {
		state=1;
		is_menu_moving = false;
		container = GameObject.Find("container");
		container.transform.position = Vector3.zero;
		loadingcam = GameObject.Find("loadingcam");
	    InitObj = GameObject.Find("InitObj");
		// Zero scale hides InitObj until delay restores it three seconds later.
		InitObj.transform.localScale = Vector3.zero;

		StartCoroutine(delay());
	}

	IEnumerator delay(){    
		yield return new WaitForSeconds(3);
	    InitObj.transform.localScale = new Vector3(1,1,1);
	}
	
	// Update is called once per frame
	void Update () {
	    
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit(); 
		}
		
		if(!is_menu_moving){
			r  = Camera.main.ScreenPointToRay(Input.mousePosition);
			// These buttons work on every page, before the page-specific checks.
			if(Input.GetMouseButtonUp(0) && Physics.Raycast (r, out hitinfo)){
				if (hitinfo.collider.name == "rateit") {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.trainsim");
				}else if (hitinfo.collider.name == "moregames") {
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame");
				}else if (hitinfo.collider.name == "exit") {
					Application.Quit (); 
				}else if (hitinfo.collider.name == "like") {
					Application.OpenURL("https://www.facebook.com/examplepage");
				}
			}
			if(state == 1){//////////////////locations
				if(
					Input.GetMouseButtonUp(0) && Physics.Raycast (r, out hitinfo) 
					&& (hitinfo.collider.name == "Location1"
					 || hitinfo.collider.name == "Location2" 
					 || hitinfo.collider.name == "Location3")
					)
				{
					// Kept because the chosen location name doubles as the scene name loaded in
					// state 2.
					location_name = hitinfo.collider.name;
					state = 2;
					StartCoroutine(MoveMenu(1, 2));
				}
			}else if(state == 2)
			{
				if(
					Input.GetMouseButtonUp(0) && Physics.Raycast (r, out hitinfo) 
					&& (hitinfo.collider.name == "Train1"
					    || hitinfo.collider.name == "Train2" 
					    || hitinfo.collider.name == "Train3"
						|| hitinfo.collider.name == "Train4" 
						|| hitinfo.collider.name == "Train5")
					)
				{
					train_name = hitinfo.collider.name;
					// Restoring the loading camera's scale shows it before the level load starts.
					loadingcam.transform.localScale = new Vector3(1,1,1);
					Application.LoadLevel(location_name);
				}
				else if(
					Input.GetMouseButtonUp(0) && Physics.Raycast (r, out hitinfo) 
					&& (hitinfo.collider.name == "back")
					)
				{
					state = 1;
					StartCoroutine(MoveMenu(2, 1));
				}
			}else if(state == 3)
			{
				if(
					Input.GetMouseButtonUp(0) && Physics.Raycast (r, out hitinfo) 
					&& (hitinfo.collider.name == "Weather1"
					 || hitinfo.collider.name == "Weather2" )
					)
				{
					weather_name = hitinfo.collider.name;
					loadingcam.transform.localScale = new Vector3(1,1,1);
					Application.LoadLevel(location_name);
				}else if(
					Input.GetMouseButtonUp(0) && Physics.Raycast (r, out hitinfo) 
					&& (hitinfo.collider.name == "back")
					)
				{
					state = 2;
					StartCoroutine(MoveMenu(3, 2));
				}
			}
		}
	}
	IEnumerator MoveMenu(int _from, int _to){
		Vector3 init_container_pos = container.transform.position;
		int factor  = 5;
		// For a move from page 1 to 2, finalx is -50, the loop runs 10 frames at 5 units each, and
		// value -1 moves the container left.
		int finalx = Mathf.Abs(_from - _to) * -50;
		int temp_finalx = Mathf.Abs(finalx);
		int value = _from - _to;

		is_menu_moving = true;
		while(temp_finalx > 0){
			temp_finalx-=factor;
			container.transform.position = new Vector3(container.transform.position.x + value*factor, container.transform.position.y, container.transform.position.z);	
			yield return null;
		}
		// Snaps to the exact target, init x minus value times finalx, so stepping leaves no drift;
		// from 1 to 2 that is init x minus 50.
		container.transform.position = new Vector3(init_container_pos.x - value*finalx, container.transform.position.y, container.transform.position.z);
		is_menu_moving = false;
	}
}
