/*
 * Drives the player each frame: per-character timers run down, input becomes a movement direction
 * that Move resolves against bricks and stage bounds, and the Z and X keys spawn shots or start a
 * spell card. Movement is skipped while Marisa's spark delay or the sukima delay is running, and
 * shot and spell input are read only once sukimaDelay has run out. Shot limits come from the count
 * of "shot"-tagged objects and CommonControl.getPower(). Spawned objects are parented under the
 * object found as "PausableObject". Trigger callbacks collect items and set the ladder flag, which
 * Update reads to switch gravity and vertical input.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	// キャラ特有の値、定数
	private int[] moveValue = { 5, 7, 4, 6 };	// キャラの移動速度【霊夢：5, 魔理沙：7 妖夢：4, ノー住職：6】
	/// <summary>
	/// Update counts shotDelay down from this value and fires when it reaches SAKUYA_SUPER_DELAY
	/// (0.2), so Youmu's shot leaves about 0.6 s after the key press.
	/// </summary>
	private const float YOUMU_SHOT_DELAY = 0.8f;	// 妖夢射撃の溜め時間
	private const float MARISA_MASPA_DELAY = 1f;	// マスパーディレイ
	private const float SAKUYA_SUPER_DELAY = 0.2f;	// ノー住職のスペカ発射間隔
	/// <summary>
	/// After setSukima turns the pass-through state off, movement and all shot and spell input are
	/// blocked for this many seconds.
	/// </summary>
	private const float SUKIMA_DELAY = 0.5f;   // 透過後再接触までのディレイ

	private const int REIMU = 0;		// 霊夢
	private const int MARISA = 1;		// 魔理沙
	private const int YOUMU = 2;		// 妖夢
	private const int SAKUYA = 3;		// ノー住職
	
	// 弾
	public GameObject bullet;

	// Animator
	Animator anim;

	// はしごフラグ
	bool isLadder = false;

	// スペカ判定情報
	public GameObject spellCard;

	// 剣撃
	public GameObject youmuKengeki;

	// 射撃開始までの溜め時間
	private float shotDelay;

	// スピードが無くなるまでの時間
	private float maspaDelay;

	// ノー住職 スペカ使用間隔
	private float sakuyaSuperDelay;
	
	// 透過後再接触までのディレイ
    private float sukimaDelay;

    // 透過中フラグ
    private bool sukima = false;



	/////////////////////////////// 連牙 位置情報 ///////////////////////////////

	// ゲーム画面上のすべての連牙
	private GameObject[] allRengaObject;

	// 連牙の場所（右）
	private GameObject rengaSpaceRight;

	// 連牙の場所（左）
	private GameObject rengaSpaceLeft;

	// 連牙の場所（上）
	private GameObject rengaSpaceTop;

	// 連牙の場所（下）
	private GameObject rengaSpaceUnder;
	/////////////////////////////////////////////////////////////////////

	// 連牙 x最大値
	private Vector2 rengaXMax;

	// 連牙 x最小値
	private Vector2 rengaXMin;

	// 連牙 y最大値
	private Vector2 rengaYMax;

	// 連牙 y最小値
	private Vector2 rengaYMin;

	/// <summary>
	/// Set from outside and compared with the constants above; the spell card branch in Update uses
	/// Common.getCurrentCharacter() instead of this field.
	/// </summary>
	public int character;

	// Hit image
	private GameObject hitObj;

	// Pausable
	private GameObject pausableObj;

	// StageControl
	private GameObject stageControl;

	// 妖夢用 溜め射撃判定
	private bool youmuShot;

	void Start () {
		init();
	}
	
	void init() {
		// Update writes the isRight, isLeft, isClimb and isShot flags on this Animator.
		anim = GetComponent("Animator") as Animator;

		// Set the character specific information
		if (character == REIMU) {
			hitObj = GameObject.Find("reimu_hit");
		} else if (character == MARISA) {
			hitObj = GameObject.Find("marisa_hit");
		} else if (character == YOUMU) {
			hitObj = GameObject.Find("youmu_hit");
		} else if (character == SAKUYA) {
			hitObj = GameObject.Find("sakuya_hit");
		}
		pausableObj = GameObject.Find ("PausableObject");
		// Both camera names are tried because getSakuyaPauser and setSakuyaPauser are called on
		// the StageControl component found on this object.
		stageControl = GameObject.Find("MainCamera");
		if (stageControl == null) {
			stageControl = GameObject.Find("Main Camera");
		}
	}


	void Update () {

		// 妖夢射撃遅延
		if(character == YOUMU && shotDelay > 0) {
			shotDelay -= Time.deltaTime;

			// The Sakuya constant is reused here as the release point of Youmu's charge: with 0.8
			// s set, the shot spawns on the first frame shotDelay is at or below 0.2.
			if(shotDelay <= SAKUYA_SUPER_DELAY) {
				// youmuShot is cleared right after spawning, so one key press releases only one
				// shot and one slash, even though shotDelay stays under the threshold for several
				// frames.
				if(youmuShot) {
					// During a spell card the spellCard prefab is spawned in place of the normal
					// bullet.
					if (StageControl.isSuper) {
						(Instantiate(spellCard, transform.position, Quaternion.identity) as GameObject).transform.parent = pausableObj.transform;
						youmuShot = false;
					} else {
						(Instantiate(bullet, transform.position, Quaternion.identity) as GameObject).transform.parent = pausableObj.transform;
						youmuShot = false;
					}
					
					// 剣撃
					(Instantiate(youmuKengeki, transform.FindChild("Kengeki").gameObject.transform.position, Quaternion.identity) as GameObject).transform.parent = pausableObj.transform;
				}
			}
		}

		// マスパディレイ
		if(character == MARISA && maspaDelay > 0) {
			maspaDelay -= Time.deltaTime;
		}

		if(character == SAKUYA && StageControl.isSuper && sakuyaSuperDelay > 0) {
			sakuyaSuperDelay -= Time.deltaTime;
		}

		// 透過時間
		if (sukimaDelay >= 0) {
			sukimaDelay -= Time.deltaTime;
		}

		// キャラの移動処理
		float h = Input.GetAxisRaw ("Horizontal");
		float v = Input.GetAxisRaw ("Vertical");

		// Off a ladder, vertical input is dropped and gravity pulls; on a ladder, gravity is zero
		// and the W/S or arrow keys force v to +1 or -1.
		if (isLadder == false) {
			v = 0;
			rigidbody2D.gravityScale = 3f;
		} else {
			if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.UpArrow)) {
				v = 1;
			} else if (Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.DownArrow)) {
				v = -1;
			}
			rigidbody2D.gravityScale = 0f;
		}
		// Normalizing keeps diagonal ladder movement at the same speed: (1, 1) becomes about
		// (0.707, 0.707).
		Vector2 direction = new Vector2 (h, v).normalized;
		
		// While maspaDelay or sukimaDelay is still running, the player is not moved at all.
		if (maspaDelay <= 0f && sukimaDelay <= 0) {
			Move (direction);
		}

		// While sukimaDelay is running, no animation, shot or spell input is handled in this
		// frame.
		if (sukimaDelay <= 0) {

			// 射撃
			if (Input.GetKeyDown (KeyCode.Z)) {
				// 射撃動作
				anim.SetBool ("isRight", false);
				anim.SetBool ("isLeft", false);
				anim.SetBool ("isClimb", false);

				// 射撃攻撃【残機とShot数計算】
				int sCount = GameObject.FindGameObjectsWithTag ("shot").Length;
				if (character == REIMU) {
					// Reimu may have as many live shots as her power: with power 3, a fourth press
					// is refused while three shots are on screen.
					if (sCount < CommonControl.getPower () && StageControl.canShot) {
						anim.SetBool ("isShot", true);
					}
				} else if (character == MARISA) {
					// Marisa is limited to one live shot and cannot shoot during the spark delay.
					if (maspaDelay <= 0 && sCount < 1 && StageControl.canShot) {
						anim.SetBool("isShot", true);
					}
				} else if (character == YOUMU) {
					if (StageControl.canShot && shotDelay <= 0) {
						anim.SetBool("isShot", true);
					}
				} else if (character == SAKUYA) {
					// && binds tighter than ||, so a shot is also allowed during the spell card
					// once sakuyaSuperDelay has run out, whatever the shot count or canShot.
					if (sCount < CommonControl.getPower () && StageControl.canShot || (StageControl.isSuper && sakuyaSuperDelay <= 0)) {
						anim.SetBool("isShot", true);
					}
				}

			} else {
			
				// Because && binds tighter than ||, movement animation is updated for Reimu and
				// Sakuya always, and for Marisa or Youmu only when their delay has elapsed.
				if (maspaDelay <= 0f && character == MARISA || (shotDelay <= 0f && character == YOUMU) || character == REIMU || character == SAKUYA) {
				
					// 射撃動作継続
					anim.SetBool ("isShot", false);

					// 移動値
					if (Input.GetKey (KeyCode.RightArrow) || Input.GetKey (KeyCode.D)) {
						anim.SetBool ("isShot", false);
						anim.SetBool ("isLeft", false);
						anim.SetBool ("isClimb", false);
						anim.SetBool ("isRight", true);
					} else {
						anim.SetBool ("isRight", false);
					}

					if (Input.GetKey (KeyCode.LeftArrow) || Input.GetKey (KeyCode.A)) {
						anim.SetBool ("isShot", false);
						anim.SetBool ("isRight", false);
						anim.SetBool ("isClimb", false);
						anim.SetBool ("isLeft", true);
					} else {
						anim.SetBool ("isLeft", false);
					}

					// 梯子
					if (isLadder == true) {
						if (Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.W) ||
						    Input.GetKey (KeyCode.DownArrow) || Input.GetKey (KeyCode.S)
						    ) {
							anim.SetBool ("isShot", false);
							anim.SetBool ("isRight", false);
							anim.SetBool ("isClimb", true);
							anim.SetBool ("isLeft", false);
						} else {
							anim.SetBool ("isClimb", false);
						}
					}

				}
			}


			// 射撃
			if (Input.GetKeyDown (KeyCode.Z)) {
				// The first Z block only sets animation; this one spawns, using the same
				// conditions per character, so the two must be kept in step.
				int sCount = GameObject.FindGameObjectsWithTag ("shot").Length;
				int power = CommonControl.getPower ();
				if (character == REIMU) {
					if (sCount < power && StageControl.canShot) {
						CommonControl.doPlayShotSe = true;
						(Instantiate (bullet, transform.position, Quaternion.identity) as GameObject).transform.parent = pausableObj.transform;
					}
				} else if (character == MARISA) {
					if (maspaDelay <= 0) {
						if (sCount < 1 && StageControl.canShot) {
							CommonControl.doPlayShotSe = true;
							(Instantiate (bullet, transform.position, Quaternion.identity) as GameObject).transform.parent = pausableObj.transform;
						}
					}
				} else if (character == YOUMU) {
					if (StageControl.canShot && shotDelay <= 0) {
						CommonControl.doPlayShotSe = true;
						// Youmu spawns nothing here: the flag and the 0.8 s delay make the charge
						// branch at the top of Update release the shot later.
						youmuShot = true;
						shotDelay = YOUMU_SHOT_DELAY;
					}
				} else if (character == SAKUYA) {
					if (sCount < power && StageControl.canShot || (StageControl.isSuper && sakuyaSuperDelay <= 0)) {
						bool centerBullet = false;
						bool leftBullet = false;
						bool rightBullet = false;
						
						// 弾check ノー住職スペカは対象外
						GameObject[] nodes  = GameObject.FindGameObjectsWithTag ("shot");
						// Marks which knife slots are already occupied, using the names given to
						// the knives below.
						for(int i = 0; i < nodes.Length; i++) {
							if(nodes[i].name.StartsWith ("Sakuya_Knife_Center")) {
								centerBullet = true;
							} else if (nodes[i].name.StartsWith ("Sakuya_Knife_Left")) {
								leftBullet = true;
							} else if (nodes[i].name.StartsWith ("Sakuya_Knife_Right")) {
								rightBullet = true;
							}
						}

						//ノー住職スペカ使用時は間隔を再設定
						if(StageControl.isSuper) {
							// Each spell card volley restarts the 0.2 s interval before the next
							// one.
							sakuyaSuperDelay = SAKUYA_SUPER_DELAY;
						}

						// Power 1 fires a centre knife, power 2 fires left and right, and 3 or
						// more fires all three. Power below 1 spawns nothing, but the interval
						// above is still reset.
						if (power == 1) {
							// Outside the spell card each slot holds at most one knife; during it
							// the slot check is skipped and knives stack.
							if(!centerBullet || StageControl.isSuper) {
								GameObject centerKnife = Instantiate (bullet, transform.position, Quaternion.identity) as GameObject;
								// The name is set right after Instantiate, so the knife's
								// Bullet.Start can read it: Start picks the knife's direction from
								// this name before its first Update.
								centerKnife.name = "Sakuya_Knife_Center";
								centerKnife.transform.parent = pausableObj.transform;
								if(StageControl.isSuper) {
									// Knives fired during the spell card go to the same Pausable
									// call that Bullet uses for item drops.
									pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(centerKnife);
								}
								CommonControl.doPlayShotSe = true;
							}
							
						} else if (power == 2) {
							if(!leftBullet || StageControl.isSuper) {
								GameObject leftKnife = Instantiate (bullet, transform.position, Quaternion.identity) as GameObject;
								leftKnife.name = "Sakuya_Knife_Left";
								leftKnife.transform.parent = pausableObj.transform;
								// The left knife is turned +35 degrees about z and the right knife
								// -35, matching the up-left and up-right paths Bullet gives these
								// names.
								leftKnife.transform.Rotate (new Vector3 (leftKnife.transform.rotation.x, leftKnife.transform.rotation.y, 35));
								if(StageControl.isSuper) {
									pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftKnife);
								}
								
								
								CommonControl.doPlayShotSe = true;
							}
							if(!rightBullet || StageControl.isSuper) {	
								GameObject rightKnife = Instantiate (bullet, transform.position, Quaternion.identity) as GameObject;
								rightKnife.name = "Sakuya_Knife_Right";
								rightKnife.transform.parent = pausableObj.transform;
								rightKnife.transform.Rotate (new Vector3 (rightKnife.transform.rotation.x, rightKnife.transform.rotation.y, -35));
								if(StageControl.isSuper) {
									pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightKnife);
								}
								
								CommonControl.doPlayShotSe = true;
							}
							
						} else if (power >=3 ) {
							if(!centerBullet || StageControl.isSuper) {
								GameObject centerKnife = Instantiate (bullet, transform.position, Quaternion.identity) as GameObject;
								centerKnife.name = "Sakuya_Knife_Center";
								centerKnife.transform.parent = pausableObj.transform;
								if(StageControl.isSuper) {
									pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(centerKnife);
								}
								
								CommonControl.doPlayShotSe = true;
							}
							if(!leftBullet || StageControl.isSuper) {
								GameObject leftKnife = Instantiate (bullet, transform.position, Quaternion.identity) as GameObject;
								leftKnife.name = "Sakuya_Knife_Left";
								leftKnife.transform.parent = pausableObj.transform;
								leftKnife.transform.Rotate (new Vector3 (leftKnife.transform.rotation.x, leftKnife.transform.rotation.y, 35));
								if(StageControl.isSuper) {
									pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftKnife);
								}
								
								CommonControl.doPlayShotSe = true;
							}
							if(!rightBullet || StageControl.isSuper) {
								GameObject rightKnife = Instantiate (bullet, transform.position, Quaternion.identity) as GameObject;
								rightKnife.name = "Sakuya_Knife_Right";
								rightKnife.transform.parent = pausableObj.transform;
								rightKnife.transform.Rotate (new Vector3 (rightKnife.transform.rotation.x, rightKnife.transform.rotation.y, -35));
								if(StageControl.isSuper) {
									pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightKnife);
								}
								
								CommonControl.doPlayShotSe = true;
							}
						}

						// SakuyaPauser.addTarget is called once per firing press, only while
						// StageControl's pauser flag is set.
						if(stageControl.GetComponent<StageControl>().getSakuyaPauser()) {
							SakuyaPauser.addTarget();
						}
					}
				}
			}

			/////////////////////////
			//////スペカ・ボム///////
			/////////////////////////
			if(Input.GetKeyDown(KeyCode.X) && !StageControl.isSuper && StageControl.canSuper) {
				// A spell card needs at least one bomb; isSuper is set and a bomb is used up
				// before the per-character effects.
				if(CommonControl.getBomb () > 0) {
					StageControl.isSuper = true;
					CommonControl.bombDecrement();

					if(Common.getCurrentCharacter () == MARISA) {
						// マスパ発射
						(Instantiate(spellCard, transform.position, Quaternion.identity) as GameObject).transform.parent = pausableObj.transform;
						
						anim.SetBool("isRight", false);
						anim.SetBool("isClimb", false);
						anim.SetBool("isLeft", false);
						anim.SetBool ("isShot", true);
						
						// マスパディレイセット
						maspaDelay = MARISA_MASPA_DELAY;
						
						CommonControl.doPlayMaspaSe = true;
						CommonControl.doMarisaCutin = true;
					}

					if(Common.getCurrentCharacter () == SAKUYA) {
						//ノー住職スペカ次発射時間設定
						sakuyaSuperDelay = SAKUYA_SUPER_DELAY;

						// 斬り込みセリフ表示
						CommonControl.doSakuyaCutin = true;
                        // The player and the camera are registered as ignore objects before the
                        // pauser flag is set and SakuyaPauser.Pause is called.
                        pausableObj.GetComponent<Pausable>().addIgnoreObject(this.gameObject);
                        GameObject sceneCamera = GameObject.Find("MainCamera");
                        if (sceneCamera == null) sceneCamera = GameObject.Find("Main Camera");
                        if (sceneCamera != null) pausableObj.GetComponent<Pausable>().addIgnoreObject(sceneCamera);
                        stageControl.GetComponent<StageControl>().setSakuyaPauser(true);

						//ノー住職スペカの現在敵座標保存
						SakuyaPauser.Pause();
					}
				
					if(Common.getCurrentCharacter () == REIMU) {
						CommonControl.doReimuCutin = true;
					}
					if(Common.getCurrentCharacter () == YOUMU) {
						CommonControl.doYoumuCutin = true;
					}
				}
			}

		}

	}

	////////////////////////
	//////移動範囲制限//////
	////////////////////////
	void Move(Vector2 direction) {
		
		////////////////////////
		/// ステージ全体 範囲 //
		////////////////////////

		// 画面外最大値 右
		GameObject gameSpaceRight = GameObject.Find ("GameSpaceRight");
		// The four stage bound markers are looked up by name on every call.
		Vector2 gameXMax = gameSpaceRight.transform.position;
		
		// 画面外最小値 左
		GameObject gameSpaceLeft = GameObject.Find ("GameSpaceLeft");
		Vector2 gameXMin = gameSpaceLeft.transform.position;
		
		// 画面外最小値 下
		GameObject gameSpaceUnder = GameObject.Find ("GameSpaceUnder");
		Vector2 gameYMin = gameSpaceUnder.transform.position;
		
		// 画面外最大値 上
		GameObject gameSpaceTop = GameObject.Find ("GameSpaceTop");
		Vector2 gameYMax = gameSpaceTop.transform.position;
		

		// 座標格納
		Vector2 playerPosition = (Vector2)transform.position;
		
		////////////////////////
		//////キャラ入れ替え////
		////////////////////////

		// キャラの当たり判定【右】
		GameObject rightSpace = GameObject.Find ("Right");
		// Local positions of these markers serve as offsets from the player's centre; the rengaHit
		// pair below is used only for the brick test.
		Vector2 playerXMaxSpace = (Vector2)rightSpace.transform.localPosition;

		// キャラの当たり判定【左】
		GameObject leftSpace = GameObject.Find ("Left");
		Vector2 playerXMinSpace = (Vector2)leftSpace.transform.localPosition;

		// キャラの当たり判定【下】
		GameObject underSpace = GameObject.Find ("Under");
		Vector2 playerYMinSpace = (Vector2)underSpace.transform.localPosition;

		// キャラの当たり判定【上】
		GameObject topSpace = GameObject.Find ("Top");
		Vector2 playerYMaxSpace = (Vector2)topSpace.transform.localPosition;

		// キャラの当たり判定【透過判定右】
		GameObject playerHitSpaceRight = GameObject.Find ("rengaHitRight");
		Vector2 playerHitXMaxSpace = (Vector2)playerHitSpaceRight.transform.localPosition;

		// キャラの当たり判定【透過判定左】
		GameObject playerHitSpaceLeft = GameObject.Find ("rengaHitLeft");
		Vector2 playerHitXMinSpace = (Vector2)playerHitSpaceLeft.transform.localPosition;

		////////////////////////
		////////////////////////
		
		////////////////////////
		///移動範囲はここから///
		////////////////////////
		
		// キャラの移動値算出
		Vector2 velocity = direction * (float)moveValue[character] * Time.deltaTime;
		
		// 低速はShift
		if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) {
			// Integer division halves the speed before the float cast, so Reimu's 5 becomes 2 and
			// Marisa's 7 becomes 3.
			velocity = direction * (float)(moveValue[character] / 2) * Time.deltaTime;
			// While slowed, the hit object chosen in init gets fadein on every move; otherwise it
			// gets fadeout.
			hitObj.GetComponent<EnemyHit>().fadein();
		} else {
            hitObj.GetComponent<EnemyHit>().fadeout();
		}
		
		// 移動処理
		playerPosition += velocity;
		
		// 連牙get
		allRengaObject = GameObject.FindGameObjectsWithTag("Renga");
		
		// For each brick that overlaps the moved position, the vertical step is undone first. If
		// the player still overlaps, the horizontal step is undone instead; if both undone
		// positions still overlap, Move returns and the player stays where it was. For example,
		// walking right into a wall while falling: undoing y still overlaps, undoing x clears it,
		// so x is cancelled and the fall continues.
		for (int i = 0; i < allRengaObject.Length; i++) {
			// 連牙空間
			rengaSpaceRight = allRengaObject [i].transform.FindChild ("rengaRight").gameObject;
			rengaSpaceLeft = allRengaObject [i].transform.FindChild ("rengaLeft").gameObject;
			rengaSpaceTop = allRengaObject [i].transform.FindChild ("rengaTop").gameObject;
			rengaSpaceUnder = allRengaObject [i].transform.FindChild ("rengaUnder").gameObject;
			
			// Each brick's edges come from its rengaRight, rengaLeft, rengaTop and rengaUnder
			// children.
			rengaXMax = rengaSpaceRight.transform.position;
			rengaXMin = rengaSpaceLeft.transform.position;
			rengaYMax = rengaSpaceTop.transform.position;
			rengaYMin = rengaSpaceUnder.transform.position;
			
			// 連牙を貫通（全範囲かつ上下左右からの当たり判定）
			if (rengaYMin.y <= playerPosition.y + playerYMaxSpace.y && rengaYMax.y >= playerPosition.y + playerYMinSpace.y &&
				rengaXMax.x >= playerPosition.x +playerHitXMinSpace.x && rengaXMin.x <= playerPosition.x + playerHitXMaxSpace.x) {
				// 上下
				if (rengaYMin.y <= (playerPosition.y - velocity.y) + playerYMaxSpace.y && rengaYMax.y >= (playerPosition.y - velocity.y) + playerYMinSpace.y &&
					rengaXMax.x >= playerPosition.x + playerHitXMinSpace.x && rengaXMin.x <= playerPosition.x + playerHitXMaxSpace.x) {
					// 左右
					if (rengaYMin.y <= playerPosition.y + playerYMaxSpace.y && 
						rengaXMax.x >= (playerPosition.x - velocity.x) + playerHitXMinSpace.x && rengaXMin.x <= (playerPosition.x - velocity.x) + playerHitXMaxSpace.x) {
						// 左右上下に貫通しない場合
						return;
					} else {
						// 左右に貫通
						playerPosition.x -= velocity.x;
					}
					// 上下
				} else {
					// The overlap comes from the vertical step only, so just that step is
					// cancelled.
					playerPosition.y -= velocity.y;
				}
			}
		}
		
		// 画面全体範囲
		playerPosition.x = Mathf.Clamp (playerPosition.x, (gameXMin.x - playerXMinSpace.x), (gameXMax.x - playerXMaxSpace.x));
		playerPosition.y = Mathf.Clamp (playerPosition.y, (gameYMin.y - playerYMinSpace.y), (gameYMax.y - playerYMaxSpace.y));
		
		// Writing the position directly after the brick test means the brick test itself does not
		// stop the player at a brick's edge; it only cancels the step.
		transform.position = playerPosition;
	}

	// トリガーで検知（アイテム）
	void OnTriggerEnter2D(Collider2D col) {
		if(col.name.StartsWith ("power")) {
			CommonControl.doPlayPowerUpSe = true;
			Destroy (col.gameObject);
			// The item is destroyed in the same frame, so one pickup gives one power increment.
			CommonControl.powerIncrement();
		}

		// はしご判定
		if(col.name.StartsWith ("ladder")) {
			// はしごフラグ
			isLadder = true;
			// The ladder makes the body kinematic, in addition to the zero gravity that Update
			// sets while isLadder is true.
			rigidbody2D.isKinematic = true;
		}

		if(col.name.StartsWith ("bomb")) {
			CommonControl.doPlayPowerUpSe = true;
			Destroy (col.gameObject);
			CommonControl.bombIncrement();
		}

		if(col.name.StartsWith ("thunder")) {
			// Thunder items only raise the cut-in and sound flags; nothing else changes here.
			CommonControl.doIkuCutin = true;
			CommonControl.doPlayThunderSe = true;
			Destroy (col.gameObject);
		}

		// 透過値を増やすアイテム
		if(col.name.StartsWith ("sukima")) {
			CommonControl.doPlayPowerUpSe = true;
			// Entering the sukima state does not start the delay; only leaving it does.
			setSukima(true);
			Destroy (col.gameObject);
		}
	}

	// トリガーで検知（アイテム）
	void OnTriggerStay2D(Collider2D col) {
		// Re-setting the flags on every stay frame restores the ladder state if it was cleared
		// while the player is still inside the trigger.
		if(col.name.StartsWith ("ladder")) {
			  // はしごフラグ
			isLadder = true;
			rigidbody2D.isKinematic = true;
		}
	}
	
	// トリガーで検知（アイテム）
	void OnTriggerExit2D(Collider2D col) {
		if(col.name.StartsWith ("ladder")) {
			   // はしごフラグ
			isLadder = false;
			// Leaving the ladder restores physics, and the next Update brings gravity back to 3.
			rigidbody2D.isKinematic = false;
		}
	}

    public bool getSukima() {
        return this.sukima;
    }

    public void setSukima(bool b) {
        // Only a true-to-false change starts the 0.5 s delay; setting false when it is already
        // false starts nothing.
        if (this.sukima && !b) {
            sukimaDelay = SUKIMA_DELAY;
        }
        this.sukima = b;

		// The Sukima_mini child is shown exactly while sukima is true.
		this.gameObject.transform.FindChild("Sukima_mini").gameObject.SetActive(sukima);
    }
}
