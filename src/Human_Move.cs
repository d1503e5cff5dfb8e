/*
 * Walks this object toward the chosen train's engine each frame at one unit per second, looping
 * the walk animation and turning only around the vertical axis.
 */
using UnityEngine;

public class Human_Move : MonoBehaviour {
	
	
	
	private GameObject target;
	public float init_y;
	
	private float speed=1f;
	// Use this for initialization
	void Start () {
		target = GameObject.Find(MenuScript.train_name).transform.FindChild("Engine").gameObject;
		Debug.Log("object "+ 1);
		
		
		init_y=transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(animation.IsPlaying("WalkFwdLoop")==false){
			animation.Play("WalkFwdLoop");
		}
		transform.LookAt(target.transform);
		transform.eulerAngles=new Vector3(0,transform.eulerAngles.y,0);
		transform.position=Vector3.MoveTowards(transform.position, target.transform.position, speed*Time.deltaTime);
		
		// Pins the height to the value captured in Start so that MoveTowards never lifts or sinks
		// the walker.
		transform.position=new Vector3(transform.position.x, init_y, transform.position.z);
	}
}
