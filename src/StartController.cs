/*
 * Loads the "Play" scene through a coroutine one second after this scene starts.
 */
using UnityEngine;
using System.Collections;

public class StartController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (toPlay ());
	}

	IEnumerator toPlay() {
		yield return new WaitForSeconds (1);
		Application.LoadLevel ("Play");
	}
}
