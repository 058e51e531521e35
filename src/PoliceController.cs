/*
 * Works like the bus logic for police cars. Each car moves along its negative local forward axis
 * at the shared speedPolice. It marks itself when a pig clone enters, and plays "isCatch" only
 * while GameController.checkOnPol is set.
 */
using UnityEngine;

public class PoliceController : MonoBehaviour {

	private Animator aniPolice;
	//สถานะ
	public bool checkTriggerPol;

	// Use this for initialization
	void Start () {
		aniPolice = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameController.checkOnPol) {
			if (checkTriggerPol) {
				aniPolice.SetBool ("isCatch", true);
			} else {
				aniPolice.SetBool ("isCatch", false);
			}
		} else {
			checkTriggerPol = false;
		}
		//เคลื่อนที่
		transform.Translate (-Vector3.forward * GameController.speedPolice * Time.deltaTime);
	}

	//ตรวจสอบการชน
	void OnTriggerEnter(Collider myCol){
		if (myCol.gameObject.name == "pig(Clone)") {
			checkTriggerPol = true;
		}
		if (myCol.gameObject.name == "BoundaryBus") {
			Destroy (this.gameObject);
		}
	}
}
