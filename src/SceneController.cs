using UnityEngine;
using UnityEngine.UI;

public class SceneController : MonoBehaviour {

	//สร้าง Bool ตัวแปรเกมจบ
	public static bool checkGameOver;

	//สร้าง Obj Play
	public GameObject canvasPlay;
	//สร้าง Obj GameOver
	public GameObject canvasGameOver;
	//สร้าง Text Score GameOver
	public Text TextScore;
	//สร้าง Text Best GameOver
	public Text TextBest;

	// Use this for initialization
	void Start () {
		canvasPlay.SetActive (true);
		canvasGameOver.SetActive (false);
		// The static flag would otherwise stay set from the previous round after a scene reload.
		checkGameOver = false;

	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame once the game is over. The best score is kept under the key
		// "highScore", saved here when this round beats it, and is 0 if never saved.
		if (checkGameOver) {
			canvasPlay.SetActive (false);
			canvasGameOver.SetActive (true);

			TextScore.text = "" + GameController.score;
			if (GameController.score > PlayerPrefs.GetInt ("highScore")) {
				PlayerPrefs.SetInt ("highScore", GameController.score);
			}
			TextBest.text = "" + PlayerPrefs.GetInt ("highScore");
		}
	}

	//ฟังก์ชัน ออก
	public void toStart() {
		Application.LoadLevel ("Start");
	}
	//ฟังชันต์ให้คะแนน
	public void toRate() {
		Application.OpenURL ("market://details?id=com.brametra.takeabus");
	}

}
