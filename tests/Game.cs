using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the game as the host does; the game's statics outlive a level, so each test starts still.
public abstract class Game {
	protected Game () {
		Application.quit = false;
		SplineWalkerDistance.Speed = 0;
		MyInputController.speed_slider = 0;
		CameraChange.isBraking = false;
		Host.Start ();
	}

	// As the menu loads it: the location, with the train picked.
	protected static void Level (string location, string train) {
		MenuScript.train_name = train;
		Application.LoadLevel (location);
		Do ("wait 0.1");
	}

	protected static string Do (string command) { return Host.Do (command); }
	protected static GameObject Find (string name) { return GameObject.Find (name); }
	protected static SplineWalkerDistance Engine () { return Find ("Engine").GetComponent<SplineWalkerDistance> (); }
}
