/*
 * Drives the game through Program.Build, Program.Command and Engine, stepping 0.02 second frames
 * and checking objects, texts and the game's static state. Each test opens with Play, which loads
 * the Play scene and runs one frame. Until steps frames until a condition holds or a cap runs out.
 * Board and Die bring the pig into a scored or a lost state, and later tests build on those
 * states.
 */
using System;
using UnityEngine;
using Xunit;

// Engine state is static: the tests stay in one class, which xunit runs one at a time.
public class GameTests {
	static GameObject Find (string name) { return Engine.objects.Find (go => go.name == name); }
	static Vector3 PigAt () { return Find ("pig(Clone)").transform.position; }
	static bool BusIn (float lane) { return Engine.objects.Exists (go => go.name == "pig bus(Clone)" && go.transform.position.z == lane); }

	static bool Until (Func<bool> done) {
		// 2500 frames are 50 seconds of game time; the final check tells a met condition from a
		// timeout.
		for (int i = 0; i < 2500 && !done (); i++) Engine.Step ();
		return done ();
	}

	static void Play () {
		Program.Build ();
		Engine.Load ("Play");
		// This one frame runs every script's Start and its first Update.
		Engine.Step ();
	}

	// Jumps the pig onto the back half of the next bus coming along the near lane.
	static GameObject Board () {
		float x = PigAt ().x;
		GameObject bus = Engine.objects.Find (go => go.name == "pig bus(Clone)" && go.transform.position.z == 3 && go.transform.position.x > x);
		// Vehicles drive toward negative x, so a bus's back is its +x end; with the bus 4 long, a
		// pig 0.5 or more past its centre is over the back half.
		Assert.True (Until (() => PigAt ().x - bus.transform.position.x >= 0.5f));
		Program.Command ("jump1");
		Engine.Step ();
		return bus;
	}

	// Jumps the pig into the near lane ahead of the buses, whose front then hits it.
	static void Die () {
		Program.Command ("jump1");
		Assert.True (Until (() => Program.scenes.canvasGameOver.activeSelf));
	}

	[Fact]
	public void StartShowsForOneSecondThenPlayLoads () {
		Program.Build ();
		Engine.Load ("Start");
		Engine.Wait (0.9f);
		Assert.Equal ("Start", Engine.scene);
		// 0.9 s is 45 frames and still Start; 0.2 s more, 55 frames in all, is past the switch.
		Engine.Wait (0.2f);
		Assert.Equal ("Play", Engine.scene);
	}

	[Fact]
	public void RoundStartsAndVehiclesComeInTurn () {
		Play ();
		Assert.Equal (0, GameController.score);
		Assert.Single (Engine.objects, go => go.name == "pig(Clone)");
		Assert.Equal (Program.game.targetStartPig.position, PigAt ());
		Assert.InRange (GameController.speedPig, 3, 6);
		// After 195 frames a bus is in the near lane only; 10 frames later there is one in the far
		// lane too.
		Engine.Wait (3.9f);
		Assert.True (BusIn (3) && !BusIn (9));
		Engine.Wait (0.2f);
		Assert.True (BusIn (9));
		Engine.Wait (5.8f);
		Assert.Null (Find ("police and pig(Clone)"));
		Engine.Wait (0.2f);
		Assert.NotNull (Find ("police and pig(Clone)"));
		GameController.score = 7;
		Engine.Step ();
		Assert.Equal ("7", Program.game.scoreText.text);
	}

	[Fact]
	public void JumpsMoveThePigIntoTheLanes () {
		Play ();
		float z = PigAt ().z;
		Program.Command ("jump1");
		// The last argument is decimal places; each jump moves the pig from where it stands, 3 and
		// then 9 more.
		Assert.Equal (z + 3, PigAt ().z, 3);
		Program.Command ("jump2");
		Assert.Equal (z + 12, PigAt ().z, 3);
	}

	[Fact]
	public void PigOnTheBackOfABusScores () {
		Play ();
		GameObject pig = Find ("pig(Clone)");
		GameObject bus = Board ();
		Assert.Equal (1, GameController.score);
		Assert.DoesNotContain (pig, Engine.objects);
		Assert.Equal (Program.game.targetStartPig.position.x, PigAt ().x, 1);
		Assert.True (bus.GetComponent<Animator> ().GetBool ("isOnBus"));
	}

	[Fact]
	public void PigHitByTheFrontOfABusDies () {
		Play ();
		GameObject pig = Find ("pig(Clone)");
		Die ();
		Assert.True (pig.GetComponent<Animator> ().GetBool ("isDie"));
		Assert.Equal (0, GameController.score);
	}

	[Fact]
	public void PigReachingTheWaterEndsTheRound () {
		Play ();
		Assert.True (Until (() => SceneController.checkGameOver));
		Assert.Null (Find ("pig(Clone)"));
	}

	[Fact]
	public void PoliceCarCatchesThePig () {
		Play ();
		GameObject police = null;
		Assert.True (Until (() => (police = Find ("police and pig(Clone)")) != null));
		// This waits until the car's centre is less than 1 unit past the pig's x; boxes 4 and 1
		// long overlap in x while their centres are under 2.5 apart.
		Assert.True (Until (() => PigAt ().x - police.transform.position.x > -1));
		Program.Command ("jump1");
		Engine.Step ();
		Assert.True (SceneController.checkGameOver);
		Assert.True (police.GetComponent<Animator> ().GetBool ("isCatch"));
	}

	[Fact]
	public void VehiclesDriveAlongTheRoadAndLeaveAtTheBoundary () {
		Play ();
		foreach (string name in new[] { "pig bus(Clone)", "police and pig(Clone)" }) {
			GameObject car = null;
			Assert.True (Until (() => (car = Find (name)) != null));
			Vector3 from = car.transform.position;
			Engine.Step ();
			Assert.True (car.transform.position.x < from.x);
			Assert.True (Until (() => !Engine.objects.Contains (car)));
			// The 1-wide boundary at -60 meets a 4-long car once the car's centre is below -57.5,
			// so a removed car lies past -55.
			Assert.True (car.transform.position.x < -55);
		}
	}

	[Fact]
	public void CloudTurnsBackPastEitherEnd () {
		Play ();
		Transform cloud = Find ("Cloud1").transform;
		Assert.True (Until (() => cloud.position.x < -19));
		Assert.True (Until (() => cloud.position.x > 29));
		Assert.True (Until (() => cloud.position.x < -19));
	}

	[Fact]
	public void GameOverScreenShowsScoreAndBest () {
		Play ();
		Board ();
		Die ();
		Assert.False (Program.scenes.canvasPlay.activeSelf);
		Assert.Equal ("1", Program.scenes.TextScore.text);
		// PlayerPrefs is kept for the whole process, so a best from an earlier test can stand
		// above this round's 1.
		Assert.Equal ("" + PlayerPrefs.GetInt ("highScore"), Program.scenes.TextBest.text);
	}

	[Fact]
	public void ExitStartsANewRound () {
		Play ();
		Die ();
		Program.Command ("exit");
		Assert.Equal ("Start", Engine.scene);
		Engine.Wait (1.1f);
		Assert.Equal ("Play", Engine.scene);
		Assert.Equal (0, GameController.score);
		Assert.False (SceneController.checkGameOver);
		Assert.True (Program.scenes.canvasPlay.activeSelf);
	}

	[Fact]
	public void BestScoreIsKeptAcrossRounds () {
		Play ();
		Board ();
		Board ();
		Die ();
		Program.Command ("exit");
		Engine.Wait (1.1f);
		Board ();
		Die ();
		Assert.Equal ("1", Program.scenes.TextScore.text);
		// Two boards make 2 in the first round; the second round starts again from 0 and scores 1.
		Assert.Equal ("2", Program.scenes.TextBest.text);
	}

	[Fact]
	public void RateOpensTheStorePage () {
		Play ();
		Die ();
		Program.Command ("rate");
		Assert.StartsWith ("market://details?id=", Engine.url);
	}
}
