/*
 * Spawns enemies at this object's position while StageControl reports play: one flanObj per flan
 * countdown when popFlan is set, and four timed waves drawn from enemyObj while the stage time is
 * above zero. Update counts both timers down with Time.deltaTime. The wave timer starts at
 * defaultWaitTime and restarts at INTERVAL_TIME after each wave. A cloudObj instance is spawned
 * before each wave's enemies. A roll of 0 to 99 picks each enemy's prefab and name suffix, and the
 * roll is pushed into the suffixed range when Combo.allPang is high while CommonControl.getPower()
 * is low.
 */
using UnityEngine;

public class PopEnemyEX2 : MonoBehaviour {
	/// <summary>
	/// When true, Update also spawns flanObj on its own timer, independent of the wave count and
	/// the stage time.
	/// </summary>
	public bool popFlan;
	public GameObject flanObj;
	/// <summary>
	/// Seconds before the first wave; Start copies it into waitPopTime.
	/// </summary>
	public float defaultWaitTime;
	/// <summary>
	/// Countdown to the next wave, reduced only in frames where play is on and the stage time is
	/// positive.
	/// </summary>
	private float waitPopTime;

	/// <summary>
	/// Seconds before the first flanObj spawn; the field then serves as the running countdown and
	/// is refilled from FLAN_INTERVAL_TIME, so the inspector value only sets the first delay.
	/// </summary>
	public float flanWaitTime = 5;
	public float FLAN_INTERVAL_TIME = 10;

	//敵
	public GameObject[] enemyObj = new GameObject[6];
	/// <summary>
	/// Camera object whose StageControl component is queried every frame.
	/// </summary>
	private GameObject	stageControl;
	private GameObject	pausableObj;

	//敵を出現させる時間間隔
	public float INTERVAL_TIME = 10;
	//敵が出現した数のカウント
	private int popCount = 0;

	//雲Obj
	public GameObject cloudObj;

	// Use this for initialization
	void Start () {
		// Either camera name is accepted; Update calls GetComponent on the result without a check,
		// so one of the two must exist in the scene.
		stageControl = GameObject.Find("MainCamera");
		if (stageControl == null) {
			stageControl = GameObject.Find("Main Camera");
		}

		// Spawned enemies are reparented under this object's transform, and its Pausable component
		// takes the super-pausing registrations.
		pausableObj = GameObject.Find("PausableObject");

		waitPopTime = defaultWaitTime;
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing counts down while StageControl reports no play, so both timers hold their values
		// until play resumes.
		if (stageControl.GetComponent<StageControl> ().getPlaying ()) {
			if (popFlan) {
				// The flan timer keeps running even after the stage time reaches zero.
				flanWaitTime -= Time.deltaTime;
				if (flanWaitTime <= 0) {
					GameObject g = (GameObject)Instantiate (cloudObj,
						gameObject.transform.position,
						Quaternion.identity
					);

					// Super-pausing registration is only done for Sakuya while
					// StageControl.isSuper is set; the same check follows every spawn in these
					// spawners.
					if (Common.getCurrentCharacter () == Common.SAKUYA) {
						if (StageControl.isSuper) {
							pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (g);
						}
					}

					// The flanObj instance is parented under PausableObject like the wave enemies.
					g = (GameObject)Instantiate (flanObj,
						gameObject.transform.position,
						Quaternion.identity
					);

					g.transform.parent = pausableObj.transform;

					if (Common.getCurrentCharacter () == Common.SAKUYA) {
						if (StageControl.isSuper) {
							pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (g);
						}
					}

					// Refilling only after a spawn gives one flanObj per interval, e.g. at 5 s and
					// then every 10 s with the default values.
					flanWaitTime = FLAN_INTERVAL_TIME;
				}
			}

			// Waves are released only while getTime() is above zero.
			if (stageControl.GetComponent<StageControl> ().getTime () > 0) {
				waitPopTime -= Time.deltaTime;
				if (waitPopTime <= 0) {

					//乱数の取得
					int randomNum1 = Random.Range (0, 100);
					// Random.Range with int bounds returns 0 to 99, so the bands below cover every
					// roll and g is always replaced by an enemy.
					int randomNum2 = Random.Range (0, 100);

					int packStage = 0;

					//ボス戦が始まっていたら敵を出現させる処理を終了する
					if (popCount >= 4) {
						// waitPopTime stays at or below zero here, so from the fifth expiry on,
						// every frame draws two rolls and returns; only waves with popCount 0 to 3
						// ever spawn.
						return;
					}

					// Waves 3 and 4 take enemyObj 2 and 3 instead of 0 and 1; only indices 0 to 3
					// are used in this spawner.
					if (popCount >= 2) {
						packStage = 2;
					}

					//ポップ音をならす
					GameObject g = (GameObject)Instantiate(cloudObj,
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

					// Even counts (waves 1 and 3) spawn one enemy whose type and suffix both come
					// from randomNum1; odd counts spawn one enemy of each type.
					if (popCount == 0 || popCount % 2 == 0) {
						//パワーが2以下で割合を調整
						if(Combo.allPang >= 20 && CommonControl.getPower() <= 1 && (0 <= randomNum1 && randomNum1 <= 79)){
							// Only regular rolls (0 to 79) are moved, and always to 80, the first
							// suffixed band; e.g. allPang 25, power 1 and roll 50 give
							// enemyObj[packStage] named with _P instead of a plain type B enemy.
							randomNum1 = 80;
						}
						if(Combo.allPang >= 40 && CommonControl.getPower() <= 2 && (0 <= randomNum1 && randomNum1 <= 79)){
							randomNum1 = 80;
						}

						// Bands: 40% plain A, 40% plain B, 6% each of A and B with _P, 2% each
						// with _B, 2% A with _I and 2% B with _S; a variant uses the same prefab
						// as the plain enemy and differs only by its name suffix.
						if (0 <= randomNum1 && randomNum1 <= 39) {
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
						} else if (40 <= randomNum1 && randomNum1 <= 79) {
							g = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
						} else if (80 <= randomNum1 && randomNum1 <= 85) {
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							g.name += "_P";
						} else if (86 <= randomNum1 && randomNum1 <= 91) {
							g = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							g.name += "_P";
						} else if (92 <= randomNum1 && randomNum1 <= 93) {
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							g.name += "_B";
						} else if (94 <= randomNum1 && randomNum1 <= 95) {
							g = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							g.name += "_B";
						} else if (96 <= randomNum1 && randomNum1 <= 97) {
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							g.name += "_I";
						} else if (98 <= randomNum1 && randomNum1 <= 99) {
							g = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							g.name += "_S";
						}
					} else {
						//ポップ音をならす
						GameObject g2 = (GameObject)Instantiate(cloudObj,
							gameObject.transform.position,
							Quaternion.identity
						);

						//ポップしたモブ敵をPausableObjectの子にする
						if (g2 != null) {
							// The odd wave's second cloud gets the same parenting and registration
							// as the first.
							g2.transform.parent = pausableObj.transform;

							if (Common.getCurrentCharacter () == Common.SAKUYA) {
								if (StageControl.isSuper) {
									pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (g2);
								}
							}
						}

						//パワーが2以下で割合を調整
						if(Combo.allPang >= 20 && CommonControl.getPower() <= 1 && (0 <= randomNum1 && randomNum1 <= 79)){
							randomNum1 = 80;
						}
						if(Combo.allPang >= 40 && CommonControl.getPower() <= 2 && (0 <= randomNum1 && randomNum1 <= 79)){
							randomNum1 = 80;
						}

						//敵の出現
						if ( 0 <= randomNum1 && randomNum1 <= 79) {
							// In odd waves randomNum1 only picks the suffix of the type A enemy:
							// 80% plain, 12% _P, 4% _B, 2% _I, 2% _S.
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
						} else if (80 <= randomNum1 && randomNum1 <= 91) {
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							g.name += "_P";
						} else if (92 <= randomNum1 && randomNum1 <= 95) {
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							g.name += "_B";
						} else if (96 <= randomNum1 && randomNum1 <= 97) {
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							g.name += "_I";
						} else if (98 <= randomNum1 && randomNum1 <= 99) {
							g = (GameObject)Instantiate (enemyObj [packStage + 0], gameObject.transform.position, Quaternion.identity);
							g.name += "_S";
						}

						// randomNum2 is never boosted, so the type B enemy of an odd wave keeps the
						// plain 80% regular chance.
						if (0 <= randomNum2 && randomNum2 <= 79) {
							g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
						} else if (80 <= randomNum2 && randomNum2 <= 91) {
							g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							g2.name += "_P";
						} else if (92 <= randomNum2 && randomNum2 <= 95) {
							g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							g2.name += "_B";
						} else if (96 <= randomNum2 && randomNum2 <= 97) {
							g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							g2.name += "_I";
						} else if (98 <= randomNum2 && randomNum2 <= 99) {
							g2 = (GameObject)Instantiate (enemyObj [packStage + 1], gameObject.transform.position, Quaternion.identity);
							g2.name += "_S";
						}

						// g2 now holds the type B enemy, so it is parented and registered here
						// rather than at the shared step below.
						if(g2 != null){
							g2.transform.parent = pausableObj.transform;

							if (Common.getCurrentCharacter () == Common.SAKUYA) {
								if (StageControl.isSuper) {
									pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (g2);
								}
							}
						}
					}

					// g holds the type A enemy or the single even-wave enemy here; the cloud it
					// held earlier was already handled.
					if (g != null) {
						g.transform.parent = pausableObj.transform;

						if (Common.getCurrentCharacter () == Common.SAKUYA) {
							if (StageControl.isSuper) {
								pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (g);
							}
						}
					}

					// Every wave, including the fourth, restarts the countdown from INTERVAL_TIME.
					waitPopTime = INTERVAL_TIME;

					//敵が出現した数加算
					popCount++;
				}
			}
		}
	}
}
