/*
 * Drives the train cab's controls and game flow. An invisible on-screen slider sets a target speed
 * that the shared SplineWalkerDistance.Speed eases toward, and a 3D handle and meter mirror that
 * target. A self-restarting RollOver coroutine samples the engine at high speed and either flashes
 * an alert or derails the cars into physics. After a derailment, ReportcamCor shows the report
 * view and sets gamestate to 1 so that Update handles its buttons. Pressing Escape twice within
 * four seconds returns to scene 0.
 */
using UnityEngine;
using System.Collections;

public class MyInputController : MonoBehaviour {

	public GUISkin vertical_scroll_skin;
	public static float speed_slider;
	
	private TextMesh TrainSpeed_Txt;
	public static GameObject station_halt;
	
	public static GameObject arrived_text;
	public static GameObject depart_text;
	
	private GameObject handle;
	private GameObject acceleration_meter;
	
	private GameObject engine;
	public static GameObject[] compartments;
	public float force;
	public float force2;
	public static int train_index;
	
	private float maxspeed=22f;
	private float minspeed=-2f;
	
	/// <summary>
	/// Converts SplineWalkerDistance.Speed to displayed units. RollOver's threshold of 120 is
	/// therefore a raw Speed of 15, and maxspeed 22 displays as 176.
	/// </summary>
	private float speedFactor=8f;
	public GUIStyle backstyle;
	public static int backcount;
	
	public static GameObject sidebar;
	public static int sidebarcount;
	public static bool isSidebarHiding;

	public static bool isStationAheadHiding=true;
	public static GameObject station_ahead;
	public static TextMesh station_ahead_text;
	
	private float handlevalue;
	private float acceleration_meter_value;
	
	
	
	public static GameObject loadingcam;
	public static GameObject reportcam;
	public static GameObject hudcam;
	public static int gamestate;
	private Ray r;
	private RaycastHit hitinfo;
	
	private GameObject derailed;
	private GameObject derailed_text;
	private GameObject derailed_shadow_text;
	private GameObject derailed_hint_text;
	private GameObject derailed_hint_shadow_text;
	
	private GameObject derailment_alert;
	private bool derailment_alert_running=false;
	
		
	/// <summary>
	/// Runs once on derailment. It hides the HUD at once, then after two seconds shows the report
	/// view by restoring its scale and fades in the four derail texts.
	/// </summary>
	System.Collections.IEnumerator ReportcamCor(){
		hudcam.SetActive(false);
		
		
		yield return new WaitForSeconds(2f);
		// Update reacts to clicks on the report's home and restart colliders only from here on.
		gamestate=1;
		reportcam.transform.localScale=new Vector3(1f,1f,1f);
		
		derailed_text.AddComponent<AlphaChange>();
		derailed_shadow_text.AddComponent<AlphaChange>();
		derailed_hint_text.AddComponent<AlphaChange>();
		derailed_hint_shadow_text.AddComponent<AlphaChange>();
		
	}
	
	System.Collections.IEnumerator RollOver (){
		// Below the threshold this only waits 0.2 seconds and restarts. Above it, the engine
		// position is sampled 3.5 seconds apart, and the angle between the two position vectors,
		// measured from the world origin, chooses a derailment above 60 degrees, an alert above
		// 40, or another poll.
		if(SplineWalkerDistance.Speed*speedFactor>120f){
			
			Vector3 pos1=engine.transform.position;
			yield return new WaitForSeconds(3.5f);
			Vector3 pos2=engine.transform.position;
			// Speed is checked again because it may have dropped during the wait.
			if(Vector3.Angle(pos1,pos2)>60f && SplineWalkerDistance.Speed*speedFactor>120f){
			
			
					// These cars are looked up by fixed name, not under the selected train as in
					// Start. Any entry that is not found stays null and is skipped by the check
					// below.
					compartments=new GameObject[4];
					compartments[0]=GameObject.Find("Engine");
					compartments[1]=GameObject.Find("Compartment1");
					compartments[2]=GameObject.Find("Compartment2");
					compartments[3]=GameObject.Find("Compartment3");
			
				
					Debug.Log ("derail");
				
					StartCoroutine(ReportcamCor());
				
				
				
			
				
					for(int i=0;i<compartments.Length; i++){
						if(compartments[i]){
							compartments[i].AddComponent<Rigidbody>();
							Destroy(compartments[i].GetComponent<SplineWalkerDistance>());
							// Integer Random.Range excludes its upper bound, so this yields 1 or 2
							// and tips each car right or left with equal odds.
							if(Random.Range(1,3)==1){
								compartments[i].rigidbody.AddTorque(Vector3.right*force);
								compartments[i].rigidbody.AddForce(Vector3.forward*force2);
								
							}
							else{
								compartments[i].rigidbody.AddTorque(Vector3.left*force);
								compartments[i].rigidbody.AddForce(Vector3.forward*force2);
							}
							
						}
					}
				
			}
			else if(Vector3.Angle(pos1,pos2)>40f && SplineWalkerDistance.Speed*speedFactor>120f){
					Debug.Log("1");
				// The flag stops repeated polls from stacking blink sequences while one is already
				// running.
				if(derailment_alert_running==false){
					Debug.Log("2");
					derailment_alert_running=true;
					StartCoroutine(DerailmentAlertCor());
					}
				StartCoroutine(RollOver());
			}
			else {
				// Polling continues only through these self-restarts; the derail branch does not
				// restart it.
				StartCoroutine(RollOver());
			}
		}
		else{
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(RollOver());
		
		}
		yield return null;
	}
	
	/// <summary>
	/// Closes the double-press window: if no second Escape arrives within four seconds, the exit
	/// prompt drawn in OnGUI disappears.
	/// </summary>
	System.Collections.IEnumerator BackCoroutine(){
		
		yield return new WaitForSeconds(4f);
		if(backcount==1){
			backcount=0;
		}
	}
	
	System.Collections.IEnumerator DerailmentAlertCor(){
		// Runs three cycles of half a second hidden and half a second shown, about three seconds
		// in all, before clearing the flag so a new alert can start.
		for(int i=0;i<3;i++){
			yield return new WaitForSeconds(0.5f);
			derailment_alert.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			derailment_alert.SetActive(false);
			yield return null;
		}
		derailment_alert_running=false;
		
	}
	
	// Use this for initialization
	void Start () {
		gamestate=0;
		derailed=GameObject.Find("derailed");
		derailed_text=GameObject.Find("derailed_text");
		derailed_shadow_text=GameObject.Find("derailed_shadow_text");
		derailed_hint_text=GameObject.Find("derailed_hint_text");
		derailed_hint_shadow_text=GameObject.Find("derailed_hint_shadow_text");
		
		derailment_alert=GameObject.Find("derailment_alert");
		// The object is deactivated only after the lookup because GameObject.Find does not return
		// inactive objects. The same holds for station_halt below, so both must start active in
		// the scene.
		derailment_alert.SetActive(false);
		
		engine=GameObject.Find(MenuScript.train_name).transform.FindChild("Engine").gameObject;
		
		loadingcam=GameObject.Find("loadingcam");
		
		reportcam=GameObject.Find("reportcam");
		
		hudcam=GameObject.Find("Camera_HUD");
		
		
		
		backcount=0;
		Application.targetFrameRate=30;
		
		sidebarcount=1;
		
		station_halt=GameObject.Find("station_halt");
		station_ahead=GameObject.Find("station_ahead");
		station_ahead_text=GameObject.Find("station_ahead_text").GetComponent<TextMesh>();
		isSidebarHiding=false;
		isStationAheadHiding=true;
		
		arrived_text=GameObject.Find("arrived_text");
		depart_text=GameObject.Find("depart_text");
		
		station_halt.SetActive(false);
		
		sidebar=GameObject.Find("sidebar");
		
		TrainSpeed_Txt=GameObject.Find("TrainSpeed_Txt").GetComponent<TextMesh>();
		handle=GameObject.Find("handle");
		acceleration_meter=GameObject.Find("acceleration_meter");
		
		// Starts the derailment polling, which then keeps itself going by restarting.
		StartCoroutine(RollOver());
	
	}
	// Update is called once per frame
	void Update () {
	
	// Report-screen clicks are raycast through reportcam. loadingcam is scaled up before each load
	// so that it shows while the level loads.
	if(gamestate==1){
		
		if(Input.GetMouseButtonUp(0)){
			r=reportcam.camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(r,out hitinfo)){
				if(hitinfo.collider.name=="home"){
					loadingcam.transform.localScale=new Vector3(1f,1f,1f);
					Application.LoadLevel(0);
				}
				else if(hitinfo.collider.name=="restart"){
					reportcam.transform.localScale=Vector3.zero;
					gamestate=0;
					
					
					loadingcam.transform.localScale=new Vector3(1f,1f,1f);
					Application.LoadLevel(Application.loadedLevel);
				}
			}
		}
	}
	
	
	
		// The first Escape arms the exit and starts the four-second timeout; a second Escape
		// within that window loads scene 0.
		if(backcount==0){
			if(Input.GetKeyDown(KeyCode.Escape)){
				backcount=1;
				StartCoroutine(BackCoroutine());

			}
		}
		else if(backcount==1){
			if(Input.GetKeyDown(KeyCode.Escape)){
				backcount=0;
				
				loadingcam.transform.localScale=new Vector3(1f,1f,1f);
				Application.LoadLevel(0);
			}
		}
		sidebarcount++;
		if(Input.GetMouseButtonUp(0)){
			r=hudcam.camera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(r,out hitinfo) && hitinfo.collider.gameObject==sidebar){
				// The shared isSidebarHiding flag lets the new coroutine stop one that is already
				// moving, because each loop exits once the flag no longer matches it.
				StartCoroutine(isSidebarHiding ? ShowSideBar() : HideSideBar());
			}
		}
		
		// The absolute value shows reverse speed as positive. For example, Speed -1.5 gives -12,
		// which displays as 12.
		TrainSpeed_Txt.text=""+Mathf.Abs(Mathf.RoundToInt(SplineWalkerDistance.Speed*speedFactor));
		
	}
	
	
	System.Collections.IEnumerator HideSideBar(){
		isSidebarHiding=true;
		// Moves 0.4 units per frame, so the 8-unit travel between x -48 and x -56 takes about 20
		// frames.
		while(sidebar.transform.position.x>-56 && isSidebarHiding){
			sidebar.transform.position=new Vector3(sidebar.transform.position.x-0.4f,sidebar.transform.position.y,sidebar.transform.position.z);
			yield return null;
		}
		
		yield return null;
	}
	
	System.Collections.IEnumerator ShowSideBar(){
		isSidebarHiding=false;
		while(sidebar.transform.position.x<-48 && isSidebarHiding==false){
			sidebar.transform.position=new Vector3(sidebar.transform.position.x+0.4f,sidebar.transform.position.y,sidebar.transform.position.z);
			yield return null;
		}
		yield return null;
	}
	
	
	
	void OnGUI () {
	
		if(backcount==1){
			GUI.Label(new Rect(0f,Screen.height-Screen.height/10,Screen.width,Screen.height/10),"Press Back Again To Exit", backstyle);
		}
	
	// A clear colour makes the slider invisible but still draggable; the handle and meter objects
	// are its visible form.
	GUI.color=Color.clear;
	
	
	if(CameraChange.isBraking==false){
		// The top of the slider is maxspeed and the bottom is minspeed. Speed then steps toward
		// the target on each OnGUI call, which Unity may make several times per frame. It drops by
		// 0.04 when the target is positive, by 0.01 when the target is zero or reverse, and rises
		// by 0.025.
		speed_slider=GUI.VerticalSlider(new Rect(Screen.width-Screen.width/4,Screen.height/4,Screen.width/4,Screen.height/2.5f),speed_slider, maxspeed, minspeed);
		if(SplineWalkerDistance.Speed>speed_slider){
			if(speed_slider>0){
				SplineWalkerDistance.Speed-=0.04f;
			}
			else{
				SplineWalkerDistance.Speed-=0.01f;
			}
		}
		else if(SplineWalkerDistance.Speed<speed_slider){
			SplineWalkerDistance.Speed+=0.025f;
		}
	}
	else{
		// While braking, the slider only displays the actual speed and its return value is
		// discarded. Zeroing speed_slider makes the target start at zero once braking ends.
		GUI.VerticalSlider(new Rect(Screen.width/20,Screen.height/5,50f,200f),SplineWalkerDistance.Speed, maxspeed, minspeed);
		speed_slider=0;
	}
		
	
	if(CameraChange.isBraking==false){
		// Example: speed_slider 10 gives (10+2)/24 = 0.5, so the handle tilts to 47.5 degrees and
		// the meter scales to 3.
		handlevalue=Remap(speed_slider,minspeed,maxspeed,5,90);
		handle.transform.localEulerAngles=new Vector3(handlevalue, handle.transform.localEulerAngles.y, handle.transform.localEulerAngles.z);
		
		acceleration_meter_value=Remap(speed_slider,minspeed,maxspeed,0,6);
		acceleration_meter.transform.localScale=new Vector3(acceleration_meter.transform.localScale.x,acceleration_meter_value,acceleration_meter.transform.localScale.z);
	
	}
	else{
			handlevalue=Remap(SplineWalkerDistance.Speed,minspeed,maxspeed,5,90);
		handle.transform.localEulerAngles=new Vector3(handlevalue, handle.transform.localEulerAngles.y, handle.transform.localEulerAngles.z);
		
		acceleration_meter_value=Remap(SplineWalkerDistance.Speed,minspeed,maxspeed,0,6);
		acceleration_meter.transform.localScale=new Vector3(acceleration_meter.transform.localScale.x,acceleration_meter_value,acceleration_meter.transform.localScale.z);
	}
}
	
	
	/// <summary>
	/// Maps value linearly from the range [from1,to1] to [from2,to2] with no clamping, so inputs
	/// outside the first range extrapolate past the second.
	/// </summary>
	public static float Remap( float value, float from1, float to1, float from2, float to2 ){
		
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
		
	}
	
	
}
