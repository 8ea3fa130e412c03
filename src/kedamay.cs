/*
 * Runs a simpler form of the same splitting ball enemy. It keeps the wall bounces, the per-size
 * floor bounce and the split into two smaller prefabs on a hit. Spawned objects are not parented,
 * renamed or registered for pausing, and the boss-stage launch is never clamped. The score added
 * is the size number itself, so 250 for "kedama_250". Only Power and Bomb drops are handled.
 */
using UnityEngine;
using LitJson;

public class kedamay : MonoBehaviour
{

	/// <summary>
	/// X_SPEED is fixed at 1.2 in Start. Y_SPEED is chosen from the name prefix and given on floor
	/// contact.
	/// </summary>
	private float X_SPEED;
	private float Y_SPEED;

	public GameObject pang_50;
	public GameObject pang_100;
	public GameObject pang_150;
	public GameObject pang_200;
	public GameObject pang_250;

	public GameObject kedama_50_L;
	public GameObject kedama_50_R;
	public GameObject kedama_100_L;
	public GameObject kedama_100_R;
	public GameObject kedama_150_L;
	public GameObject kedama_150_R;
	public GameObject kedama_200_L;
	public GameObject kedama_200_R;

	/// <summary>
	/// Start velocity applied once in boss stages.
	/// </summary>
	public float X_SPEED_START;
	public float Y_SPEED_START;

	public GameObject Power;
	public GameObject Bomb;
	
	/// <summary>
	/// Guards the one-time launch. Outside boss stages it is cleared while the body is kinematic.
	/// </summary>
	private bool oneTimeEnded = false;
	public bool isLeft = false;
	public bool isCreated = false;
	private bool bounded = false;
	//ボス用
	public bool isBossStage		= false;


	// Use this for initialization
	void Start ()
	{
		//ボスのときは落ちない
		if (isBossStage) {
			// Boss-stage balls stay kinematic until a wall or "renga" contact makes them dynamic.
			rigidbody2D.isKinematic = true;
		}

		X_SPEED = 1.2f;
		
		// The speed rises by 0.5 per size step. An unmatched name leaves 0.
		if (gameObject.name.StartsWith ("kedama_250")) {
			Y_SPEED = 7.5f;
		} else  if (gameObject.name.StartsWith ("kedama_200")) {
			Y_SPEED = 7.0f;
		} else  if (gameObject.name.StartsWith ("kedama_150")) {
			Y_SPEED = 6.5f;
		} else  if (gameObject.name.StartsWith ("kedama_100")) {
			Y_SPEED = 6.0f;
		} else  if (gameObject.name.StartsWith ("kedama_50")) {
			Y_SPEED = 5.5f;
		} 
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		//ボスのときは壁で跳ね返るように
		if (isBossStage) {
			
			//止まっているときは停止中
			if (StageControl.moveEnemy) {			
				
				// In boss stages the start velocity is set once StageControl.moveEnemy is true,
				// and nothing pins the horizontal speed afterward.
				if (!oneTimeEnded) {
					
					//横に移動
					rigidbody2D.velocity = new Vector2 (X_SPEED_START, Y_SPEED_START);
					
					oneTimeEnded = true;
				}				
			}
		}
		else{
			//再度動き出すとき
			//kinematicのときは弾に当たった時に
			if (!rigidbody2D.isKinematic) {
			
				// On the first dynamic frame: an upward hop of 3 if isCreated, otherwise a level
				// start, signed by isLeft.
				if (!oneTimeEnded) {
					
					if (isCreated) {
						//最初は落ちる			
						if (isLeft) {
							rigidbody2D.velocity = new Vector2 (-X_SPEED, 3.0f);
						} else {
							rigidbody2D.velocity = new Vector2 (X_SPEED, 3.0f);
						}
					} else {	
						//大本(小)
						if (isLeft) {
							rigidbody2D.velocity = new Vector2 (-X_SPEED, 0.0f);
						} else {
							rigidbody2D.velocity = new Vector2 (X_SPEED, 0.0f);
						}
					}
					
					oneTimeEnded = true;
				}
				
				// Pins vx near ±1.2 while keeping its sign: 1.3 or more and 0 to 1.1 become 1.2,
				// the negative ranges become -1.2, and values within 0.1 of ±1.2 are kept.
				if (rigidbody2D.velocity.x >= X_SPEED + 0.1f) {
					
					rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
					
				} else if (rigidbody2D.velocity.x <= (X_SPEED - 0.1f) && rigidbody2D.velocity.x >= 0.0f) {
					
					rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
					
				} else if (rigidbody2D.velocity.x >= (-X_SPEED + 0.1f) && rigidbody2D.velocity.x < 0.0f) {
					
					rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
					
				} else if (rigidbody2D.velocity.x <= -X_SPEED - 0.1f) {
					
					rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
					
				}
			}
			else{
				// Re-arms the launch while the body is kinematic.
				oneTimeEnded = false;
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D c)
	{

		// Side walls send the ball away horizontally. In boss stages the contact also turns the
		// body dynamic.
		if (c.name == "right_bar") {

			//壁に当たったら終了
			if (isBossStage) {

				if (!bounded) {
					bounded = true;
				}
				
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}

			}

			rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
			
		} else if (c.name == "left_bar") {

			//壁に当たったら終了
			if (isBossStage) {
				
				if (!bounded) {
					bounded = true;
				}
				
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
				
			}
			
			rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
			
		} else if (c.name == "under_bar") {
			
			//壁に当たったら終了
			if (isBossStage) {
				
				if (!bounded) {
					bounded = true;
				}
				
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
			
			// The floor replaces the vertical speed with Y_SPEED, giving each size a fixed bounce
			// height.
			rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, Y_SPEED);
			
		} else if (c.name == "upper_bar") {
			
			//壁に当たったら終了
			if (isBossStage) {
				
				if (!bounded) {
					bounded = true;
				}
				
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
			
		} else {
			
			// In boss stages a "renga" contact frees the body like a wall does, without changing
			// its velocity.
			if (c.name.Contains("renga") && isBossStage) {
				
				if (!bounded) {
					bounded = true;
				}
				
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
		}
				
		//ダメージ演出
		if (c.name.StartsWith ("Reimu_Ofuda") || c.name.StartsWith ("Youmu_Shot_Right") || c.name.StartsWith ("Youmu_Shot_Left") ) {

			// These projectiles are destroyed on contact. Other "Youmu_Shot" names fall to the
			// next branch.
			Destroy (c.gameObject);
			
		} else if (c.name.StartsWith ("Youmu_Shot")) {
			
			// Expects a Slash component; its pierce count is lowered instead of destroying the
			// shot.
			Slash slash = c.GetComponent<Slash>();
			slash.pierceDecrement();
			
		} else if(c.name.StartsWith("Laser") || c.name.StartsWith("Def_Laser")) {
			//レーザ自体が削除される
			Destroy(c.gameObject.transform.parent.gameObject);
			
		} else if(c.name.StartsWith("maspa")){
			
			//なにもない
			
		} else if(c.name.StartsWith("Youmu_Kengeki")) {

		}
		
		//当たって自らも消滅する攻撃たち
		if (c.name.StartsWith ("Reimu_Ofuda") || c.name.StartsWith ("maspa") || c.name.StartsWith ("Laser") || c.name.StartsWith("Def_Laser") || c.name.StartsWith ("Youmu_Shot") || c.name.StartsWith("Youmu_Kengeki") ) {
			
			// Every attack matched here destroys the ball after the split and drops.
			CommonControl.doPlayPangSe = true;
			
			// Each of the four larger sizes spawns its effect and two prefabs of the next size
			// down at this position.
			if (gameObject.name.StartsWith ("kedama_250")) {
				Instantiate (pang_250, gameObject.transform.position, Quaternion.identity);
				
				CommonControl.scorePlus (250);
				
				Instantiate (kedama_200_R, gameObject.transform.position, Quaternion.identity);
				Instantiate (kedama_200_L, gameObject.transform.position, Quaternion.identity);
				
			} else if (gameObject.name.StartsWith ("kedama_200")) {
				Instantiate (pang_200, gameObject.transform.position, Quaternion.identity);
				
				CommonControl.scorePlus (200);
				
				Instantiate (kedama_150_R, gameObject.transform.position, Quaternion.identity);
				Instantiate (kedama_150_L, gameObject.transform.position, Quaternion.identity);
				
			} else if (gameObject.name.StartsWith ("kedama_150")) {
				Instantiate (pang_150, gameObject.transform.position, Quaternion.identity);
				
				CommonControl.scorePlus (150);
				
				Instantiate (kedama_100_R, gameObject.transform.position, Quaternion.identity);
				Instantiate (kedama_100_L, gameObject.transform.position, Quaternion.identity);
				
			} else if (gameObject.name.StartsWith ("kedama_100")) {			

				Instantiate (pang_100, gameObject.transform.position, Quaternion.identity);
								
				CommonControl.scorePlus (100);
				
				Instantiate (kedama_50_R, gameObject.transform.position, Quaternion.identity);
				Instantiate (kedama_50_L, gameObject.transform.position, Quaternion.identity);
				
			} else if (gameObject.name.StartsWith ("kedama_50")) {
				Instantiate (pang_50, gameObject.transform.position, Quaternion.identity);
				
				// The smallest size only scores and plays its effect.
				CommonControl.scorePlus (50);
				
			}
			
			// Several markers can match, and each one spawns its item.
			if (gameObject.name.IndexOf ("_P") >= 0) {
				//パワーアイテムをばらまく
				Instantiate (Power, gameObject.transform.position, Quaternion.identity);
				
			}
			
			if (gameObject.name.IndexOf ("_B") >= 0) {
				//ボムをばら撒く
				Instantiate (Bomb, gameObject.transform.position, Quaternion.identity);
			}
			
			//消滅
			Destroy (gameObject);
		}
	}
}
