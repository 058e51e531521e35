/*
 * Moves the pig forward at GameController.speedPig and resolves its trigger hits. Reaching the
 * water or a police car ends the game. A bus hit either kills the pig or scores, then destroys it
 * and requests a new pig.
 */
using UnityEngine;

public class PigController : MonoBehaviour {

	private Animator aniPig;

	// Use this for initialization
	void Start () {
		aniPig = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		//เคลื่อนที่
		transform.Translate (Vector3.forward * GameController.speedPig * Time.deltaTime);
	
	}

	//ตรวจสอบการชน
	void OnTriggerEnter(Collider myCol){
		if (myCol.gameObject.name == "BoundaryWater") {
			Destroy (this.gameObject);
			SceneController.checkGameOver = true;
			GameObject.Find ("Water").audio.Play ();
		}
				
		if (myCol.gameObject.name == "pig bus(Clone)") {
			// The pig dies only when its x lies strictly within the 3 units below the bus's x.
			// With a bus at x=10, a pig at 8.5 dies, but pigs at 10 or 6 score.
			if ((myCol.transform.position.x - 3f < this.gameObject.transform.position.x) && (this.gameObject.transform.position.x < myCol.transform.position.x)) {
				GameController.checkOnBus = false;
				aniPig.SetBool ("isDie", true);
				GameObject.Find ("Die").audio.Play ();
				SceneController.checkGameOver = true;

			} else {
				GameController.checkOnBus = true;
				// This makes GameController spawn the next pig on its next Update.
				GameController.checkSpawnPig = true;
				Destroy (this.gameObject);
				GameController.score++;
				GameObject.Find ("Score").audio.Play ();
			}
		}

		if (myCol.gameObject.name == "police and pig(Clone)") {
			GameController.checkOnPol = true;
			Destroy (this.gameObject);
			SceneController.checkGameOver = true;
		}
	}
}
