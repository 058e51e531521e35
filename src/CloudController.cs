using UnityEngine;

public class CloudController : MonoBehaviour {

	private Vector3 newPositon;
	private Vector3 positionA = new Vector3 (-20, 11, 1);
	private Vector3 positionB = new Vector3 (30, 11, 1);
	private float speedCloud = 0.5f;

	// Use this for initialization
	void Start () {
		newPositon = positionA;
	}
	
	// Update is called once per frame
	void Update () {
		//เงื่อนไข
		if (transform.position.x < -19) {
			newPositon = positionB;
		}
		if (transform.position.x > 29) {
			newPositon = positionA;
		}

		//การเคลื่อนที่
		transform.position = Vector3.Lerp (transform.position, newPositon, speedCloud * Time.deltaTime);
	}
}
