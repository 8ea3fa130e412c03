/*
 * Releases eight timed waves of one enemy each at this object's position while StageControl
 * reports play and positive stage time. Each wave spawns a cloudObj, parented under
 * PausableObject, before its enemy. The wave count picks the prefab pair from enemyObj, a roll of
 * 0 to 99 picks the type and name suffix, and INTERVAL_TIME gives the wait before the next wave.
 */
using UnityEngine;

public class PopEnemyEX4 : MonoBehaviour {
	/// <summary>
	/// Delay before the first wave, copied into waitPopTime by Start.
	/// </summary>
	public float defaultWaitTime;
	/// <summary>
	/// Holds the waits after waves 1 to 7, read as INTERVAL_TIME[popCount - 1], so seven entries
	/// are needed.
	/// </summary>
	public float[] INTERVAL_TIME;
	private float waitPopTime;

	//敵
	public GameObject[] enemyObj = new GameObject[6];
	private GameObject	stageControl;
	private GameObject	pausableObj;

	//敵が出現した数のカウント
	private int popCount = 0;

	//雲Obj
	public GameObject cloudObj;

	private float[,] STARTSPEED1 = new float[,]{
		{-1.0f, 0.0f},
		{0.0f, -1.0f},
		{1.0f, 0.0f},
		{0.0f, 1.0f}
	};
	private float[,] STARTSPEED2 = new float[,]{
		{-1.0f, -1.0f},
		{1.0f, -1.0f},
		{1.0f, 1.0f},
		{-1.0f, 1.0f}
	};

	// Use this for initialization
	void Start () {
		stageControl = GameObject.Find("MainCamera");
		if (stageControl == null) {
			stageControl = GameObject.Find("Main Camera");
		}

		pausableObj = GameObject.Find("PausableObject");

		waitPopTime = defaultWaitTime;
	}

	// Update is called once per frame
	void Update () {
		if (stageControl.GetComponent<StageControl> ().getPlaying () && stageControl.GetComponent<StageControl> ().getTime () > 0) {
			waitPopTime -= Time.deltaTime;
			if (waitPopTime <= 0) {

				//乱数の取得
				int randomNum1 = Random.Range (0, 100);
				int randomNum2 = Random.Range (0, 100);

				int packStage = 0;

				//ボス戦が始まっていたら敵を出現させる処理を終了する
				if (popCount >= 8) {
					// popCount 0 to 7 give eight waves; after that waitPopTime stays at or below
					// zero and every frame returns here.
					return;
				}

				//ポップ音をならす
				GameObject g = (GameObject)Instantiate (cloudObj,
					gameObject.transform.position,
					Quaternion.identity
				);

				//ポップしたモブ敵をPausableObjectの子にする
				if (g != null) {
					g.transform.parent = pausableObj.transform;

					if (Common.getCurrentCharacter () == Common.SAKUYA) {
						if (StageControl.isSuper) {
							pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (g);
						}
					}
				}

				//生成する敵を決める
				packStage = 0;

				// Waves 1 to 4 use enemyObj 0 and 1, waves 5 and 6 use 2 and 3, and waves 7 and 8
				// use 4 and 5.
				if (popCount < 4) {
					packStage = 0;
				} else if (popCount == 4 || popCount == 5) {
					packStage = 2;
				} else {
					packStage = 4;
				}

				//パワーが2以下で割合を調整
				if(Combo.allPang >= 20 && CommonControl.getPower() <= 1 && (0 <= randomNum2 && randomNum2 <= 79)){
					// When Combo.allPang reaches 20 with power at most 1, or 40 with power at most
					// 2, a regular roll becomes 80; e.g. allPang 45, power 2 and roll 10 give
					// enemyObj[packStage] named with _P.
					randomNum2 = 80;
				}
				if(Combo.allPang >= 40 && CommonControl.getPower() <= 2 && (0 <= randomNum2 && randomNum2 <= 79)){
					randomNum2 = 80;
				}

				GameObject g2 = null;

				// Bands: 40% plain A, 40% plain B, 6% each with _P, 2% each with _B, 2% A with _I
				// and 2% B with _S.
				if (0 <= randomNum2 && randomNum2 <= 39) {
					g2 = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
				} else if (40 <= randomNum2 && randomNum2 <= 79) {
					g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
				} else if (80 <= randomNum2 && randomNum2 <= 85) {
					g2 = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
					g2.name += "_P";
				} else if (86 <= randomNum2 && randomNum2 <= 91) {
					g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
					g2.name += "_P";
				} else if (92 <= randomNum2 && randomNum2 <= 93) {
					g2 = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
					g2.name += "_B";
				} else if (94 <= randomNum2 && randomNum2 <= 95) {
					g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
					g2.name += "_B";
				} else if (96 <= randomNum2 && randomNum2 <= 97) {
					g2 = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
					g2.name += "_I";
				} else if (98 <= randomNum2 && randomNum2 <= 99) {
					g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
					g2.name += "_S";
				}

				// The enemy gets the same parenting and Sakuya super-pause registration as the
				// cloud.
				if (g2 != null) {
					g2.transform.parent = pausableObj.transform;

					if (Common.getCurrentCharacter () == Common.SAKUYA) {
						if (StageControl.isSuper) {
							pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (g2);
						}
					}
				}

				popCount++;

				// After the eighth wave popCount is 8 and the timer is not refilled, so the check
				// above stops further waves.
				if (popCount <= 7) {
					waitPopTime = INTERVAL_TIME [popCount - 1];
				}
			}
		}
	}
}
