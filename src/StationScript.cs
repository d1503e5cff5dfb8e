/*
 * Runs one station stop along the train's spline with a state field: 0 shows the waiting people, 1
 * waits for the train to halt between dist_start and dist_end, 3 pins the speed to zero while
 * people board, and 2 waits until the train passes dist_trigger before starting over at 0. It also
 * slides the shared "station ahead" bar in and out, using MyInputController's hiding flag as the
 * signal between the two slide coroutines.
 */
using UnityEngine;
using System.Collections;
using System;

public class StationScript : MonoBehaviour {

	int state;
	//===========================IN INSPECTOR
	public GameObject ppl;
	public float dist_start;
	public float dist_end;
	public float dist_trigger;
	public GameObject train;
    public int ppl_count;
    private GameObject Train_Lever;
    //===========================
    //hum ismei jbki atleast 12 manch sakte hai
    GameObject[] ppl_postion_init = new GameObject[12];

    void Start() {
        train = GameObject.Find(MenuScript.train_name).transform.FindChild("Engine").gameObject; 
        state = 0;
        ppl.SetActive(false);
        // Expects child objects cp1 to cp12 under "people_positions".
        for (int a = 0; a < ppl_postion_init.Length; a++) {
            ppl_postion_init[a] = transform.FindChild("people_positions").FindChild("cp" + (a + 1)).gameObject;
        }
    }

    IEnumerator HideStationAheadBar() {
        MyInputController.isStationAheadHiding = true;
        // Moves the bar by 60*fixedDeltaTime each frame (1.2 units at 0.02) until it passes x -25
        // or ShowStationAheadBar clears the flag.
        while (MyInputController.station_ahead.transform.position.x > -25f && MyInputController.isStationAheadHiding) {
            MyInputController.station_ahead.transform.position = new Vector3(MyInputController.station_ahead.transform.position.x - 60f * Time.fixedDeltaTime, MyInputController.station_ahead.transform.position.y, MyInputController.station_ahead.transform.position.z);
            yield return null;
        }
        yield return null;
    }

    IEnumerator ShowStationAheadBar() {
        // Clearing the flag also stops any HideStationAheadBar loop that is still running.
        MyInputController.isStationAheadHiding = false;
        while (MyInputController.station_ahead.transform.position.x < 0f && !MyInputController.isStationAheadHiding) {
            MyInputController.station_ahead.transform.position = new Vector3(MyInputController.station_ahead.transform.position.x + 60f * Time.fixedDeltaTime, MyInputController.station_ahead.transform.position.y, MyInputController.station_ahead.transform.position.z);
            yield return null;
        }
        yield return null;
    }

    void Update () {
        // The empty catch drops any exception for that frame, such as a train without a
        // SplineWalkerDistance.
        try {
            if (state == 0) {
                ppl.SetActive(true);
                state = 1;
            }
            // dist is the distance left to the stop; with dist_start 500 and mDistance 420 it is
            // 80, so the bar shows "80". Between 15 and 0 nothing changes, and the bar hides once
            // the train is up to 70 past the start.
            float dist = dist_start - train.GetComponent<SplineWalkerDistance>().mDistance;
            if (dist < 100f && dist > 15f) {
                if (MyInputController.isStationAheadHiding) {
                    StartCoroutine(ShowStationAheadBar());
                }
                MyInputController.station_ahead_text.text = "" + (int)dist;
            } else if(dist < 0f && dist > -70f && !MyInputController.isStationAheadHiding){
                StartCoroutine(HideStationAheadBar());
            }
            // Loadppl sets state 3 at once, so each arming of state 1 starts boarding only once.
            if (state == 1 && SplineWalkerDistance.Speed > -0.2f && SplineWalkerDistance.Speed < 0.2f && train.GetComponent<SplineWalkerDistance>().mDistance > dist_start && train.GetComponent<SplineWalkerDistance>().mDistance < dist_end) {
                StartCoroutine(Loadppl());
            }
            // Until the train passes dist_trigger, stopping again inside the range does not
            // restart boarding.
            if (state == 2 && train.GetComponent<SplineWalkerDistance>().mDistance > dist_trigger) {
                state = 0;
            }
            if (state == 3) {
                // Runs every frame while boarding so the train cannot move.
                SplineWalkerDistance.Speed = 0;
            }
        } catch {
        }
    }

    /// <summary>
    /// Boarding timeline: 1.5 s of the arrival text, then people AI0 to AI(ppl_count-1) get
    /// Human_Move, 6 s later the depart text shows for 1.5 s, and then the people vanish one every
    /// 0.3 s.
    /// </summary>
    IEnumerator Loadppl() {
        state = 3;

        MyInputController.station_halt.SetActive(true);
        MyInputController.arrived_text.SetActive(true);
        MyInputController.depart_text.SetActive(false);
        MyInputController.arrived_text.AddComponent<AlphaChange>();
        yield return new WaitForSeconds(1.5f);
        GameObject[] actual_ppl = new GameObject[ppl_count];
        for (int i = 0; i < ppl_count; i++) {
            actual_ppl[i] = ppl.transform.FindChild("AI" + i).gameObject;
        }
        for(int i = 0; i<ppl_count; i++){
            actual_ppl[i].AddComponent<Human_Move>();
        }
        yield return new WaitForSeconds(6f);
        MyInputController.arrived_text.SetActive(false);
        MyInputController.depart_text.SetActive(true);
        MyInputController.depart_text.AddComponent<AlphaChange>();
        yield return new WaitForSeconds(1.5f);
        MyInputController.station_halt.SetActive(false);
        for (int i = 0; i < ppl_count; i++) {
            actual_ppl[i].SetActive(false);
            yield return new WaitForSeconds(0.3f);
        }
        // With the parent inactive, the people re-enabled below stay hidden until Update's state-0
        // step shows the parent again.
        ppl.SetActive(false);
        state = 2; 
        int[] rand_pos = new int[ppl_count]; 
        // ppl_count must not exceed the 12 positions, or assignRandomPos cannot find distinct
        // slots.
        assignRandomPos(rand_pos);
        for (int i = 0; i < ppl_count; i++) {
            Destroy(actual_ppl[i].GetComponent<Human_Move>());
            actual_ppl[i].animation.Play("Idle");
            actual_ppl[i].transform.position = ppl_postion_init[rand_pos[i]].transform.position;
            actual_ppl[i].transform.rotation = ppl_postion_init[rand_pos[i]].transform.rotation;
            actual_ppl[i].SetActive(true);
        }
    }

    /// <summary>
    /// Fills rand_pos with distinct indices from 0 to 11 by retrying duplicates; -10 marks an
    /// unfilled slot because it is never a valid index. For example, with ppl_count 3 the draws 5,
    /// 5, 2, 9 give [5, 2, 9].
    /// </summary>
    void assignRandomPos(int[] rand_pos) {
        for (int i = 0; i < ppl_count; i++) {
            rand_pos[i] = -10;
        }
        for (int i = 0; i < ppl_count; i++) {
            bool flag = false;
            int rn = UnityEngine.Random.Range(0, ppl_postion_init.Length);
            for (int j = 0; j < ppl_count; j++) {
                if (rand_pos[j] == rn) {
                    flag = true;
                    break;
                }
            }
            if (!flag) {
                rand_pos[i] = rn;
            }
            else{
                i--;
            }
        }
    }
}
