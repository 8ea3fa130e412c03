/*
 * Releases timed waves of five enemies at this object's position while StageControl reports play
 * and positive stage time. Each wave draws five rolls of 0 to 99 and spawns one cloudObj. It fills
 * a local array of five enemies, then a second pass parents them under PausableObject and
 * registers them with Pausable during Sakuya's StageControl.isSuper. Slots 0 to 3 get boss-stage
 * mode and a start speed through kedama. The wait before the next wave is read from INTERVAL_TIME
 * by wave count.
 */
using UnityEngine;

/// <summary>
/// Spawns six waves of five enemies each; the first four move out in set start directions, the
/// fifth comes from enemyObj 2 and 3, or 4 and 5 from wave 4 on.
/// </summary>
public class PopEnemyEX31 : MonoBehaviour {
	/// <summary>
	/// Delay before the first wave, copied into waitPopTime by Start.
	/// </summary>
	public float defaultWaitTime;
	/// <summary>
	/// Entry k is the wait after wave k + 1, and entries 0 to 4 are read, so at least five are
	/// needed.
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

	//敵の出現にかかるスピード
	private float[,] STARTSPEED1 = new float[,]{
		{-1.0f, 0.0f},
		{0.0f, -1.0f},
		{1.0f, 0.0f},
		{0.0f, 1.0f}
	};
	/// <summary>
	/// Used from wave 4 on: the four diagonals, in the same index order.
	/// </summary>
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
		// Both gates must hold, so the countdown stops when play stops or when the stage time runs
		// out.
		if (stageControl.GetComponent<StageControl> ().getPlaying () && stageControl.GetComponent<StageControl> ().getTime () > 0) {
			waitPopTime -= Time.deltaTime;
			if (waitPopTime <= 0) {
				GameObject g = null;
				GameObject[] enemys = new GameObject[5];

				//乱数の取得
				int[] randomNums = new int[5];
				// Rolls are drawn before the popCount check, so frames after the last wave still
				// draw five random numbers each.
				for(int i=0; i<5; i++){
					randomNums [i] = Random.Range (0, 100);
				}

				int packStage = 0;

				//ボス戦が始まっていたら敵を出現させる処理を終了する
				if (popCount >= 6) {
					// After the sixth wave popCount is 6 and waitPopTime is left at or below zero,
					// so every later frame ends here.
					return;
				}

				//ポップ音をならす
				g = (GameObject)Instantiate (cloudObj,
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

				// Slots 0 to 3 always use enemyObj 0 and 1; slot 4 uses the pair chosen below.
				for (int i = 0; i < 5; i++) {

					//最後のポイントで
					if (i == 4) {
						if (popCount >= 3) {
							packStage = 4;
						} else {
							packStage = 2;
						}

						// Every slot uses the same bands: 40% plain A, 40% plain B, 6% each with
						// _P, 2% each with _B, 2% A with _I and 2% B with _S; this spawner has no
						// power-based boost.
						if (0 <= randomNums [i] && randomNums [i] <= 39) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
						} else if (40 <= randomNums [i] && randomNums [i] <= 79) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
						} else if (80 <= randomNums [i] && randomNums [i] <= 85) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_P";
						} else if (86 <= randomNums [i] && randomNums [i] <= 91) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_P";
						} else if (92 <= randomNums [i] && randomNums [i] <= 93) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_B";
						} else if (94 <= randomNums [i] && randomNums [i] <= 95) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_B";
						} else if (96 <= randomNums [i] && randomNums [i] <= 97) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_I";
						} else if (98 <= randomNums [i] && randomNums [i] <= 99) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_S";
						}
					}else{
						packStage = 0;
						if (0 <= randomNums [i] && randomNums [i] <= 39) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
						} else if (40 <= randomNums [i] && randomNums [i] <= 79) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
						} else if (80 <= randomNums [i] && randomNums [i] <= 85) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_P";
						} else if (86 <= randomNums [i] && randomNums [i] <= 91) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_P";
						} else if (92 <= randomNums [i] && randomNums [i] <= 93) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_B";
						} else if (94 <= randomNums [i] && randomNums [i] <= 95) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_B";
						} else if (96 <= randomNums [i] && randomNums [i] <= 97) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_I";
						} else if (98 <= randomNums [i] && randomNums [i] <= 99) {
							enemys [i] = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							enemys [i].name += "_S";
						}

						// Only slots 0 to 3 get these calls, so enemyObj 0 and 1 must carry a
						// kedama component; otherwise GetComponent returns null and the call
						// throws.
						if (enemys [i] != null) {
							enemys [i].GetComponent<kedama> ().setBossStage (true);

							// Slot i takes row i of the table; e.g. slot 1 starts at (0, -1) in
							// wave 2 (popCount 1) and at (1, -1) in wave 5 (popCount 4).
							if (popCount >= 3) {
								enemys [i].GetComponent<kedama> ().setStartSpeed (STARTSPEED2 [i, 0], STARTSPEED2 [i, 1]);
							} else {
								enemys [i].GetComponent<kedama> ().setStartSpeed (STARTSPEED1 [i, 0], STARTSPEED1 [i, 1]);
							}
						}
					}
				}

				// Parenting happens only after all five enemies exist, and it covers slot 4 as
				// well.
				for (int i = 0; i < 5; i++) {
					if (enemys[i] != null) {
						enemys [i].transform.parent = pausableObj.transform;

						if (Common.getCurrentCharacter () == Common.SAKUYA) {
							if (StageControl.isSuper) {
								pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (enemys [i]);
							}
						}
					}
				}

				//敵が出現した数加算
				popCount++;

				if (popCount <= 5) {
					// After wave 1, popCount is 1 and INTERVAL_TIME[0] is used; after wave 5 it is
					// INTERVAL_TIME[4]; after wave 6 popCount is 6, nothing is refilled, and the
					// next frame returns early.
					waitPopTime = INTERVAL_TIME [popCount - 1];
				}
			}
		}
	}
}
