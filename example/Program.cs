// Plays the host's part: builds the game's Start and Play scenes, runs frames and presses buttons from typed commands.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static GameController game;
	public static SceneController scenes;

	public static void Main () {
		Build ();
		Engine.Load ("Start");
		// The loop starts on an empty line, so the state is shown once before any input, and it
		// ends when ReadLine gives null. A blank line runs no command but still prints the state.
		for (string line = ""; line != null; line = Console.ReadLine ()) {
			if (line.Trim () != "") Command (line.Trim ());
			Show ();
		}
	}

	public static void Build () {
		// Each Load clears the objects and runs the builder again, so every load starts with fresh
		// objects and, for Play, sets game and scenes anew.
		Engine.Register ("Start", () => new GameObject ("StartController", typeof (StartController)));
		Engine.Register ("Play", Play);
	}

	static void Play () {
		game = Make<GameController> ("GameController");
		// The last argument is the collider's x length: the pig is 1 long and each vehicle 4. The
		// prefabs are not in Engine.objects, so only their copies get Start, Update and triggers.
		game.PigPrefab = Prefab ("pig", typeof (PigController), 1);
		game.BusPrefab = Prefab ("pig bus", typeof (BusController), 4);
		game.PolicePrefab = Prefab ("police and pig", typeof (PoliceController), 4);
		// The pig walks along z 0; the near and far lanes are 3 and 9 units beside it.
		game.targetStartPig = Point (-50, 0);
		game.targetStartWay1 = Point (40, 3);
		game.targetStartWay2 = Point (40, 9);
		game.startPol1 = Point (40, 3);
		game.startPol2 = Point (40, 9);
		game.scoreText = Make<Text> ("ScoreText");
		scenes = Make<SceneController> ("SceneController");
		scenes.canvasPlay = new GameObject ("CanvasPlay");
		scenes.canvasGameOver = new GameObject ("CanvasGameOver");
		// Neither canvas shows before the scene's first frame.
		scenes.canvasPlay.SetActive (false);
		scenes.canvasGameOver.SetActive (false);
		scenes.TextScore = Make<Text> ("TextScore");
		scenes.TextBest = Make<Text> ("TextBest");
		// Each sound gets an object of its own name, which AudioSource.Play prints.
		foreach (string sound in "Pig Bus Police Jump1 Jump2 Water Die Score".Split (' ')) Make<AudioSource> (sound);
		Boundary ("BoundaryBus", -60);
		Boundary ("BoundaryWater", 30);
		Make<CloudController> ("Cloud1").transform.position = new Vector3 (0, 11, 1);
		Make<CloudController> ("Cloud2").transform.position = new Vector3 (15, 11, 1);
	}

	static T Make<T> (string name) where T : Component { return new GameObject (name, typeof (T)).GetComponent<T> (); }

	static Transform Prefab (string name, Type script, float length) {
		GameObject prefab = Engine.Prefab (new GameObject (name, script, typeof (Animator), typeof (Collider)));
		prefab.GetComponent<Collider> ().size = new Vector3 (length, 1, 1);
		return prefab.transform;
	}

	static Transform Point (float x, float z) {
		Transform point = new GameObject ("Start point").transform;
		point.position = new Vector3 (x, 0, z);
		return point;
	}

	// A wall across every lane at x.
	static void Boundary (string name, float x) {
		Collider wall = Make<Collider> (name);
		// The 30-deep box centred at z 5 reaches from z -10 to 20, so it covers the pig's z 0 and
		// the lanes at 3 and 9.
		wall.transform.position = new Vector3 (x, 0, 5);
		wall.size = new Vector3 (1, 1, 30);
	}

	static bool Showing (bool gameOver) {
		// Outside Play this is false before scenes is read, so it works even before the first Play
		// load, while scenes is still null.
		return Engine.scene == "Play" && (gameOver ? scenes.canvasGameOver : scenes.canvasPlay).activeSelf;
	}

	public static void Command (string line) {
		string[] word = line.Split (' ');
		float seconds;
		// A wait needs exactly two words and a number; anything else goes to the button checks and
		// is reported there. Wait 1 runs 1 / 0.02 = 50 frames.
		if (word[0] == "wait" && word.Length == 2 && float.TryParse (word[1], out seconds)) {
			Engine.Wait (seconds);
			return;
		}
		// Each button works only while its canvas is active: the jumps need the Play canvas, and
		// exit and rate need the game over canvas.
		if (word[0] == "jump1" && Showing (false)) game.Jump1 ();
		else if (word[0] == "jump2" && Showing (false)) game.Jump2 ();
		else if (word[0] == "exit" && Showing (true)) scenes.toStart ();
		else if (word[0] == "rate" && Showing (true)) scenes.toRate ();
		else {
			Console.WriteLine ("no such button here: " + line);
			return;
		}
		// A press is part of a frame.
		Engine.Step ();
	}

	static void Show () {
		Console.WriteLine ("scene " + Engine.scene);
		if (Showing (false)) Console.WriteLine ("canvas Play: score " + game.scoreText.text);
		if (Showing (true)) Console.WriteLine ("canvas GameOver: score " + scenes.TextScore.text + ", best " + scenes.TextBest.text);
		foreach (GameObject go in Engine.objects) {
			// Only spawned copies, named with (Clone), and the clouds are listed.
			if (go.name.EndsWith ("(Clone)") || go.name.StartsWith ("Cloud")) Console.WriteLine ("  " + go.name + " " + go.transform.position);
		}
	}
}
