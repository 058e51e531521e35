/*
 * Runs a round of play. Start launches endless coroutines that spawn buses on two lanes and police
 * cars on two lanes, each after random delays. Update spawns a pig whenever checkSpawnPig is
 * raised and copies the static score into the UI text. Speeds, flags and score are static, so the
 * bus, police, pig and scene controllers read and write them directly. Each spawn overwrites the
 * shared speed, so all vehicles of one kind move at the speed of the newest spawn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Units per second, read every frame by each live bus, police car or pig.
	/// </summary>
	public static float speedBus = 0;
	public static float speedPig = 0;
	public static float speedPolice = 0;

	public static bool checkJump;
	public static bool checkSpawnPig;
	/// <summary>
	/// Set by PigController on a bus hit, and read by BusController to drive its animation.
	/// </summary>
	public static bool checkOnBus;
	public static bool checkOnPol;

	//สร้างรถบัส
	public  Transform BusPrefab;
	public  Transform busClone;
	public Transform targetStartWay1;
	public Transform targetStartWay2;
	//สร้างรถตำรวจ
	public  Transform PolicePrefab;
	public  Transform policeClone;
	public Transform startPol1;
	public Transform startPol2;
	//สร้างหมู
	public  Transform PigPrefab;
	public Transform pigClone;
	public  Transform targetStartPig;
	//สร้าง Text
	public Text scoreText;
	/// <summary>
	/// Reset in Start, raised by PigController for each scored bus landing, and shown by
	/// SceneController on game over.
	/// </summary>
	public static int score;

	// Use this for initialization
	void Start () {
		//สร้างรถบัส
		StartCoroutine (SpawnBus1 ());
		StartCoroutine (SpawnBus2 ());

		//สร้างรถตำรวจ
		StartCoroutine (SpawnPol1 ());
		StartCoroutine (SpawnPol2 ());

		//สร้างหมู
		checkSpawnPig = true;

		//ตัวคะแนน
		score = 0;
	}
	
	// Update is called once per frame
	void Update () {
		//สร้างหมู
		if (checkSpawnPig) {
			speedPig = Random.Range (3f, 6f);
			// The flag is cleared right after, and only a scored landing raises it again, so a new
			// pig appears only after the previous one is destroyed that way.
			pigClone = Instantiate (PigPrefab, targetStartPig.position, Quaternion.identity) as Transform;
			pigClone.transform.localRotation = Quaternion.Euler(0, 90, 0);
			checkSpawnPig = false;
			GameObject.Find ("Pig").audio.Play ();
		}

		//อัพเดพตัวคะแนน
		scoreText.text = "" + score;
	}

	IEnumerator SpawnBus1() {
		while(true) {
			speedBus = Random.Range(8f, 12f);
			busClone = Instantiate(BusPrefab, targetStartWay1.position, Quaternion.identity) as Transform;
			busClone.transform.localRotation = Quaternion.Euler(0, 270, 0);
			yield return new WaitForSeconds(Random.Range(5f, 7f));
		}
	}
	
	IEnumerator SpawnBus2() {
		// The first spawn on this lane comes 4 seconds after the first lane's.
		yield return new WaitForSeconds(4);
		while (true) {
			speedBus = Random.Range (12f, 15f);
			busClone = Instantiate (BusPrefab, targetStartWay2.position, Quaternion.identity) as Transform;
			busClone.transform.localRotation = Quaternion.Euler (0, 270, 0);
			yield return new WaitForSeconds (Random.Range (7f, 12f));
			GameObject.Find ("Bus").audio.Play ();
		}
	}

	IEnumerator SpawnPol1(){
		// Police cars first appear 10 seconds in on this lane and 20 seconds in on the other.
		yield return new WaitForSeconds (10);
		while (true) {
			speedPolice = Random.Range (10f, 13f);
			policeClone = Instantiate (PolicePrefab, startPol1.position, Quaternion.identity) as Transform;
			policeClone.transform.localRotation = Quaternion.Euler (0, 90, 0);
			yield return new WaitForSeconds (Random.Range (20f, 25f));
			GameObject.Find ("Police").audio.Play ();
		}
	}
	IEnumerator SpawnPol2(){
		yield return new WaitForSeconds (20);
		while (true) {
			speedPolice = Random.Range (13f, 15f);
			policeClone = Instantiate (PolicePrefab, startPol2.position, Quaternion.identity) as Transform;
			policeClone.transform.localRotation = Quaternion.Euler (0, 90, 0);
			yield return new WaitForSeconds (Random.Range (20f, 22f));
			GameObject.Find ("Police").audio.Play ();
		}

	}

	//กดกระโดด
	public void Jump1() {
		checkJump = true;
		// Translate works in the pig's local space, so the pig shifts sideways to its forward run.
		// Jump2 shifts it 9 units instead of 3.
		pigClone.transform.Translate (Vector3.left * 3f);
		GameObject.Find ("Jump1").audio.Play ();
	}
	public void Jump2() {
		checkJump = true;
		pigClone.transform.Translate (Vector3.left * 9f);
		GameObject.Find ("Jump2").audio.Play ();
	}
}
