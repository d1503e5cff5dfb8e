// The host's part of each level: blank placeholder objects with the components and inspector
// values that the game's scripts look up (shared/JOBS.md). No art, no scene files.
using UnityEngine;

public static class Levels {
	public static readonly string[] names = { "Menu", "Location1", "Location2", "Location3" };

	public static void Build (string level) {
		if (level == "Menu") {
			Menu ();
		} else {
			Location ();
		}
	}

	static GameObject Obj (string name, GameObject parent, float x, float y, float z = 0) {
		GameObject g = new GameObject (name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	static GameObject Button (string name, GameObject parent, float x, float y, float w, float h) {
		GameObject g = Obj (name, parent, x, y);
		g.AddComponent<BoxCollider> ().size = new Vector3 (w, h, 1);
		return g;
	}

	static TextMesh Text (string name, GameObject parent, float x, float y) {
		return Obj (name, parent, x, y).AddComponent<TextMesh> ();
	}

	// An orthographic camera looking along +z at the plane z = 0, or a perspective one (size 0).
	static GameObject Cam (string name, GameObject parent, float x, float y, float z, float size) {
		GameObject g = Obj (name, parent, x, y, z);
		Camera c = g.AddComponent<Camera> ();
		c.orthographic = size > 0;
		c.orthographicSize = size;
		return g;
	}

	static void Menu () {
		GameObject main = Cam ("Main Camera", null, 0, 0, -10, 10);
		main.tag = "MainCamera";
		main.AddComponent<MenuScript> ();
		// The trains' step stands 50 units right of the locations', so one shows at a time.
		GameObject container = Obj ("container", null, 0, 0);
		for (int i = 1; i <= 3; i++) Button ("Location" + i, container, i * 8 - 16, 3, 6, 3);
		for (int i = 1; i <= 5; i++) Button ("Train" + i, container, 50 + i * 5 - 15, 3, 4, 3);
		Button ("back", container, 38, -4, 4, 2);
		string[] links = { "rateit", "moregames", "exit", "like" };
		for (int i = 0; i < 4; i++) Button (links [i], null, i * 6 - 9, -8, 4, 2);
		Obj ("InitObj", null, 0, 7);
		Cam ("loadingcam", null, 0, -300, -10, 10).transform.localScale = Vector3.zero;
		// The banner shows only when in: 22 units up lies outside this camera's view, 18.5 inside.
		GameObject bannercam = Cam ("BannerCam", null, 0, 200, -10, 20);
		MyBannerAd ad = bannercam.AddComponent<MyBannerAd> ();
		ad.up = 1;
		ad.banner = Button ("banner", bannercam, 0, 200, 20, 2);
	}

	static void Location () {
		// A straight run leading away from the origin along z, a turn, the run back, and a loop round
		// the origin home. RollOver measures turns as seen from the origin: the far turn is mild,
		// the loop sharp, and the end of the run back a milder turn.
		Vector3[] track = { new Vector3 (0, 0, 20), new Vector3 (0, 0, 520), new Vector3 (40, 0, 520), new Vector3 (40, 0, -20), new Vector3 (-20, 0, -20), new Vector3 (-20, 0, 20) };
		string[] cars = { "Engine", "Compartment1", "Compartment2", "Compartment3" };
		Train_check check = Obj ("Train_check", null, 0, 0).AddComponent<Train_check> ();
		check.trains = new GameObject[5];
		for (int t = 0; t < 5; t++) {
			GameObject train = Obj ("Train" + (t + 1), null, 0, 0);
			check.trains [t] = train;
			for (int c = 0; c < 4; c++) {
				SplineWalkerDistance walker = Obj (cars [c], train, 0, 0).AddComponent<SplineWalkerDistance> ();
				walker.points = track;
				walker.mDistance = 30 - 6 * c;
			}
			GameObject engine = train.transform.FindChild ("Engine").gameObject;
			GameObject follow = Cam ("FollowCam", train, 0, 15, -10, 0);
			follow.AddComponent<SmoothFollow> ().target = engine.transform;
			GameObject orbit = Cam ("OrbitCam", engine, 0, 5, -10, 0);
			orbit.AddComponent<MouseOrbit> ();
			orbit.SetActive (false);
			GameObject cab = Cam ("CabCam", engine, 0, 3, 2, 0);
			// CameraChange shows the third first.
			train.AddComponent<CameraChange> ().cameras = new GameObject[] { cab, orbit, follow };
		}

		// The HUD: nothing lies in the throttle's rectangle, the right quarter from y 92.5 to 112.5.
		GameObject hud = Cam ("Camera_HUD", null, -25, 100, -10, 25);
		Button ("back", hud, -58, 122, 6, 4);
		Button ("CameraAngle", hud, -48, 122, 6, 4);
		Button ("light", hud, -38, 122, 6, 4);
		Text ("camera_text", hud, -48, 117);
		Button ("sidebar", hud, -48, 100, 6, 10);
		Button ("brake", hud, -5, 80, 6, 4);
		Button ("horn", hud, 5, 80, 6, 4);
		Text ("TrainSpeed_Txt", hud, -15, 80);
		Obj ("handle", hud, -8, 88);
		Obj ("acceleration_meter", hud, 0, 88);
		Text ("station_ahead_text", Obj ("station_ahead", hud, -25, 122), -25, 122);
		Obj ("station_halt", hud, -25, 110);
		Text ("arrived_text", hud, -25, 106);
		Text ("depart_text", hud, -25, 106);
		Obj ("derailment_alert", hud, -25, 95);

		GameObject report = Cam ("reportcam", null, 0, 300, -10, 25);
		report.transform.localScale = Vector3.zero;
		Obj ("derailed", report, 0, 315);
		string[] texts = { "derailed_text", "derailed_shadow_text", "derailed_hint_text", "derailed_hint_shadow_text" };
		for (int i = 0; i < 4; i++) Text (texts [i], report, 0, 310 - i * 4);
		Button ("home", report, -10, 285, 6, 4);
		Button ("restart", report, 10, 285, 6, 4);
		Cam ("loadingcam", null, 0, -300, -10, 25).transform.localScale = Vector3.zero;
		GameObject reportCamera = Cam ("Report Camera", null, 0, 500, -10, 25);
		reportCamera.AddComponent<ReportCamera> ();
		Button ("HomeButton", reportCamera, -10, 490, 6, 4);
		Button ("NextButton", reportCamera, 0, 490, 6, 4);
		Button ("RestartButton", reportCamera, 10, 490, 6, 4);

		GameObject sound = Obj ("SoundObject2", null, 0, -500);
		// The engine loops, first, start silent.
		for (int i = 0; i < 13; i++) sound.AddComponent<AudioSource> ().volume = i < 4 ? 0 : 1;
		sound.AddComponent<soundscript2> ();
		MyInputController input = Obj ("MyInputController", null, 0, -500).AddComponent<MyInputController> ();
		input.backstyle = new GUIStyle ();
		input.force = 50;
		input.force2 = 20;

		// The platform runs from 200 to 240 along the track, beside the first straight.
		GameObject station = Obj ("station", null, 5, 0, 240);
		StationScript script = station.AddComponent<StationScript> ();
		script.dist_start = 200;
		script.dist_end = 240;
		script.dist_trigger = 300;
		script.ppl_count = 5;
		GameObject positions = Obj ("people_positions", station, 5, 0, 240);
		for (int i = 1; i <= 12; i++) Obj ("cp" + i, positions, 4 + i % 2, 0, 220 + i * 3);
		script.ppl = Obj ("ppl", station, 5, 0, 240);
		for (int i = 0; i < 5; i++) Obj ("AI" + i, script.ppl, 4, 0, 225 + i * 5).AddComponent<Animation> ();
	}
}
