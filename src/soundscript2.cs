/*
 * Plays a train's engine and track sounds from the audio sources on the "SoundObject2" object,
 * driven by the scaled speed SplineWalkerDistance.Speed*6. Start binds the sources and the
 * per-train ranges, then launches a self-repeating coroutine. That coroutine compares two speed
 * samples taken 0.2 seconds apart, fading the current engine loop's volume up while speed is
 * changing and down while it is steady. Each frame, Update keeps that engine loop playing, sets
 * its pitch from speed, and picks one of four track loops by speed band. All state is static, and
 * the train is chosen by MyInputController.train_index, which must be 0–4 to index the five-entry
 * arrays.
 */
using UnityEngine;
using System.Collections;

public class soundscript2 : MonoBehaviour 
{
	public static GameObject SoundObject2; 
	public static AudioSource[] AS;
	/// <summary>
	/// Indexed by MyInputController.train_index; Start fills it so that entries 3 and 4 hold the
	/// same source.
	/// </summary>
	public static AudioSource[] engine_s = new AudioSource[5];
	public static AudioSource too_slow_s;
	public static AudioSource slow_s;
	public static AudioSource medium_s;
	public static AudioSource fast_s;
	public static AudioSource brake_s;
	public static AudioSource[] horn_s = new AudioSource[5];

	public static bool ismusic=true;

	/// <summary>
	/// Per-train pitch range for the engine loop, filled with 0.5–1.0 in Start and used as Remap's
	/// output range.
	/// </summary>
	public static float[] eng_p_min=new float[5];
	public static float[] eng_p_max=new float[5];
	public static float tooslow_p_min=0.3f;
	public static float tooslow_p_max=0.5f;
	public static float slow_p_min=0.5f;
	public static float slow_p_max=0.7f;
	public static float medium_p_min=0.7f;
	public static float medium_p_max=1.0f;
	public static float fast_p_min=1.0f;
	public static float fast_p_max=1.0f;
	/// <summary>
	/// Per-train volume bounds that the fades move between; Start sets 0–0.3, so a full fade at
	/// 0.001 per frame takes 300 frames.
	/// </summary>
	public static float[] eng_v_min = new float[5];
	public static float[] eng_v_max = new float[5];
	public static float tooslow_v_min=1.0f;
	public static float tooslow_v_max=1.0f;
	public static float slow_v_min=1.0f;
	public static float slow_v_max=1.0f;
	public static float medium_v_min=1.0f;
	public static float medium_v_max=1.0f;
	public static float fast_v_min=1.0f;
	public static float fast_v_max=1.0f;

	public static string train_audio;
	// -1 until the first sample, which starts a fade either way.
	int acceleration=-1;
	float speed1;
	float speed2;

	IEnumerator MyUpdate ()
	{
		speed1=SplineWalkerDistance.Speed*6.0f;
		yield return new WaitForSeconds(0.2f);
		speed2=SplineWalkerDistance.Speed*6.0f;
		int was=acceleration;
		// A change of more than 1 scaled unit over 0.2 seconds, whether speeding up or slowing
		// down, counts as accelerating.
		if (Mathf.Abs(speed2-speed1)>1.0f) {
			acceleration=1;
			if (was!=1) StartCoroutine (Acceleration ());
		} else {
			acceleration=0;
			if (was!=0) StartCoroutine (Stopceleration ());
		}
		// Restarting itself repeats the sample every 0.2 seconds; a fade starts only when the flag
		// switches, as the running one goes on while it keeps its value.
		StartCoroutine (MyUpdate ());
	}
 
	IEnumerator Acceleration (){
		// Each frame raises the volume by 0.001 until it reaches eng_v_max; the loop also ends as
		// soon as MyUpdate sets the flag to 0, which hands over to the downward fade.
		while (acceleration==1) {
			if (engine_s[MyInputController.train_index].volume<eng_v_max[MyInputController.train_index]) {
			engine_s[MyInputController.train_index].volume+=0.001f;
			} else
				break;
			yield return null;
		}
	}

	IEnumerator Stopceleration (){
		while (acceleration==0) {
			if (engine_s[MyInputController.train_index].volume>eng_v_min[MyInputController.train_index]) {
			engine_s[MyInputController.train_index].volume-=0.001f;
			} else
				break;
			yield return null;
		}
	}

	// Use this for initialization
	void Start () {
		SoundObject2= GameObject.Find("SoundObject2");
		// The sources are taken by component order, so the object needs at least 13 AudioSources,
		// in the order assigned below.
		AS=SoundObject2.GetComponents<AudioSource>();
		engine_s[0] = AS[0];
		engine_s[1] = AS[1];
		engine_s[2] = AS[2];
		engine_s[3] = AS[3];
		engine_s[4] = AS[3];
		too_slow_s  = AS[4];
		slow_s      = AS[5];
		medium_s    = AS[6];
		fast_s      = AS[7];
		brake_s     = AS[8];
		horn_s[0]  = AS[9];
		horn_s[1]  = AS[10];
		horn_s[2]  = AS[11];
		horn_s[3]  = AS[12];
		horn_s[4]  = AS[12];

		for (int i = 0; i < eng_p_min.Length; i++) {
			eng_p_min[i]=0.5f;
			eng_p_max[i]=1.0f;
			eng_v_min[i]=0.0f;
			eng_v_max[i]=0.3f;
		}
			train_audio = "engine";
		StartCoroutine (MyUpdate ());
	}
	
	// Update is called once per frame
	void Update () {
		if (ismusic) {
			if (!engine_s [MyInputController.train_index].isPlaying) {
				engine_s [MyInputController.train_index].Play ();
				engine_s [MyInputController.train_index].loop = true;
			}

			// Example: a scaled speed of 45 gives 0.5 + 45/90 × 0.5 = 0.75; Remap does not clamp,
			// so 180 gives 1.5.
			engine_s [MyInputController.train_index].pitch = Remap (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f), 0, 90, eng_p_min[MyInputController.train_index], eng_p_max[MyInputController.train_index]);

			// Track loops cover scaled speeds 20–50, 50–80, 80–110 and 110–200. Starting one stops
			// the other three; below 20 all four stop.
			if (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f) < 20.0f) {
				too_slow_s.Stop ();
				slow_s.Stop ();
				medium_s.Stop ();
				fast_s.Stop ();
			} else if (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f) < 50.0f) {
				if (!too_slow_s.isPlaying) {
					too_slow_s.Play ();
					too_slow_s.loop = true;
				}
				// At a scaled speed of 30 this gives 0.3 + 30/90 × 0.2 ≈ 0.37.
				too_slow_s.pitch = Remap (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f), 0, 90, tooslow_p_min, tooslow_p_max);
				slow_s.Stop ();
				medium_s.Stop ();
				fast_s.Stop ();
			} else if (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f) < 80.0f) {
				if (!slow_s.isPlaying) {
					slow_s.Play ();
					slow_s.loop = true;
				}
				slow_s.pitch = Remap (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f), 0, 90, slow_p_min, slow_p_max);
				too_slow_s.Stop ();
				medium_s.Stop ();
				fast_s.Stop ();
			} else if (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f) < 110.0f) {
				if (!medium_s.isPlaying) {
					medium_s.Play ();
					medium_s.loop = true;
				}
				medium_s.pitch = Remap (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f), 0, 90, medium_p_min, medium_p_max);
				too_slow_s.Stop ();
				slow_s.Stop ();
				fast_s.Stop ();
			} else if (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f) < 200.0f) {
				if (!fast_s.isPlaying) {
					fast_s.Play ();
					fast_s.loop = true;
				}
				fast_s.pitch = Remap (Mathf.Abs (SplineWalkerDistance.Speed * 6.0f), 0, 90, fast_p_min, fast_p_max);
				too_slow_s.Stop ();
				slow_s.Stop ();
				medium_s.Stop ();
			}

		}

	}

	//ranges (0-90) / (0.5 - 1.0)

	public static float Remap (float value, float from1, float to1, float from2, float to2) {
		// Linear map with no clamping; equal from1 and to1 divide by zero.
		return (value - from1)/(to1 - from1)*(to2 - from2) + from2;
	}
}
