/*
 * Drives one bouncing ball that splits on hit. It holds the ball's horizontal speed fixed, sets
 * its bounce height from its size, and when an attack object touches it, splits it into two
 * smaller balls, adds score and may drop items. Size, color and item drops are all carried in the
 * GameObject name: Start reads the name for bounce speed, OnTriggerEnter2D reads it to pick the
 * tier, and kedamaNameCreater and kedamaNameCreaterForItem build the children's names. Update
 * applies a launch velocity once and then snaps horizontal speed to ±X_SPEED every frame.
 * setBossStage and setStartSpeed take effect only if called before Start or the first boss-stage
 * launch.
 */
using UnityEngine;

/// <summary>
/// There is one instance per ball, and it destroys itself on its first lethal hit, so per-ball
/// flags such as oneTimeEnded and bounded last only as long as that ball.
/// </summary>
public class kedama : MonoBehaviour {
	/// <summary>
	/// These are the color letters that follow the size number in a ball name, for example the "g"
	/// in "kedama_150g_R_C". kedamaNameCreater copies the matching letter onto the children.
	/// </summary>
	private const string B = "b";
	private const string G = "g";
	private const string O = "o";
	private const string P = "p";
	private const string Y = "y";
	private const string S = "s";
	/// <summary>
	/// Side and tail suffixes for child names. Every split passes R + C or L + C, so a child name
	/// ends in "_R_C" or "_L_C" before any item suffix.
	/// </summary>
	private const string L = "_L";
	private const string R = "_R";
	private const string C = "_C";

	/// <summary>
	/// The horizontal speed the ball is held to, set to 1.2 in Start. Update and the side bars keep
	/// velocity.x at plus or minus this value.
	/// </summary>
	private float X_SPEED;
	/// <summary>
	/// The vertical speed given on each under_bar contact. Start picks it from the size in the
	/// name, so larger sizes up to 250 bounce higher.
	/// </summary>
	private float Y_SPEED;

	//kedama for pang
	public GameObject pang_50;
	public GameObject pang_100;
	public GameObject pang_150;
	public GameObject pang_200;
	public GameObject pang_250;
	//R,L kedama per 50pt
	public GameObject kedama_50_L;
	public GameObject kedama_50_R;
	public GameObject kedama_100_L;
	public GameObject kedama_100_R;
	public GameObject kedama_150_L;
	public GameObject kedama_150_R;
	public GameObject kedama_200_L;
	public GameObject kedama_200_R;
	public GameObject kedama_250_L;
	public GameObject kedama_250_R;
	public GameObject kedama_300_L;
	public GameObject kedama_300_R;
	public GameObject kedama_350_L;
	public GameObject kedama_350_R;
	public GameObject kedama_400_L;
	public GameObject kedama_400_R;

	/// <summary>
	/// Names built for the two children during a hit. They are applied after the tier branch has
	/// spawned the objects.
	/// </summary>
	private string leftObjName;
	private string rightObjName;

	/// <summary>
	/// The children spawned by the current hit. The smallest tier assigns nothing here.
	/// </summary>
	private GameObject leftObj;
	private GameObject rightObj;

	//For Boss stage
	public float X_SPEED_START;
	public float Y_SPEED_START;
	
	//For item spawn
	public GameObject Power;
	public GameObject Bomb;
	public GameObject Iku;
	public GameObject Sukima;

	/// <summary>
	/// Marks that the one-time launch velocity in Update has been applied. Outside boss stages it
	/// is cleared while the body is kinematic, so the launch is applied again whenever the body
	/// turns dynamic.
	/// </summary>
	private bool oneTimeEnded = false;

	/// <summary>
	/// isLeft picks a negative-x launch direction. isCreated marks a ball born from a split, which
	/// launches upward at y = 3.
	/// </summary>
	public bool isLeft;
	public bool isCreated;
	/// <summary>
	/// Set on the first bar or renga contact in a boss stage. After that, Update stops checking for
	/// a stalled zero velocity.
	/// </summary>
	private bool bounded = false;
	public bool isBossStage = false;

	/// <summary>
	/// Parents looked up by name in Start. Spawned balls and effects go under PausableObject, and
	/// items go under AllPauser.
	/// </summary>
	private GameObject pausableObj = null;
	private GameObject allPauserObj = null;
	// Use this for initialization
	void Start () {
		//initialize
		if (isBossStage) {
			// Boss-stage balls start frozen. Update turns physics back on for split children, and
			// any bar or renga contact turns it on for every ball.
			rigidbody2D.isKinematic = true;
		}
	
		//デフォルトの固定値をセットする。
		X_SPEED = 1.2f;
		
		//Nameによって、SpeedをSetする
		if (gameObject.name.StartsWith("kedama_250")){
			Y_SPEED = 7.5f;
		} else if (gameObject.name.StartsWith("kedama_200")){
			Y_SPEED = 7f;
		} else if (gameObject.name.StartsWith("kedama_150")){
			Y_SPEED = 6.5f;
		} else if (gameObject.name.StartsWith("kedama_100")){
			Y_SPEED = 6f;
		} else if (gameObject.name.StartsWith("kedama_50")){
			Y_SPEED = 5.5f;
		} else {
			Y_SPEED = 7.5f;
		}

		// Start runs after the spawner has renamed a new child in the same call, so the name
		// checks above see the child name. If these lookups find nothing, the fields stay null and
		// the guarded parenting steps below are skipped.
		pausableObj = GameObject.Find ("PausableObject");
		allPauserObj = GameObject.Find ("AllPauser");
	}
	// Update is called once per frame
	void Update () {
		//何故か, Player通過して端まで行くと重力が多重掛け
		//または低重力がかかる為。
		//velocity.ysmillを意図的に代入
		//また、velocity.magnitudeがおそくなる原因は貫通して、端までいくとき。
		if (isBossStage) {
			// In a boss stage nothing happens until StageControl.moveEnemy is true. Until then the
			// ball keeps the kinematic state Start gave it.
			if (StageControl.moveEnemy) {
				if (!oneTimeEnded) {
					// Split children switch to dynamic physics and hop up at y = 3 toward the side
					// given by isLeft. Other balls get the setStartSpeed velocity but stay
					// kinematic until a trigger contact turns physics on.
					if (isCreated)
					{
						rigidbody2D.isKinematic = false;
						//左から生成されたタマの場合
						if (isLeft){
							rigidbody2D.velocity = new Vector2(-X_SPEED, 3);
						//右から生成されたタマの場合
						} else {
							rigidbody2D.velocity = new Vector2(X_SPEED, 3);
						}
					} else {
						rigidbody2D.velocity = new Vector2(X_SPEED_START, Y_SPEED_START);
					}
					oneTimeEnded = true;
				} else if (!bounded) {
					//Ensure
					if (rigidbody2D.velocity.x == 0f)
					{
						if (rigidbody2D.velocity.y == 0f)
						{
							rigidbody2D.velocity = new Vector2(X_SPEED_START, Y_SPEED_START);
						}
					}
				}
			
				// In the level named "4-5" the horizontal clamp is skipped, and x speed is left to
				// physics.
				if (Application.loadedLevelName != "4-5")
				{
					if (!rigidbody2D.isKinematic) {
						//ベクトルの大きさを調整
						if (rigidbody2D.velocity.x >= X_SPEED + 0.1f) {
							rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
						} else if (rigidbody2D.velocity.x <= X_SPEED - 0.1f &&
						           rigidbody2D.velocity.x >= 0) {
							rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
						} else if (rigidbody2D.velocity.x >= -X_SPEED + 0.1f &&
						           rigidbody2D.velocity.x < 0) {
							rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
						} else if (rigidbody2D.velocity.x <= -X_SPEED - 0.1f) {
							rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
						}
					}
				}
			}
		} else {
			// Outside boss stages nothing here turns the body dynamic. The launch and clamp run
			// only while it already is.
			if (!rigidbody2D.isKinematic) {
				if (!oneTimeEnded) {
					// Split children hop up at y = 3, while other balls start moving level. In
					// both cases isLeft chooses the side.
					if (isCreated) {
						if (isLeft) {
							rigidbody2D.velocity = new Vector2(-X_SPEED, 3);
						} else {
							rigidbody2D.velocity = new Vector2(X_SPEED, 3);
						}
					} else {
						if (isLeft) {
							rigidbody2D.velocity = new Vector2(-X_SPEED, 0);
						} else {
							rigidbody2D.velocity = new Vector2(X_SPEED, 0);
						}
					}
					oneTimeEnded = true;
				}
				//ベクトルの大きさを調整
				if (rigidbody2D.velocity.x >= X_SPEED + 0.1f) {
					rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
				} else if (rigidbody2D.velocity.x <= X_SPEED - 0.1f && 
				    rigidbody2D.velocity.x >= 0){
					rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
				} else if (rigidbody2D.velocity.x >= -X_SPEED + 0.1f && 
				           rigidbody2D.velocity.x < 0){
					rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
				} else if (rigidbody2D.velocity.x <= -X_SPEED - 0.1f) {
					rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
				}
			} else {
				// While the body is kinematic, the launch flag is cleared so the initial velocity
				// is set again on the first dynamic frame.
				oneTimeEnded = false;
			}
		}
	}
	//tamaVecInit
	void OnTriggerEnter2D (Collider2D c){
		//エッジ部分,"right, left, under, upperbar"における固定挙動
		if (c.name == "right_bar"){
			// Side bars reverse x to a fixed speed pointing back into the field. The under bar
			// sets y to Y_SPEED, so each bounce starts at the same upward speed however fast the
			// ball fell. In a boss stage, any bar or renga contact also sets bounded and turns
			// physics on.
			if (isBossStage) {
				if (!bounded) {
					bounded = true;
				}
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
			// Hitting the right bar always sends the ball left at X_SPEED and keeps the current
			// vertical speed.
			rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
		} else if (c.name == "left_bar") {
			if (isBossStage) {
				if (!bounded) {
					bounded = true;
				}
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
			rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
		} else if (c.name == "under_bar") {
			if (isBossStage) {
				if (!bounded) {
					bounded = true;
				}
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
			//速度を固定化
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Y_SPEED);
		} else if (c.name == "upper_bar") {
			// The upper bar, and any collider whose name contains "renga", change no velocity
			// here. They only affect the boss-stage flags.
			if (isBossStage) {
				if (!bounded) {
					bounded = true;
				}
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
		} else if (c.name.Contains("renga")) {
			if (isBossStage) {
				if (!bounded) {
					bounded = true;
				}
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
		}

		//Destroy bullet
		//霊夢の攻撃がかわされたとき, ofudaを削除。
		if (c.name.StartsWith("Reimu_Ofuda")) {
			// Attack objects that touch a ball are handled here. Youmu_Shot_Right and
			// Youmu_Shot_Left must be tested before the bare Youmu_Shot prefix, because they also
			// start with it.
			Destroy (c.gameObject);
		//妖夢の攻撃がかわされたとき、オブジェクトを削除
		} else if (c.name.StartsWith("Youmu_Shot_Right")) {
			Destroy (c.gameObject);
		} else if (c.name.StartsWith("Youmu_Shot_Left")){
			Destroy (c.gameObject);
		} else if (c.name.StartsWith("Youmu_Shot")){
			// Other Youmu_Shot objects survive the hit and only have their pierce count lowered
			// through Slash.
			Slash slashScript = c.GetComponent<Slash>();
			slashScript.pierceDecrement();
		} else if (c.name.StartsWith("Laser") ||
		           c.name.StartsWith("Def_Laser")) {
			// Laser and Def_Laser colliders sit on a child object, so the parent is destroyed to
			// remove the whole laser.
			Destroy (c.gameObject.transform.parent.gameObject);
		} else if (c.name.StartsWith("Sakuya_Knife")) {
			Destroy (c.gameObject);
		}
		//kedama has destroyed
		if (c.name.StartsWith("Reimu_Ofuda") ||
		    c.name.StartsWith("maspa") ||
		    c.name.StartsWith("Laser") ||
		    c.name.StartsWith("Def_Laser") ||
		    c.name.StartsWith("Youmu_Shot") ||
		    c.name.StartsWith("Youmu_Kengeki") ||
		    c.name.StartsWith("Sakuya_Knife")) {

			// Every prefix in the list above kills the ball, including maspa and Youmu_Kengeki,
			// which the previous step does not remove. The tier branches below are matched by the
			// size in this ball's name, from 450 downward.
			CommonControl.doPlayPangSe = true;
			//Generate PANG
			//450pt
			if (gameObject.name.StartsWith("kedama_450")){
				// Each tier spawns an effect and adds a score of size times 100, so 450 gives
				// 45000. It then builds child names one size down and spawns two children. Here
				// the prefabs are the 250 ones but the names say kedama_400, so the children
				// bounce, score and split by the 400 name.
				GameObject pang250 = (GameObject)Instantiate(pang_250, gameObject.transform.position, Quaternion.identity);
				if (pang250 != null && pausableObj != null)
				{
					pang250.transform.parent = pausableObj.transform;
				}
				// While the current character is Sakuya and StageControl.isSuper is set, every
				// object spawned by a hit is passed to Pausable.addSuperPausingRigidbody. This
				// repeats for effects, children and items.
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang250);
				}

				//kedama: score plus
				CommonControl.scorePlus(45000);

				//If Kedama was not an item 
				rightObjName = kedamaNameCreater("kedama_450", "kedama_400", R + C);
				leftObjName = kedamaNameCreater("kedama_450", "kedama_400", L + C);
				//If Kedama is an item, should change some settings
				rightObjName = kedamaNameCreaterForItem(rightObjName);
				leftObjName = kedamaNameCreaterForItem(leftObjName);
				
				//SplitKedama
				rightObj = Instantiate(kedama_250_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate(kedama_250_L, gameObject.transform.position, Quaternion.identity) as GameObject;

				if (rightObj != null && pausableObj != null)
				{
					rightObj.transform.parent = pausableObj.transform;
				}
				if (leftObj != null && pausableObj != null)
				{
					leftObj.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}
				//400pt
			} else if (gameObject.name.StartsWith("kedama_400")){
				GameObject pang250 = (GameObject)Instantiate(pang_250, gameObject.transform.position, Quaternion.identity);
				if (pang250 != null && pausableObj != null)
				{
					pang250.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang250);
				}

				//kedama: score plus
				CommonControl.scorePlus(40000);

				//If Kedama was not an item 
				rightObjName = kedamaNameCreater("kedama_400", "kedama_350", R + C);
				leftObjName = kedamaNameCreater("kedama_400", "kedama_350", L + C);
				//If Kedama is an item, should change some settings
				rightObjName = kedamaNameCreaterForItem(rightObjName);
				leftObjName = kedamaNameCreaterForItem(leftObjName);

				//SplitKedama
				rightObj = Instantiate(kedama_200_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate(kedama_200_L, gameObject.transform.position, Quaternion.identity) as GameObject;

				if (rightObj != null && pausableObj != null)
				{
					rightObj.transform.parent = pausableObj.transform;
				}
				if (leftObj != null && pausableObj != null)
				{
					leftObj.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}
				//350pt
			} else if (gameObject.name.StartsWith("kedama_350")){
				GameObject pang250 = (GameObject)Instantiate(pang_250, gameObject.transform.position, Quaternion.identity);
				if (pang250 != null && pausableObj != null)
				{
					pang250.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang250);
				}

				//kedama: score plus
				CommonControl.scorePlus(35000);

				//If Kedama was not an item 
				rightObjName = kedamaNameCreater("kedama_350", "kedama_300", R + C);
				leftObjName = kedamaNameCreater("kedama_350", "kedama_300", L + C);
				//If Kedama is an item, should change some settings
				rightObjName = kedamaNameCreaterForItem(rightObjName);
				leftObjName = kedamaNameCreaterForItem(leftObjName);

				//SplitKedama
				rightObj = Instantiate(kedama_200_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate(kedama_200_L, gameObject.transform.position, Quaternion.identity) as GameObject;

				if (rightObj != null && pausableObj != null)
				{
					rightObj.transform.parent = pausableObj.transform;
				}
				if (leftObj != null && pausableObj != null)
				{
					leftObj.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}
				//300pt
			} else if (gameObject.name.StartsWith("kedama_300")){
				GameObject pang250 = (GameObject)Instantiate(pang_250,  gameObject.transform.position, Quaternion.identity);
				if (pang250 != null && pausableObj != null)
				{
					pang250.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang250);
				}

				//kedama: score plus
				CommonControl.scorePlus(30000);

				//If Kedama was not an item 
				rightObjName = kedamaNameCreater("kedama_300", "kedama_250", R + C);
				leftObjName = kedamaNameCreater("kedama_300", "kedama_250", L + C);
				//If Kedama is an item, should change some settings
				rightObjName = kedamaNameCreaterForItem(rightObjName);
				leftObjName = kedamaNameCreaterForItem(leftObjName);

				//SplitKedama
				rightObj = Instantiate(kedama_200_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate(kedama_200_L, gameObject.transform.position, Quaternion.identity) as GameObject;

				if (rightObj != null && pausableObj != null)
				{
					rightObj.transform.parent = pausableObj.transform;
				}
				if (leftObj != null && pausableObj != null)
				{
					leftObj.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}

				//250pt
			} else if (gameObject.name.StartsWith("kedama_250")){
				GameObject pang250 = (GameObject)Instantiate(pang_250, gameObject.transform.position, Quaternion.identity);
				if (pang250 != null && pausableObj != null)
				{
					pang250.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang250);
				}

				//kedama: score plus
				CommonControl.scorePlus(25000);

				//If Kedama was not an item 
				rightObjName = kedamaNameCreater("kedama_250", "kedama_200", R + C);
				leftObjName = kedamaNameCreater("kedama_250", "kedama_200", L + C);
				//If Kedama is an item, should change some settings
				if (gameObject.name.StartsWith("kedama_250s")){
					rightObjName = kedamaNameCreaterForItem(rightObjName);
					leftObjName = kedamaNameCreaterForItem(leftObjName);
				}

				//SplitKedama
				rightObj = Instantiate(kedama_200_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate(kedama_200_L, gameObject.transform.position, Quaternion.identity) as GameObject;

				if (rightObj != null && pausableObj != null)
				{
					rightObj.transform.parent = pausableObj.transform;
				}
				if (leftObj != null && pausableObj != null)
				{
					leftObj.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}
				//200pt
			} else if (gameObject.name.StartsWith("kedama_200")){
				// From 200 down, the prefab matches the child name: 200 spawns kedama_150 prefabs
				// named kedama_150, and so on down to 100 spawning kedama_50.
				GameObject pang200 = (GameObject)Instantiate(pang_200, gameObject.transform.position, Quaternion.identity);
				if (pang200 != null && pausableObj != null)
				{
					pang200.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang200);
				}

				//kedama: score plus
				CommonControl.scorePlus(20000);

				//If Kedama was not an item
				rightObjName = kedamaNameCreater("kedama_200", "kedama_150", R + C);
				leftObjName = kedamaNameCreater("kedama_200", "kedama_150", L + C);
				if (gameObject.name.StartsWith("kedama_200s")){
					rightObjName = kedamaNameCreaterForItem(rightObjName);
					leftObjName = kedamaNameCreaterForItem(leftObjName);
				}

				//SplitKedama
				rightObj = Instantiate(kedama_150_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate(kedama_150_L, gameObject.transform.position, Quaternion.identity) as GameObject;

				if (rightObj != null && pausableObj != null)
				{
					rightObj.transform.parent = pausableObj.transform;
				}
				if (leftObj != null && pausableObj != null)
				{
					leftObj.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}

				//150pt
			} else if (gameObject.name.StartsWith("kedama_150")){
				GameObject pang150 = (GameObject)Instantiate(pang_150, gameObject.transform.position, Quaternion.identity);
				if (pang150 != null && pausableObj != null)
				{
					pang150.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang150);
				}

				//kedama: score plus
				CommonControl.scorePlus(15000);

				//If Kedama was not an item
				rightObjName = kedamaNameCreater("kedama_150", "kedama_100", R + C);
				leftObjName = kedamaNameCreater("kedama_150", "kedama_100", L + C);
				if (gameObject.name.StartsWith("kedama_150s")){
					rightObjName = kedamaNameCreaterForItem(rightObjName);
					leftObjName = kedamaNameCreaterForItem(leftObjName);
				}

				//SplitKedama
				rightObj = Instantiate(kedama_100_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate(kedama_100_L, gameObject.transform.position, Quaternion.identity) as GameObject;

				if (rightObj != null && pausableObj != null)
				{
					rightObj.transform.parent = pausableObj.transform;
				}
				if (leftObj != null && pausableObj != null)
				{
					leftObj.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}

				//100pt
			} else if (gameObject.name.StartsWith("kedama_100")){
				GameObject pang100 = (GameObject)Instantiate(pang_100, gameObject.transform.position, Quaternion.identity);
				if (pang100 != null && pausableObj != null)
				{
					pang100.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper && pausableObj != null)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang100);
				}

				//kedama: score plus
				CommonControl.scorePlus(10000);

				//If Kedama was not an item
				rightObjName = kedamaNameCreater("kedama_100", "kedama_50", R + C);
				leftObjName = kedamaNameCreater("kedama_100", "kedama_50", L + C);
				if (gameObject.name.StartsWith("kedama_100s")){
					rightObjName = kedamaNameCreaterForItem(rightObjName);
					leftObjName = kedamaNameCreaterForItem(leftObjName);
				}

				//SplitKedama
				rightObj = Instantiate(kedama_50_R, gameObject.transform.position, Quaternion.identity) as GameObject;
				leftObj = Instantiate(kedama_50_L, gameObject.transform.position, Quaternion.identity) as GameObject;

				if (rightObj != null && pausableObj != null)
				{
					rightObj.transform.parent = pausableObj.transform;
				}
				if (leftObj != null && pausableObj != null)
				{
					leftObj.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(rightObj);
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(leftObj);
				}
				//50pt
			} else if (gameObject.name.StartsWith("kedama_50")){
				// The smallest tier only scores and shows an effect. It spawns no children, so
				// this branch gives the naming step below nothing new to rename.
				GameObject pang50 = (GameObject)Instantiate(pang_50, gameObject.transform.position, Quaternion.identity);
				if (pang50 != null && pausableObj != null)
				{
					pang50.transform.parent = pausableObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang50);
				}

				//kedama: score plus
				CommonControl.scorePlus(5000);
			}

			//命名
			if (rightObj != null){
				// Names are set in the same call as Instantiate, before the children's Start runs,
				// so Start and later hits read these names. Example: a hit on "kedama_200g_R_C"
				// produces "kedama_150g_R_C" and "kedama_150g_L_C".
				rightObj.name = rightObjName;
			}
			if (leftObj != null){
				leftObj.name = leftObjName;
			}

			//もし、Kedamaがアイテムだった場合
			if (gameObject.name.IndexOf("_P") >= 0){
				GameObject item_obj = (GameObject)Instantiate(Power, gameObject.transform.position, Quaternion.identity);
				if (item_obj != null && allPauserObj != null)
				{
					item_obj.transform.parent = allPauserObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item_obj);
				}
			}
			if (gameObject.name.IndexOf("_B") >= 0){
				GameObject item_obj = (GameObject)Instantiate(Bomb, gameObject.transform.position, Quaternion.identity);
				if (item_obj != null && allPauserObj != null)
				{
					item_obj.transform.parent = allPauserObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item_obj);
				}
			}
			if (gameObject.name.IndexOf("_I") >= 0){
				GameObject item_obj = (GameObject)Instantiate(Iku, gameObject.transform.position, Quaternion.identity);
				if (item_obj != null && allPauserObj != null)
				{
					item_obj.transform.parent = allPauserObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item_obj);
				}
			}
			if (gameObject.name.IndexOf("_S") >= 0){
				GameObject item_obj = (GameObject)Instantiate(Sukima, gameObject.transform.position, Quaternion.identity);
				if (item_obj != null && allPauserObj != null)
				{
					item_obj.transform.parent = allPauserObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item_obj);
				}
			}

			// The combo is raised once per kill, and then the ball removes itself.
			Combo.incCombo();
			Destroy (gameObject);
		}
	}
	/// <summary>
	/// Builds a child name by swapping the size prefix while keeping the color letter. nowName is
	/// this ball's size prefix, start is the child's prefix and end is the side suffix. With the
	/// name "kedama_300y_L_C", nowName "kedama_300", start "kedama_250" and end "_L_C", the result
	/// is "kedama_250y_L_C". A name without one of the six colors gives start + end, for example
	/// "kedama_250_L_C". The parent's item suffixes are not copied.
	/// </summary>
	private string kedamaNameCreater(string nowName, string start, string end){
		string tmpObjName = string.Empty;
		//if it has b as color
		if (gameObject.name.StartsWith(nowName + B)){
			tmpObjName = start + B + end;
			//if it has g as color
		} else if (gameObject.name.StartsWith(nowName + G)){
			tmpObjName = start + G + end;
			//if it has o as color
		} else if (gameObject.name.StartsWith(nowName + O)){
			tmpObjName = start + O + end;
			//if it has p as color
		} else if (gameObject.name.StartsWith(nowName + P)){
			tmpObjName = start + P + end;
			//if it has y as color
		} else if (gameObject.name.StartsWith(nowName + Y)){
			tmpObjName = start + Y + end;
			//if it has s as color
		} else if (gameObject.name.StartsWith(nowName + S)){
			tmpObjName = start + S + end;
		} else {
			tmpObjName = start + end;
		}
		return tmpObjName;
	}
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so randomNum is 0 to 99. The odds are 96% no
	/// item, 2% "_B", 1% "_I" and 1% "_S".
	/// </summary>
	private string kedamaNameCreaterForItem(string nowName){
		//When Kedama is an item, change the name
		string tmpObjName = nowName;
		// The four ranges cover every value from 0 to 99 with no overlap, so exactly one branch
		// runs. The suffix is appended after the side suffix, as in "kedama_100b_R_C_B", and the
		// drop checks in OnTriggerEnter2D read it back when that child dies.
		int randomNum = Random.Range(0, 100);
		if (0 <= randomNum && randomNum <= 95){
			;
		} else if (96 <= randomNum && randomNum <= 97){
			tmpObjName += "_B";
		} else if (98 <= randomNum && randomNum <= 98){
			tmpObjName += "_I";
		} else if (99 <= randomNum && randomNum <= 99){
			tmpObjName += "_S";
		}
		return tmpObjName;
	}
	/// <summary>
	/// Removes this ball with no score, split, effect or drop.
	/// </summary>
	public void kill(){
		Destroy(gameObject);
	}
	/// <summary>
	/// Only the boss-stage Update uses these values, for balls with isCreated false and for the
	/// zero-velocity restart. The launch is applied once, so they must be set before
	/// StageControl.moveEnemy turns true.
	/// </summary>
	public void setStartSpeed(float x, float y){
		X_SPEED_START = x;
		Y_SPEED_START = y;
	}
	/// <summary>
	/// Start reads isBossStage only once, to freeze the body, so this must be called before Start
	/// for that freeze to happen. Update and the trigger handler read it every time.
	/// </summary>
	public void setBossStage(bool b){
		isBossStage = b;
	}
}
