/*
 * Moves a bus each frame along its local forward axis at the shared GameController.speedBus. A bus
 * that a pig clone has entered plays "isOnBus" while GameController.checkOnBus holds, and the bus
 * destroys itself at BoundaryBus.
 */
using UnityEngine;

public class BusController : MonoBehaviour {
	//สถานะ
	private Animator aniBus;
	public bool checkTrigger;
	// Use this for initialization
	void Start () {
		aniBus = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.checkOnBus) {
			if (checkTrigger) {
				aniBus.SetBool ("isOnBus", true);
			} else {
				aniBus.SetBool ("isOnBus", false);
			}
		} else {
			// When checkOnBus is false the mark is cleared, so a bus stays marked only while the
			// pig-on-bus state holds.
			checkTrigger = false;
		}

		//การเคลื่อนที่
		transform.Translate (Vector3.forward * GameController.speedBus * Time.deltaTime);
	}

	//ตรวจสอบการชนเพื่อ destroy
	void OnTriggerEnter(Collider myCol) {
		if (myCol.gameObject.name == "pig(Clone)") {
			checkTrigger = true;
		}

		if (myCol.gameObject.name == "BoundaryBus") {
			Destroy (this.gameObject);
		}
	}

}
