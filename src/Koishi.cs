/*
 * Moves a character along its MyBezier path once the stage is playing, fires flowers, and closes
 * in on the player late in the stage. The first playing frame starts the Bezier motion a single
 * time. From 40 seconds left, it stops that motion and steps 0.01 units per frame toward the
 * player's back object, a step not scaled by frame time. While playing, every 0.2 seconds it
 * spawns the next of three flower prefabs near itself, in turn, under the PausableObject.
 */
using UnityEngine;

/**
 * こいし
 */
public class Koishi : MonoBehaviour {
	// 花を飛ばす間隔
	private const float ROSE_WAIT_TIME = 0.2f;
	
	// StageControl
	private GameObject stageControl;
	
	// BEZIER移動を開始した
	private bool oneTimeEnded = false;
	
	// 次に花を飛ばすまでの時間
	private float waitTime;
	
	// 飛ばす花のリストのインデックス
	private int roseNum = 0;
	
	// PausableObject
	private GameObject pausableObj;
	
	// 自機
	private GameObject playerObj;
	
	// 花
	public GameObject[] flowers = new GameObject[3];
	
	// Use this for initialization
	void Start () {
		// StageControlを取得
		stageControl = GameObject.Find("MainCamera");
		// Resultシーンだと、Main Cameraになる
		if (stageControl == null) {
			stageControl = GameObject.Find("Main Camera");
		}
		
		// PausableObjectを取得
		pausableObj = GameObject.Find ("PausableObject");
		
		// プレイヤー
		int character = Common.getCurrentCharacter ();
		if (character == Common.REIMU) {
			playerObj = GameObject.Find("Reimu_Back");
		} else if (character == Common.MARISA) {
			playerObj = GameObject.Find("Marisa_Back");
		} else if (character == Common.YOUMU) {
			playerObj = GameObject.Find("Youmu_Back");
		} else if (character == Common.SAKUYA) {
			playerObj = GameObject.Find("Sakuya_Back");
		}

		waitTime = ROSE_WAIT_TIME;
	}
	
	// Update is called once per frame
	void Update () {
		// ゲーム開始
		if (stageControl.GetComponent<StageControl>().getPlaying() && !oneTimeEnded) {
			// BEZIERを開始
			gameObject.GetComponent<MyBezier> ().setMove (true);
			// Set so the Bezier start runs only once, even though getPlaying stays true on later
			// frames.
			oneTimeEnded = true;
		} 
		// 残り時間が40秒以下になったとき
		if (stageControl.GetComponent<StageControl>().getTime () <= 40f) {
			// BEZIERを中止
			gameObject.GetComponent<MyBezier> ().setMove (false);
			// 自機へ近付く
			gameObject.transform.position = Vector2.MoveTowards (gameObject.transform.position, playerObj.transform.position, 0.01f);
		}
			
		// ゲーム開始
		if (stageControl.GetComponent<StageControl>().getPlaying()) {
			// 時間経過
			waitTime -= Time.deltaTime;

			// 花飛ばし
			if (waitTime <= 0.0f) {
				// 花（少し横の位置からランダムに飛ばす）
				Vector2 pos = new Vector2 (gameObject.transform.position.x + Random.Range(-1f, 1f),
					gameObject.transform.position.y + Random.Range(-1f, 1f));
				// The flower appears up to 1 unit off on each axis from this object.
				GameObject obj = (GameObject)Instantiate(flowers[roseNum], pos, Quaternion.identity);
				obj.transform.parent = pausableObj.transform;

				// 次に飛ばす花（循環させる）
				if (roseNum == 2){
					roseNum = 0;
				} else {
					roseNum++;
				}

				// サクヤが特技発動中
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					// サクヤの時止めリストに追加
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(obj);
				}

				// Reset to the full interval rather than carrying over any overshoot, so at 60
				// frames per second a flower comes about every 12 frames.
				waitTime = ROSE_WAIT_TIME;
			}
		}
	}
	
	//弾に当たったとき
	void OnTriggerEnter2D(Collider2D c) {
		
	}
}
