/*
 * Controls a bouncing enemy that splits when hit. Outside boss stages a dynamic body gets one
 * diagonal push on its first dynamic frame and is re-pushed along a 45-degree diagonal whenever
 * its velocity stops being diagonal. In boss stages it starts kinematic, gets a scripted start
 * velocity once StageControl.moveEnemy is set, and only switches to physics after touching a _bar
 * or renga object. Facing follows the sign of horizontal velocity. A player attack destroys it
 * and, by name prefix, awards score and spawns a left and right obake of the next smaller tier,
 * down to obake_50, which leaves none.
 */
using UnityEngine;

public class Obake : MonoBehaviour
{

		/// <summary>
		/// A force, not a velocity: AddForce turns each (±70, ±70) push into a diagonal whose two
		/// components are equal in size.
		/// </summary>
		private const float SPEED = 70.0f;
		public bool isLeft;
		/// <summary>
		/// Chooses the first push: true sends it upward, false downward; isLeft picks the side.
		/// </summary>
		public bool isCreated;
		/// <summary>
		/// Shared by the boss start-velocity latch and the first-push latch, and cleared every
		/// frame the body is kinematic.
		/// </summary>
		private bool oneTimeEnded = false;
		//倒したときのエフェクト
		public GameObject pang_50;
		public GameObject pang_100;
		public GameObject pang_150;
		public GameObject pang_200;
		public GameObject pang_250;
		public GameObject obake_50_L;
		public GameObject obake_50_R;
		public GameObject obake_100_L;
		public GameObject obake_100_R;
		public GameObject obake_150_L;
		public GameObject obake_150_R;
		public GameObject obake_200_L;
		public GameObject obake_200_R;
		//これ以下の2個はエフェクトを最前面に表示させるためにただの空のオブジェクトにエフェクトをChildrenとして持たせてるだけ
		private GameObject pausableObj;
		private GameObject allPauserObj;
		public GameObject Power;
		public GameObject Bomb;
		public bool isBossStage;
		public float X_SPEED_START;
		public float Y_SPEED_START;
		/// <summary>
		/// Gates the re-push; it is false only in boss stages, until the first _bar or renga
		/// contact.
		/// </summary>
		private bool bounded = true;
		public bool defRight;


		// Use this for initialization
		void Start ()
		{
				//ボスステージのオブケ
				if (isBossStage) {
						// OnTriggerEnter2D clears this on the first _bar or renga contact, which
						// turns on the physics branch in Update.
						gameObject.rigidbody2D.isKinematic = true;
						bounded = false;
						/*向きを変える*/
						if (defRight) {
								// Only defRight sets a boss obake's scale; otherwise the prefab's
								// scale stands.
								gameObject.transform.localScale = new Vector2 (1, gameObject.transform.localScale.y);
						}

				} else if (!isLeft) {
						// Scale x -1 matches the facing rule in Update for a rightward mover.
						gameObject.transform.localScale = new Vector2 (-1, gameObject.transform.localScale.y);
				}
				pausableObj = GameObject.Find ("PausableObject");
				allPauserObj = GameObject.Find ("AllPauser");
		}

		// 毎フレーム、Update()が呼ばれる
		void Update ()
		{
				//ボスステージでスタートしたタイミングだけ実行
				if (isBossStage && StageControl.moveEnemy && !oneTimeEnded) {
						// While the body is kinematic, the else branch below clears oneTimeEnded
						// every frame, so this start velocity is reapplied each frame until a wall
						// contact makes the body dynamic. On that frame it is applied once more,
						// and the latch then also blocks the first push below.
						rigidbody2D.velocity = new Vector2 (X_SPEED_START, Y_SPEED_START);
						oneTimeEnded = true;

				}

				//ボスじゃないのとStageクリアしてない時
				if (!rigidbody2D.isKinematic) {
						//一回しか実行されないところ
						if (!oneTimeEnded) {
								//破裂した時はその場で破裂を続ける
								if (isCreated) {
										//左に弾く
										if (isLeft) {
												gameObject.rigidbody2D.AddForce (new Vector2 (-SPEED, SPEED));
										} else {
												gameObject.rigidbody2D.AddForce (new Vector2 (SPEED, SPEED));
										}
								} else {
										//左に弾く
										if (isLeft) {
												gameObject.rigidbody2D.AddForce (new Vector2 (-SPEED, -SPEED));
										} else {
												gameObject.rigidbody2D.AddForce (new Vector2 (SPEED, -SPEED));
										}
								}
								oneTimeEnded = true;
						}
						float x = gameObject.rigidbody2D.velocity.x;	
						float y = gameObject.rigidbody2D.velocity.y;
						// Exact ±1 comparisons mean a scale of any other size is never flipped.
						// Moving right gives -1; moving left or standing still gives 1.
						if(gameObject.transform.localScale.x == 1) {
								if(x > 0) {
										gameObject.transform.localScale = new Vector2(-1, gameObject.transform.localScale.y);
								}
						} else if(gameObject.transform.localScale.x == -1) {
								if(x <= 0) {
										gameObject.transform.localScale = new Vector2( 1, gameObject.transform.localScale.y);
								}
						}
						/*障害物と接触しスピードが低くなったら、再び加速させる*/
						if (bounded && Mathf.Abs (x) != Mathf.Abs (y)) {
								gameObject.rigidbody2D.velocity = new Vector2 (0.0f, 0.0f);
								//右 上
								if (x >= 0 && y >= 0) {
										gameObject.rigidbody2D.AddForce (new Vector2 (SPEED, SPEED));
										//左 下
								} else if (x < 0 && y < 0) {
										gameObject.rigidbody2D.AddForce (new Vector2 (-SPEED, -SPEED));
										//左 上
								} else if (x < 0 && y >= 0) {
										gameObject.rigidbody2D.AddForce (new Vector2 (-SPEED, SPEED));
										//右 下
								} else if (x >= 0 && y < 0) {
										gameObject.rigidbody2D.AddForce (new Vector2 (SPEED, -SPEED));
								}
						}
				}else {
						// Boss obake moving kinematically still turn to face their scripted
						// velocity.
						if(isBossStage) {
								float x = gameObject.rigidbody2D.velocity.x;
								if(gameObject.transform.localScale.x == 1) {
										if(x > 0) {
												gameObject.transform.localScale = new Vector2(-1, gameObject.transform.localScale.y);
										}
								} else if(gameObject.transform.localScale.x == -1) {
										if(x <= 0) {
												gameObject.transform.localScale = new Vector2( 1, gameObject.transform.localScale.y);
										}
								}
						}
						// Re-arms the first push, so a body that turns dynamic again gets a fresh
						// diagonal push, and re-arms the boss start velocity.
						oneTimeEnded = false;
				}
		
	
		}
		
	
		void OnTriggerEnter2D (Collider2D c)
		{
				// A _bar or renga contact ends the boss obake's scripted flight: from here on it
				// is dynamic and re-pushed like any other obake.
				if (c.name.EndsWith("_bar") || c.name.Contains("renga")) {
						//画面外に出ないように
						if (isBossStage) {
								if (!bounded) {
										bounded = true;
								}
								if (rigidbody2D.isKinematic) {
										rigidbody2D.isKinematic = false;
								}
						}
				}
				//相手が弾ならdestroy
				if (
						c.name.StartsWith ("Reimu_Ofuda") ||
						c.name.StartsWith ("Youmu_Shot_Right") ||
						c.name.StartsWith ("Youmu_Shot_Left") ||
						c.name.StartsWith ("Sakuya_Knife")
				) {
						// Right and Left are matched before the bare Youmu_Shot prefix, so they
						// are destroyed rather than losing pierce; lasers are removed through
						// their parent.
						Destroy (c.gameObject);
				} else if (c.name.StartsWith ("Youmu_Shot")) {
						//当たる度に貫通力が減る
						Slash slash = c.GetComponent<Slash> ();
						slash.pierceDecrement ();
				} else if (c.name.StartsWith ("Laser") || c.name.StartsWith ("Def_Laser")) { 
						Destroy (c.gameObject.transform.parent.gameObject);
				} else if (!c.name.StartsWith ("maspa") && 
						(c.name.StartsWith ("Youmu_Kengeki"))) { 
						//当たっても消えない
				}
			
				// Destroy is deferred to the end of the frame, so a destroyed shot's name still
				// matches here and the kill is counted.
				if (	
						c.name.StartsWith ("Reimu_Ofuda") ||
						c.name.StartsWith ("maspa") ||
						c.name.StartsWith ("Laser") ||
						c.name.StartsWith ("Def_Laser") ||
						c.name.StartsWith ("Youmu_Shot") ||
						c.name.StartsWith ("Youmu_Kengeki") ||
						c.name.StartsWith ("Sakuya_Knife")
				) {
						CommonControl.doPlayPangSe = true;
						// Each tier awards 100 times its number and spawns one right and one left
						// obake of the next tier at the same spot. Unity names clones after their
						// prefab, so if the prefabs carry the next prefix, a later hit lands in
						// the next branch. On that basis, clearing one obake_250 and all its
						// pieces gives 25000 + 2×20000 + 4×15000 + 8×10000 + 16×5000 = 285000.
						if (gameObject.name.StartsWith ("obake_250")) {
								GameObject go = (GameObject)Instantiate (pang_250, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								CommonControl.scorePlus (25000);
								go = (GameObject)Instantiate (obake_200_R, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								go = (GameObject)Instantiate (obake_200_L, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
						} else if (gameObject.name.StartsWith ("obake_200")) {
								GameObject go = (GameObject)Instantiate (pang_200, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								CommonControl.scorePlus (20000);
								go = (GameObject)Instantiate (obake_150_R, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								go = (GameObject)Instantiate (obake_150_L, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
						} else if (gameObject.name.StartsWith ("obake_150")) {
								GameObject go = (GameObject)Instantiate (pang_150, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								CommonControl.scorePlus (15000);
								go = (GameObject)Instantiate (obake_100_R, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								go = (GameObject)Instantiate (obake_100_L, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
						} else if (gameObject.name.StartsWith ("obake_100")) {
								GameObject go = (GameObject)Instantiate (pang_100, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								CommonControl.scorePlus (10000);
								go = (GameObject)Instantiate (obake_50_R, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								go = (GameObject)Instantiate (obake_50_L, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
						} else if (gameObject.name.StartsWith ("obake_50")) {
								GameObject go = (GameObject)Instantiate (pang_50, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								CommonControl.scorePlus (5000);
						}
						//item
						if (gameObject.name.IndexOf ("_P") >= 0) {
								GameObject item = (GameObject)Instantiate (Power, gameObject.transform.position, Quaternion.identity);
								// Items go under AllPauser rather than PausableObject, yet in
								// Sakuya's super state they are still registered with
								// PausableObject's Pausable.
								item.transform.parent = allPauserObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
								}
						} 
						if (gameObject.name.IndexOf ("_B") >= 0) {
								GameObject item = (GameObject)Instantiate (Bomb, gameObject.transform.position, Quaternion.identity);
								item.transform.parent = allPauserObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
								}
						}
						// One combo step per obake, so each split piece counts separately.
						Combo.incCombo ();
						Destroy (gameObject);
				}
		}
}
