/*
 * Runs one splitting ball enemy. It moves at a fixed horizontal speed, bounces off named walls,
 * and on a player-attack hit plays an effect, adds score, splits into two smaller balls and drops
 * items. Start picks the floor-bounce speed from the object's own name and finds the pause parent.
 * Update applies a launch velocity once, then keeps horizontal speed pinned near ±X_SPEED.
 * OnTriggerEnter2D handles walls and hits. Each spawned object is parented under the pause parent,
 * and also registered with its Pausable when Common.SAKUYA is the current character and
 * StageControl.isSuper is set.
 */
using UnityEngine;
using LitJson;

public class kedamap : MonoBehaviour
{
	/// <summary>
	/// These letters are tried, in order, right after the size prefix of this object's name by
	/// kedamaNameCreater, so the children keep the same letter.
	/// </summary>
	private const string B = "b";
	private const string G = "g";
	private const string O = "o";
	private const string P = "p";
	private const string Y = "y";
	/// <summary>
	/// L or R joined with C forms the end of each child name; for example R + C gives "_R_C".
	/// </summary>
	private const string L = "_L";
	private const string R = "_R";
	private const string C = "_C";

	/// <summary>
	/// X_SPEED is set to 1.2 in Start and is the only horizontal speed the code steers toward.
	/// Y_SPEED is the upward speed given on touching "under_bar".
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
	/// Filled only by the hit branches of the four larger sizes. The smallest-size branch assigns
	/// neither, so the null checks after the branches skip renaming for it.
	/// </summary>
	private string leftObjName;
	private string rightObjName;
	private GameObject leftObj;
	private GameObject rightObj;

	/// <summary>
	/// Launch velocity in boss stages for balls whose isCreated is false.
	/// </summary>
	public float X_SPEED_START;
	public float Y_SPEED_START;

	public GameObject Power;
	public GameObject Bomb;
	public GameObject Iku;
	public GameObject Sukima;	
	
	/// <summary>
	/// Makes the launch velocity apply only once. Outside boss stages it is cleared while the body
	/// is kinematic, so the launch repeats each time the body turns dynamic again.
	/// </summary>
	private bool oneTimeEnded = false;
	/// <summary>
	/// isLeft picks the sign of the launch's horizontal speed. When isCreated is true, the launch
	/// is an upward hop of 3 instead of a level start.
	/// </summary>
	public bool isLeft = false;
	public bool isCreated = false;
	/// <summary>
	/// Set on the first wall or "renga" contact in boss stages.
	/// </summary>
	private bool bounded = false;
	//ボス用
	public bool isBossStage		= false;

	/// <summary>
	/// Start expects a scene object named "PausableObject". Every spawn in OnTriggerEnter2D uses
	/// its transform.
	/// </summary>
	private GameObject pausableObj;

	// Use this for initialization
	void Start ()
	{
		//ボスのときは落ちない
		if (isBossStage) {
			// Boss-stage balls start kinematic and hold still until a wall contact, or the
			// isCreated launch in Update, makes them dynamic.
			rigidbody2D.isKinematic = true;
		}

		X_SPEED = 1.2f;
		
		// The bounce speed grows by 0.5 per size step, so "kedama_150" gets 6.5. A name matching
		// no prefix leaves Y_SPEED at 0, so a floor contact would zero the vertical speed.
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
		
		pausableObj = GameObject.Find ("PausableObject");		
	}
	
	// Update is called once per frame
	void Update ()
	{
		//ボスのときは壁で跳ね返るように
		if (isBossStage) {
	
			//止まっているときは停止中
			if (StageControl.moveEnemy) {			
				
				// The launch waits until StageControl.moveEnemy is true, then runs a single time.
				if (!oneTimeEnded) {
					
					// Balls flagged isCreated become dynamic and hop up at 3. Others get the start
					// velocity but stay kinematic, so they glide at that velocity until a wall
					// contact changes them.
					if (isCreated) {
						//最初は落ちる						
						rigidbody2D.isKinematic = false;	
						
						if (isLeft) {
							rigidbody2D.velocity = new Vector2 (-X_SPEED, 3.0f);
						} else {
							rigidbody2D.velocity = new Vector2 (X_SPEED, 3.0f);
						}
					} else {					
						//横に移動
						rigidbody2D.velocity = new Vector2 (X_SPEED_START, Y_SPEED_START);
					}
					
					oneTimeEnded = true;
				}
				
				//大本(大)
				if (Application.loadedLevelName != "4-5" && !rigidbody2D.isKinematic) {
					
					// The clamp runs only for dynamic bodies and not in level "4-5". With X_SPEED
					// 1.2: vx of 1.3 or more becomes 1.2; 0 to 1.1 becomes 1.2; -1.1 to just below
					// 0 becomes -1.2; -1.3 or less becomes -1.2. Values within 0.1 of ±1.2, such
					// as 1.25, are left alone. This keeps the direction and pins the magnitude,
					// and vx of exactly 0 is sent right.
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
			}
		} else {        

			//再度動き出すとき
			//kinematicのときは弾に当たった時に
			if (!rigidbody2D.isKinematic) {
				
				// Outside boss stages the launch happens on the first frame the body is dynamic.
				// Until then the body is left where it is.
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
							// A level start: horizontal only, leaving gravity to bring the ball
							// down.
							rigidbody2D.velocity = new Vector2 (-X_SPEED, 0.0f);
						} else {
							rigidbody2D.velocity = new Vector2 (X_SPEED, 0.0f);
						}
					}
					
					oneTimeEnded = true;
				}
				
				if (rigidbody2D.velocity.x >= X_SPEED + 0.1f) {
					
					rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
					
				} else if (rigidbody2D.velocity.x <= (X_SPEED - 0.1f) && rigidbody2D.velocity.x >= 0.0f) {
					
					rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
					
				} else if (rigidbody2D.velocity.x >= (-X_SPEED + 0.1f) && rigidbody2D.velocity.x < 0.0f) {
					
					rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
					
				} else if (rigidbody2D.velocity.x <= -X_SPEED - 0.1f) {
					
					rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
					
				}
			} else {
				// Clearing the flag while kinematic re-arms the launch for the next time the body
				// becomes dynamic.
				oneTimeEnded = false;
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D c)
	{

		// Side walls force the horizontal speed away from the wall and keep the vertical speed. In
		// boss stages any wall or "renga" contact also makes the body dynamic, which enables the
		// clamp in Update.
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
			
			// Floor contact replaces the vertical speed with the size's Y_SPEED, so each size
			// bounces to its own height whatever speed it fell with.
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
		if (c.name.StartsWith ("Reimu_Ofuda") || c.name.StartsWith ("Youmu_Shot_Right") || c.name.StartsWith ("Youmu_Shot_Left") || c.name.StartsWith ("Sakuya_Knife") ) {

			// These projectiles are removed on contact. The Right and Left prefixes are tested
			// here first, so the next branch only sees other "Youmu_Shot" names.
			Destroy (c.gameObject);
			
		} else if (c.name.StartsWith ("Youmu_Shot")) {
			
			// Expects a Slash component on the collider. The shot is left in place and only its
			// pierce count is lowered.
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
		if (c.name.StartsWith ("Reimu_Ofuda") || c.name.StartsWith ("maspa") || c.name.StartsWith ("Laser") || c.name.StartsWith("Def_Laser") || c.name.StartsWith ("Youmu_Shot") || c.name.StartsWith("Youmu_Kengeki") || c.name.StartsWith ("Sakuya_Knife") ) {
			
			// Every hit that reaches this block splits the ball and destroys it. The score is 100
			// times the size in the name: 250 gives 25000 and 50 gives 5000.
			CommonControl.doPlayPangSe = true;
			
			if (gameObject.name.StartsWith ("kedama_250")) {

                // The effect goes under pausableObj so pausing also covers it. When Sakuya's
                // super is active, it is also registered so the super pause freezes it.
                GameObject pang250 = (GameObject)Instantiate(pang_250, gameObject.transform.position, Quaternion.identity);
                pang250.transform.parent = pausableObj.transform;
				
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang250);
				}

				CommonControl.scorePlus (25000);
				
				// For example "kedama_250b" with R + C gives "kedama_200b_R_C". A name with none
				// of the letters gives "kedama_200_R_C".
				rightObjName = kedamaNameCreater ("kedama_250", "kedama_200", R + C);
				leftObjName = kedamaNameCreater ("kedama_250", "kedama_200", L + C);
				
				// The names are set after the branches but in the same call, before the children's
				// Start runs on a later frame. So each child's Start reads its new name when
				// picking Y_SPEED.
				rightObj = Instantiate (kedama_200_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate (kedama_200_L, gameObject.transform.position, Quaternion.identity) as GameObject;
				
				rightObj.transform.parent = pausableObj.transform;
				leftObj.transform.parent  = pausableObj.transform;
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}

			} else if (gameObject.name.StartsWith ("kedama_200")) {

                GameObject pang200 = (GameObject)Instantiate(pang_200, gameObject.transform.position, Quaternion.identity);
                pang200.transform.parent = pausableObj.transform;

                if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
                {
                    pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang200);
                }
				
				
				CommonControl.scorePlus (20000);
				
				rightObjName = kedamaNameCreater ("kedama_200", "kedama_150", R + C);
				leftObjName = kedamaNameCreater ("kedama_200", "kedama_150", L + C);
				
				rightObj = Instantiate (kedama_150_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate (kedama_150_L, gameObject.transform.position, Quaternion.identity) as GameObject;
				
				rightObj.transform.parent = pausableObj.transform;
				leftObj.transform.parent  = pausableObj.transform;
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}
				
			} else if (gameObject.name.StartsWith ("kedama_150")) {

                GameObject pang150 = (GameObject)Instantiate(pang_150, gameObject.transform.position, Quaternion.identity);
                pang150.transform.parent = pausableObj.transform;

                if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
                {
                    pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang150);
                }
								
				CommonControl.scorePlus (15000);
				
				rightObjName = kedamaNameCreater ("kedama_150", "kedama_100", R + C);
				leftObjName = kedamaNameCreater ("kedama_150", "kedama_100", L + C);
				
				rightObj = Instantiate (kedama_100_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate (kedama_100_L, gameObject.transform.position, Quaternion.identity) as GameObject;
				
				rightObj.transform.parent = pausableObj.transform;
				leftObj.transform.parent  = pausableObj.transform;
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}

			} else if (gameObject.name.StartsWith ("kedama_100")) {

                GameObject pang100 = (GameObject)Instantiate(pang_100, gameObject.transform.position, Quaternion.identity);
                pang100.transform.parent = pausableObj.transform;

                if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
                {
                    pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang100);
                }

				
				CommonControl.scorePlus (10000);
				
				rightObjName = kedamaNameCreater ("kedama_100", "kedama_50", R + C);
				leftObjName = kedamaNameCreater ("kedama_100", "kedama_50", L + C);
				
				rightObj = Instantiate (kedama_50_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate (kedama_50_L, gameObject.transform.position, Quaternion.identity) as GameObject;
				
				rightObj.transform.parent = pausableObj.transform;
				leftObj.transform.parent  = pausableObj.transform;
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}

			} else if (gameObject.name.StartsWith ("kedama_50")) {

                GameObject pang50 = (GameObject)Instantiate(pang_50, gameObject.transform.position, Quaternion.identity);
                pang50.transform.parent = pausableObj.transform;

                if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
                {
                    pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang50);
                }
				
				// The smallest size only scores and plays its effect; it spawns no children.
				CommonControl.scorePlus (5000);				
				
			}
			
			if(rightObj != null){
				rightObj.name = rightObjName;
			}
			
			if(leftObj != null){
				leftObj.name  = leftObjName;
			}
			
			// Item drops are read from substrings of this ball's own name, and each marker that
			// matches spawns its item. Child names built by kedamaNameCreater contain none of
			// "_P", "_B", "_I" or "_S", so only the ball first given a marker drops that item.
			if (gameObject.name.IndexOf ("_P") >= 0) {
				//パワーアイテムをばらまく
				GameObject power = (GameObject)Instantiate (Power, gameObject.transform.position, Quaternion.identity);

                power.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(power);
				}
			}
			
			if (gameObject.name.IndexOf ("_B") >= 0) {
				//ボムをばら撒く
				GameObject bomb = (GameObject)Instantiate (Bomb, gameObject.transform.position, Quaternion.identity);

                bomb.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(bomb);
				}
			}
			
			if (gameObject.name.IndexOf("_I") >= 0) {
				//育をばら撒く
				GameObject iku = (GameObject)Instantiate (Iku, gameObject.transform.position, Quaternion.identity);

                iku.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(iku);
				}				
			}
			
			if (gameObject.name.IndexOf("_S") >= 0) {
				//隙間をばら撒く
				GameObject sukima = (GameObject)Instantiate (Sukima, gameObject.transform.position, Quaternion.identity);

                sukima.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(sukima);
				}				
			}
			
			//コンボ数を増やす
			Combo.incCombo();

			//消滅
			Destroy (gameObject);
		}
	}
	
	
	/// <summary>
	/// Checks the five letters in order, each directly after nowName, and keeps the first match.
	/// For example nowName "kedama_100", start "kedama_50" and end "_L_C" turn "kedama_100y..."
	/// into "kedama_50y_L_C".
	/// </summary>
	private string kedamaNameCreater (string nowName, string start, string end)
	{
		
		string result = string.Empty;
		
		if (gameObject.name.StartsWith (nowName + B)) {
			result = start + B + end;
		} else if (gameObject.name.StartsWith (nowName + G)) {
			result = start + G + end;
		} else if (gameObject.name.StartsWith (nowName + O)) {
			result = start + O + end;
		} else if (gameObject.name.StartsWith (nowName + P)) {
			result = start + P + end;
		} else if (gameObject.name.StartsWith (nowName + Y)) {
			result = start + Y + end;
		} else {			
			result = start + end;
		}
		
		return result;
	}
	
	/// <summary>
	/// Removes the ball with no effect, score, children or items, unlike a hit.
	/// </summary>
	public void kill ()
	{
		Destroy (gameObject);
	}
}
