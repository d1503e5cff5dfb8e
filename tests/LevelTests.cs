/*
 * Drives one level through the host's command strings, with Train3 picked at Location1, and checks
 * driving, sound, cameras, the station stop, derailment and leaving the level. Each test first
 * gets Game's reset of the shared statics, then this constructor loads the level, so every test
 * starts with the train still. Tests either send tap, click, drag, key and wait commands through
 * Do, or set Speed, speed_slider and mDistance directly to reach a state without driving there.
 * PlayerLoop.Frame steps one frame where a check needs a value between frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Game {
	public LevelTests () {
		// Runs after Game's constructor has zeroed the speeds and started the host, so the level
		// loads into a stopped state.
		Level ("Location1", "Train3");
	}

	[Fact]
	public void OnlyTheChosenTrainStaysAndPicksItsSounds () {
		// Only Train3 stays in the scene and its index in the controller is 2. AS entry 2 must
		// already play on load, and the horn tap must start entry 11.
		Assert.Null (Find ("Train1"));
		Assert.NotNull (Find ("Train3"));
		Assert.Equal (2, MyInputController.train_index);
		Assert.True (soundscript2.AS [2].isPlaying);
		Do ("tap horn");
		Assert.True (soundscript2.AS [11].isPlaying);
	}

	[Fact]
	public void TheThrottleDrivesTheTrainAlongTheTrack () {
		// A click at this point sets the slider to about 22. One second later the speed should be
		// 0.05 times 33, or 1.65, and the text shows it times eight rounded, 13.
		Do ("click 1050 600");
		Assert.Equal (22, MyInputController.speed_slider, 0.2);
		Do ("wait 1");
		Assert.Equal (0.05 * 33, SplineWalkerDistance.Speed, 0.01);
		Assert.Equal ("" + Mathf.RoundToInt (SplineWalkerDistance.Speed * 8), Find ("TrainSpeed_Txt").GetComponent<TextMesh> ().text);
		Assert.Equal (90, Find ("handle").transform.localEulerAngles.x, 1.0);
		Assert.Equal (6, Find ("acceleration_meter").transform.localScale.y, 0.1);
		// On this stretch the first compartment trails the engine by exactly 6 along z.
		float z = Find ("Engine").transform.position.z;
		Assert.True (z > 50);
		Assert.Equal (z - 6, Find ("Compartment1").transform.position.z, 0.01);
	}

	[Fact]
	public void ReverseAtTheBottomEndOfTheThrottle () {
		// Near the bottom of the throttle the slider goes negative, about -2, the handle sits near
		// 5 degrees and the meter is empty. The train then backs up, so mDistance falls below 30
		// and the text shows the size of the speed.
		Do ("click 1050 280");
		Assert.Equal (-2, MyInputController.speed_slider, 0.2);
		Assert.Equal (5, Find ("handle").transform.localEulerAngles.x, 1.0);
		Assert.Equal (0, Find ("acceleration_meter").transform.localScale.y, 0.1);
		Do ("wait 2");
		Assert.True (SplineWalkerDistance.Speed < 0 && Engine ().mDistance < 30);
		Assert.Equal ("" + Mathf.RoundToInt (-SplineWalkerDistance.Speed * 8), Find ("TrainSpeed_Txt").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void SlowsFasterTowardAForwardTargetThanTowardAStop () {
		// Slowing toward a lower positive target of 5 should take 10 down to 10 minus 0.08 times
		// 30, or 7.6. With a target of 0 it loses only 0.02 times 30 more, ending at 7.0.
		SplineWalkerDistance.Speed = 10;
		MyInputController.speed_slider = 5;
		Do ("wait 1");
		Assert.Equal (10 - 0.08 * 30, SplineWalkerDistance.Speed, 0.01);
		MyInputController.speed_slider = 0;
		Do ("wait 1");
		Assert.Equal (10 - 0.08 * 30 - 0.02 * 30, SplineWalkerDistance.Speed, 0.01);
	}

	[Fact]
	public void TheTrackIsClosed () {
		// Starting just short of 1199 at speed 20, mDistance wraps to between 0 and 2. The
		// engine's z is then 20 plus mDistance.
		Engine ().mDistance = 1199;
		SplineWalkerDistance.Speed = 20;
		MyInputController.speed_slider = 20;
		Do ("wait 0.1");
		Assert.InRange (Engine ().mDistance, 0, 2);
		Assert.Equal (20 + Engine ().mDistance, Find ("Engine").transform.position.z, 0.01);
	}

	[Fact]
	public void BrakingAboveTenStopsTheLoopsAndTheTrain () {
		// Above ten, the brake tap plays the brake sound and zeroes the slider at once. Within
		// seven seconds the speed is exactly 0 and isBraking has cleared.
		SplineWalkerDistance.Speed = 12;
		MyInputController.speed_slider = 12;
		Do ("tap brake");
		Assert.True (soundscript2.brake_s.isPlaying);
		Assert.Equal (0, MyInputController.speed_slider);
		Do ("wait 7");
		Assert.Equal (0, SplineWalkerDistance.Speed);
		Assert.False (CameraChange.isBraking);
	}

	[Fact]
	public void BrakingAtTenOrLessLeavesTheLoopsAndClearsOnlyAtZero () {
		// The short wait lets the slow loop start at speed 10 before the brake. Single frames from
		// -0.55 show one braking step to -0.49 with isBraking still set, then the next frame ends
		// at exactly 0 with it cleared.
		SplineWalkerDistance.Speed = 10;
		MyInputController.speed_slider = 10;
		Do ("wait 0.3");
		Do ("tap brake");
		Assert.True (soundscript2.slow_s.isPlaying);
		Assert.False (soundscript2.brake_s.isPlaying);
		SplineWalkerDistance.Speed = -0.55f;
		PlayerLoop.Frame ();
		Assert.True (CameraChange.isBraking);
		Assert.Equal (-0.49, SplineWalkerDistance.Speed, 0.001);
		PlayerLoop.Frame ();
		Assert.Equal (0, SplineWalkerDistance.Speed);
		Assert.False (CameraChange.isBraking);
	}

	[Fact]
	public void HornPlaysTheChosenTrainsHorn () {
		// Waiting zero seconds collects the host's output, which must name horn3, the horn of the
		// chosen train.
		Do ("tap horn");
		Assert.Contains ("sound horn3", Do ("wait 0"));
	}

	[Fact]
	public void TheCameraButtonCyclesThroughTheTrainsCameras () {
		// Taps 1, 2 and 3 give index (n - 1) % 3, which is 1, 2 and then 0. The label must read
		// cam 2, cam 3, then cam 1, and only that camera may be active.
		GameObject[] cameras = Find ("Train3").GetComponent<CameraChange> ().cameras;
		for (int n = 2; n <= 4; n++) {
			Do ("tap CameraAngle");
			int current = (n - 1) % 3;
			Assert.Equal ("cam " + (current + 1), Find ("camera_text").GetComponent<TextMesh> ().text);
			Assert.Equal (new[] { current }, Enumerable.Range (0, 3).Where (i => cameras [i].activeSelf));
		}
	}

	[Fact]
	public void TheFollowCameraStaysBehindTheEngine () {
		// From mDistance 545, after three seconds the follow camera should sit about 15 up, in
		// line with the engine in x, and more than 30 past it in z.
		Engine ().mDistance = 545;
		Do ("wait 3");
		Vector3 engine = Find ("Engine").transform.position, follow = Find ("FollowCam").transform.position;
		Assert.Equal (15, follow.y, 1.0);
		Assert.True (follow.z > engine.z + 30);
		Assert.Equal (engine.x, follow.x, 1.0);
	}

	[Fact]
	public void TheOrbitCameraTurnsWithDragsLeftOfTheRightSixthAndClampsItsPitch () {
		// One tap switches to the orbit camera. A drag from x 1100 leaves the yaw alone, while one
		// from x 500 turns it by 20 times 80 times 0.02, which is 32 degrees. A large vertical
		// drag clamps the pitch at 80, and the camera stays 10 from the engine.
		Do ("tap CameraAngle");
		Transform orbit = Find ("OrbitCam").transform;
		Vector3 before = orbit.eulerAngles;
		Do ("drag 1100 400 20 0");
		Assert.Equal (before.y, orbit.eulerAngles.y, 0.01);
		Do ("drag 500 400 20 0");
		Assert.Equal (before.y + 20 * 80 * 0.02f, orbit.eulerAngles.y, 0.1);
		Do ("drag 500 400 0 -200");
		Assert.Equal (80, orbit.eulerAngles.x, 0.1);
		Assert.Equal (10, Vector3.Distance (orbit.position, Find ("Engine").transform.position), 0.01);
	}

	[Fact]
	public void EachSpeedBandPlaysOneTrackLoopAndThePitchFollows () {
		// Speeds 2, 5, 10, 15, 25 and 2 take indexes 0 to 5. Loop i - 1 should play only when i
		// equals the index, so 5 plays too_slow_s and 25 plays fast_s.
		AudioSource[] loops = { soundscript2.too_slow_s, soundscript2.slow_s, soundscript2.medium_s, soundscript2.fast_s };
		// Back below the first band, all four stop.
		float[] speeds = { 2, 5, 10, 15, 25, 2 };
		for (int band = 0; band < speeds.Length; band++) {
			SplineWalkerDistance.Speed = MyInputController.speed_slider = speeds [band];
			Do ("wait 0.1");
			Assert.Equal (Enumerable.Range (1, 4).Select (i => i == band), loops.Select (l => l.isPlaying));
		}
		// At speed 7.5, entry 2 of engine_s should have pitch 0.5 plus 45/90 of 0.5, which is
		// 0.75.
		SplineWalkerDistance.Speed = MyInputController.speed_slider = 7.5f;
		Do ("wait 0.1");
		Assert.Equal (0.5 + 45 / 90.0 * 0.5, soundscript2.engine_s [2].pitch, 0.01);
	}

	[Fact]
	public void TheEngineFadesUpWhileSpeedingUpAndDownOtherwise () {
		// Two seconds of speeding up after the click lift the volume above 0.05. Setting the
		// slider to the current speed ends the speed-up, and one more second must lower the
		// volume.
		Do ("click 1050 600");
		Do ("wait 2");
		float up = soundscript2.engine_s [2].volume;
		Assert.True (up > 0.05);
		MyInputController.speed_slider = SplineWalkerDistance.Speed;
		Do ("wait 1");
		Assert.True (soundscript2.engine_s [2].volume < up);
	}

	[Fact]
	public void StoppingOnThePlatformBoardsThePassengers () {
		// At mDistance 120 the station-ahead marker sits near x 0 and reads 80.
		Engine ().mDistance = 120;
		Do ("wait 1");
		Assert.Equal (0, MyInputController.station_ahead.transform.position.x, 1.2);
		Assert.Equal ("80", MyInputController.station_ahead_text.text);
		// When the train stops at 220 the halt sign shows and the arrived text fades in. It is
		// partly visible after 0.2 seconds and fully opaque 1.5 seconds later, its AlphaChange is
		// gone, and the marker has moved to x -25.
		Engine ().mDistance = 220;
		Do ("wait 0.2");
		Assert.True (MyInputController.station_halt.activeSelf);
		Assert.InRange (MyInputController.arrived_text.GetComponent<TextMesh> ().color.a, 0.05, 0.5);
		Do ("wait 1.5");
		Assert.Equal (1, MyInputController.arrived_text.GetComponent<TextMesh> ().color.a);
		Assert.False (MyInputController.arrived_text.GetComponent<AlphaChange> ());
		Assert.Equal (-25, MyInputController.station_ahead.transform.position.x, 1.2);
		Transform ppl = Find ("ppl").transform;
		Vector3 before = ppl.FindChild ("AI0").position;
		// Raising the slider during boarding must not move the train. mDistance stays at 220 while
		// AI0 walks more than 1 closer to the engine.
		MyInputController.speed_slider = 10;
		Do ("wait 2");
		Assert.True (ppl.FindChild ("AI0").GetComponent<Human_Move> ());
		Assert.True (Vector3.Distance (ppl.FindChild ("AI0").position, Find ("Engine").transform.position) < Vector3.Distance (before, Find ("Engine").transform.position) - 1);
		Assert.Equal (220, Engine ().mDistance, 0.1);
		// Next the depart text shows with an AlphaChange. Three seconds later the five passengers
		// stand on five different cp spots and AI0 idles. The ppl group is hidden and the train
		// moves again, and passing mDistance 301 shows the group again.
		Do ("wait 4.3");
		Assert.True (MyInputController.depart_text.activeSelf && MyInputController.depart_text.GetComponent<AlphaChange> ());
		Do ("wait 3");
		Vector3[] spots = Enumerable.Range (1, 12).Select (i => Find ("people_positions").transform.FindChild ("cp" + i).position).ToArray ();
		Vector3[] people = Enumerable.Range (0, 5).Select (i => ppl.FindChild ("AI" + i).position).ToArray ();
		Assert.Equal (5, people.Distinct ().Count ());
		Assert.All (people, p => Assert.Contains (p, spots));
		Assert.True (ppl.FindChild ("AI0").animation.IsPlaying ("Idle"));
		Assert.False (ppl.gameObject.activeSelf);
		Assert.True (SplineWalkerDistance.Speed > 0);
		Engine ().mDistance = 301;
		Do ("wait 0.1");
		Assert.True (ppl.gameObject.activeSelf);
	}

	[Fact]
	public void NoHoldWhileMovingOrOffThePlatform () {
		// No halt sign shows while moving at 5 at mDistance 205, nor when stopped at 241, which
		// lies past the platform.
		SplineWalkerDistance.Speed = MyInputController.speed_slider = 5;
		Engine ().mDistance = 205;
		Do ("wait 0.5");
		Assert.False (MyInputController.station_halt.activeSelf);
		SplineWalkerDistance.Speed = MyInputController.speed_slider = 0;
		Engine ().mDistance = 241;
		Do ("wait 0.5");
		Assert.False (MyInputController.station_halt.activeSelf);
	}

	/// <summary>
	/// Finds the engine and the three compartments under Train3 by name, in that order.
	/// </summary>
	static GameObject[] Cars () {
		return new[] { "Engine", "Compartment1", "Compartment2", "Compartment3" }.Select (n => Find ("Train3").transform.FindChild (n).gameObject).ToArray ();
	}

	[Fact]
	public void TooFastInTheTurnDerails () {
		// Still too fast after the alert at the end of the run back, the cars derail in the loop.
		Engine ().mDistance = 1000;
		// Within eight seconds every car gains a rigidbody, loses its spline walker and spins at
		// 50 about x. The HUD is gone, the engine stands still two seconds later, the report
		// camera is shown at scale 1 and the derailed hint fades.
		SplineWalkerDistance.Speed = MyInputController.speed_slider = 16;
		Do ("wait 8");
		Assert.All (Cars (), car => Assert.True (car.rigidbody && !car.GetComponent<SplineWalkerDistance> ()));
		Assert.All (Cars (), car => Assert.Equal (50, Mathf.Abs (car.rigidbody.angularVelocity.x)));
		Vector3 engine = Find ("Engine").transform.position;
		Assert.Null (Find ("Camera_HUD"));
		Do ("wait 2");
		Assert.Equal (engine, Find ("Engine").transform.position);
		Assert.Equal (1, MyInputController.reportcam.transform.localScale.x);
		Assert.True (Find ("derailed_hint_text").GetComponent<AlphaChange> ());
	}

	[Fact]
	public void NoDerailmentOnTheStraightAndAnAlertOnAMilderTurn () {
		// The alert is reached through the HUD's transform, since GameObject.Find returns only
		// active objects and the alert goes off between blinks.
		GameObject alert = Find ("Camera_HUD").transform.FindChild ("derailment_alert").gameObject;
		SplineWalkerDistance.Speed = MyInputController.speed_slider = 16;
		// Seven seconds at speed 16 on the straight from 440 must derail no car.
		Engine ().mDistance = 440;
		Do ("wait 7");
		Assert.All (Cars (), car => Assert.False (car.rigidbody));
		// Slower, the running check ends quietly; then on to the end of the run back.
		SplineWalkerDistance.Speed = MyInputController.speed_slider = 10;
		Do ("wait 4");
		SplineWalkerDistance.Speed = MyInputController.speed_slider = 16;
		Engine ().mDistance = 1000;
		int blinks = 0;
		// Steps 240 single frames and counts each off-to-on change of the alert as a blink.
		// Exactly three blinks must occur, and slowing to 10 after the first must keep every car
		// on the track.
		for (int frame = 0; frame < 30 * 8; frame++) {
			bool was = alert.activeSelf;
			PlayerLoop.Frame ();
			if (!was && alert.activeSelf) blinks++;
			// Warned, the driver slows down and takes the loop.
			if (blinks > 0) SplineWalkerDistance.Speed = MyInputController.speed_slider = 10;
		}
		Assert.Equal (3, blinks);
		Assert.All (Cars (), car => Assert.False (car.rigidbody));
	}

	void Derail () {
		// Ten seconds at speed 16 from 1060 must be enough for the derailment and its report
		// buttons to appear.
		Engine ().mDistance = 1060;
		SplineWalkerDistance.Speed = MyInputController.speed_slider = 16;
		Do ("wait 10");
	}

	[Fact]
	public void TheReportsHomeAndRestartButtons () {
		// A destroyed GameObject tests as false in Unity, so a false old engine and a true new
		// Engine show that restart reloaded level 1. Home after a second derailment goes to level
		// 0.
		Derail ();
		GameObject engine = Find ("Engine");
		Do ("tap restart");
		Assert.Equal (1, Application.loadedLevel);
		Assert.False (engine);
		Assert.True (Engine ());
		Derail ();
		Do ("tap home");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void TheReportCamerasNextAndRestartReloadAndHomeOnlyLogs () {
		// Without a derailment, HomeButton leaves the engine in place, NextButton reloads the
		// scene, and RestartButton reloads level 1.
		GameObject engine = Find ("Engine");
		Do ("tap HomeButton");
		Assert.True (engine);
		Do ("tap NextButton");
		Assert.False (engine);
		engine = Find ("Engine");
		Do ("tap RestartButton");
		Assert.False (engine);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void BackOrEscapeTwiceLeavesTheLevel () {
		// Back leaves for level 0 at once. After the level is loaded again, the first Escape only
		// shows the prompt and the second leaves.
		Do ("tap back");
		Assert.Equal (0, Application.loadedLevel);
		Level ("Location1", "Train3");
		Assert.Contains ("label \"Press Back Again To Exit\"", Do ("key Escape"));
		Do ("key Escape");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void ASingleEscapeDisarmsAfterFourSeconds () {
		// Four seconds after a single Escape the prompt is gone, and the next Escape must not
		// leave level 1.
		Do ("key Escape");
		Assert.DoesNotContain ("Press Back", Do ("wait 4"));
		Do ("key Escape");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void TappingTheSidebarSlidesItOutAndBack () {
		// Each tap slides the sidebar for a second, out to x -56 and then back to x -48.
		Do ("tap sidebar");
		Do ("wait 1");
		Assert.Equal (-56, Find ("sidebar").transform.position.x, 0.4);
		Do ("tap sidebar");
		Do ("wait 1");
		Assert.Equal (-48, Find ("sidebar").transform.position.x, 0.4);
	}
}
