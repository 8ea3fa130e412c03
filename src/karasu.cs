/*
 * Drives an enemy that moves on diagonals, flips its sprite to match its horizontal speed and,
 * when a player attack hits it, breaks into two smaller copies, adds score and may drop items. On
 * boss stages Start makes it kinematic with no diagonal correction until it touches a wall. Update
 * adds a single push on the first non-kinematic frame. After that, while bounded is true, it keeps
 * forcing the velocity back onto a diagonal. OnTriggerEnter2D matches collider names by prefix to
 * decide which projectiles are used up and whether this object breaks.
 */
using UnityEngine;

public class karasu : MonoBehaviour {

	/// <summary>
	/// Force per axis, used both for the first push and for every diagonal correction; because the
	/// x and y parts are equal, each push points at 45 degrees.
	/// </summary>
	private const float SPEED = 70f;

	/// <summary>
	/// Guards the single push. It is set after the push or after the boss-stage velocity is
	/// applied, and it is cleared on every frame the body is kinematic.
	/// </summary>
	private bool oneTimeEnded = false;
	private bool bounded = true;	//はねる壁があるならtrue -> rigidがkinematicの時はfalseにしとかないと無限

	public bool isLeft;			//左へ進むか
	public bool isCreated;		//殺したことによって生成されたか
	public float X_SPEED_START;	//左右のスピード
	public float Y_SPEED_START;	//上下のスピード
	public GameObject pang_50;
	public GameObject pang_100;
	public GameObject pang_150;
	public GameObject pang_200;
	public GameObject pang_250;
	public GameObject karasu_50_L;
	public GameObject karasu_50_R;
	public GameObject karasu_100_L;
	public GameObject karasu_100_R;
	public GameObject karasu_150_L;
	public GameObject karasu_150_R;
	public GameObject karasu_200_L;
	public GameObject karasu_200_R;
	private GameObject pausableObj;
	public GameObject Power;	//作成することもある
	public GameObject Bomb;		//作成することもある

	public bool isBossStage;	//ボス面では操られてる扱いで、動き方が変わる
	public bool defRight;		//最初から右（ボス面の場合だけ）

	private GameObject allPauserObj;

	// Use this for initialization
	void Start () {
		pausableObj = GameObject.Find("PausableObject");
		allPauserObj = GameObject.Find("AllPauser");

		if(isBossStage)		//ボス面では操られてる扱いで、動き方が変わる
		{
			gameObject.rigidbody2D.isKinematic = true;		//始まるまでは動かない
			bounded = false;		//ボス面ではねる壁がない
			if(defRight)			//右から出てくる場合は反転させる
				gameObject.transform.localScale = new Vector2(1, gameObject.transform.localScale.y);
		}
		else
		{
			if(!isLeft)		//右へいくときは
				gameObject.transform.localScale = new Vector2(-1, gameObject.transform.localScale.y);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Runs only on boss stages once StageControl.moveEnemy is set. While the body is still
		// kinematic, the else branch below clears oneTimeEnded each frame, so this velocity is
		// applied again every frame until a wall contact turns physics on. On that first
		// non-kinematic frame it is applied once more, and the push below is skipped.
		if((isBossStage) && (StageControl.moveEnemy) && (!oneTimeEnded))
		{
			rigidbody2D.velocity = new Vector2(X_SPEED_START, Y_SPEED_START);		//始まった瞬間のベロシティを設定
			oneTimeEnded = true;
		}

		if(!rigidbody2D.isKinematic)
		{
			if(!oneTimeEnded)	//一回だけやる
			{
				// The push is added once: spawned copies start upward (y +SPEED) and all others
				// downward, with the sign of x taken from isLeft.
				if(isCreated)	//生成された
				{
					//加速する
					if(isLeft)		//左に行く
						gameObject.rigidbody2D.AddForce(new Vector2(-SPEED, SPEED));
					else			//右に行く
						gameObject.rigidbody2D.AddForce(new Vector2(SPEED, SPEED));
				}
				else
				{
					if(isLeft)	//左に行く
						gameObject.rigidbody2D.AddForce(new Vector2(-SPEED, -SPEED));
					else		//右に行く
						gameObject.rigidbody2D.AddForce(new Vector2(SPEED, -SPEED));
				}
			
				oneTimeEnded = true;
			}
			float xvel = gameObject.rigidbody2D.velocity.x;
			float yvel = gameObject.rigidbody2D.velocity.y;
		
			// An x scale of 1 goes with leftward or zero x speed and -1 with rightward speed, and
			// the check flips the scale when the two disagree. For example, scale 1 with xvel 2
			// becomes -1. Only exact values of 1 and -1 are handled.
			if(gameObject.transform.localScale.x == 1)		//右へいく時
			{
				if(xvel > 0)		//反転する
				{
					gameObject.transform.localScale = new Vector2(-1, gameObject.transform.localScale.y);
				}
			}
			else if(gameObject.transform.localScale.x == -1)		//左へいく時
			{
				if(xvel <= 0)		//反転する
				{
					gameObject.transform.localScale = new Vector2(1, gameObject.transform.localScale.y);
				}
			}
		
			if(bounded)		//ボス道中は入らない
			{
				// Keeps the path diagonal after bounces. When the two speed parts differ in size,
				// the velocity is zeroed and a fresh equal push is given toward the quadrant the
				// old velocity pointed to. For example, (3, -1) gets a right-down push, and (0, 2)
				// counts as right-up because zero falls on the >= 0 side. A velocity with equal
				// parts, including (0, 0), is left alone.
				if(Mathf.Abs(xvel) != Mathf.Abs(yvel))		//斜めに動いてない
				{
					gameObject.rigidbody2D.velocity = new Vector2(0, 0);
					if(xvel >= 0 && yvel >= 0)		//右上へ動いて無い
					{
						gameObject.rigidbody2D.AddForce(new Vector2(SPEED, SPEED));		//右上へ動かす
					}
					else if(xvel < 0 && yvel < 0)	//左下へ動いてない
					{
						gameObject.rigidbody2D.AddForce(new Vector2(-SPEED, -SPEED));	//左下へ動かす
					}
					else if(xvel < 0 && yvel >= 0)		//左上へ動いてない
					{
						gameObject.rigidbody2D.AddForce(new Vector2(-SPEED, SPEED));	//左上へ動かす
					}
					else if(xvel >= 0 && yvel < 0)		//右下へ動いてない
					{
						gameObject.rigidbody2D.AddForce(new Vector2(SPEED, -SPEED));	//右下へ動かす
					}
				}
			}
		}
		else		//いちいち反転させる
		{
			if(isBossStage)
			{
				// On boss stages the body still gets the sprite flip while kinematic, using the
				// velocity set in the first block of Update.
				float xvel = gameObject.rigidbody2D.velocity.x;
			
				if(gameObject.transform.localScale.x == 1)		//右へいく時
				{
					if(xvel > 0)		//反転する
					{
						gameObject.transform.localScale = new Vector2(-1, gameObject.transform.localScale.y);
					}
				}
				else if(gameObject.transform.localScale.x == -1)		//左へいく時
				{
					if(xvel <= 0)		//反転する
					{
						gameObject.transform.localScale = new Vector2(1, gameObject.transform.localScale.y);
					}
				}
			}
			
			oneTimeEnded = false;		//またこの処理を入るように一回リセットしておく
		}
	}

	//衝突
	void OnTriggerEnter2D(Collider2D c)
	{
		// A wall is any collider whose name ends in _bar or contains renga. On boss stages the
		// first such contact turns on bouncing and physics, which starts the normal Update path.
		if(c.name.EndsWith("_bar") || c.name.Contains("renga"))		//はねる壁
		{
			if(isBossStage)		//ボス面では登場した時、反射できるようにする
			{
				if(!bounded)
				{
					bounded = true;
				}
				if(rigidbody2D.isKinematic)
				{
					rigidbody2D.isKinematic = false;
				}
			}
		}

		// Only these straight shots are destroyed. Names are tested by prefix, so any other
		// Youmu_Shot name falls through to the pierce branch below. Def_Laser needs its own test
		// because it does not start with Laser.
		if(c.name.StartsWith("Reimu_Ofuda") || c.name.StartsWith("Youmu_Shot_Right") || c.name.StartsWith("Youmu_Shot_Left") || c.name.StartsWith("Sakuya_Knife"))
		{
			Destroy(c.gameObject);
		}
		else if(c.name.StartsWith("Youmu_Shot"))		//真っ赤
		{
			Slash slash = c.GetComponent<Slash>();
			slash.pierceDecrement();			//貫通数を１へらす
		}
		else if(c.name.StartsWith("Laser"))
		{
			// The collider sits on a child object, so destroying the parent removes the whole
			// laser.
			Destroy(c.gameObject.transform.parent.gameObject);		//レーザーのGameObjectを親ごと消す
		}
		else if(c.name.StartsWith("Def_Laser"))
		{
			Destroy(c.gameObject.transform.parent.gameObject);		//レーザーのGameObjectを親ごと消す
		}

		// Any of these attacks breaks this enemy, including maspa and Youmu_Kengeki, which are not
		// removed above.
		if(c.name.StartsWith("Reimu_Ofuda") || c.name.StartsWith("maspa") || c.name.StartsWith("Laser") || c.name.StartsWith("Def_Laser") || c.name.StartsWith("Youmu_Shot") || c.name.StartsWith("Youmu_Kengeki") || c.name.StartsWith("Sakuya_Knife"))
		{
			CommonControl.doPlayPangSe = true;	//破壊音
			
			// Size is read from this object's own name prefix, largest first. Each size spawns its
			// hit effect and adds size times 100 points, so 250 gives 25000. Sizes above 50 also
			// spawn two copies of the next smaller size at the same spot, one R and one L. A 50
			// spawns no copies, which ends the chain.
			if(gameObject.name.StartsWith("karasu_250"))
			{
				GameObject boom = (GameObject)Instantiate(pang_250, gameObject.transform.position, Quaternion.identity);
				// Effects and copies are parented under PausableObject, while the items dropped
				// below go under AllPauser.
				boom.transform.parent = pausableObj.transform;
				// While Sakuya's super is active, each spawned object is registered with
				// Pausable so the time stop freezes it too.
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				CommonControl.scorePlus(25000);		//スコア増加
				
				boom = (GameObject)Instantiate(karasu_200_R, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				boom = (GameObject)Instantiate(karasu_200_L, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
			}
			else if(gameObject.name.StartsWith("karasu_200"))
			{
				GameObject boom = (GameObject)Instantiate(pang_200, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				CommonControl.scorePlus(20000);		//スコア増加
				
				boom = (GameObject)Instantiate(karasu_150_R, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				boom = (GameObject)Instantiate(karasu_150_L, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
			}
			else if(gameObject.name.StartsWith("karasu_150"))
			{
				GameObject boom = (GameObject)Instantiate(pang_150, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				CommonControl.scorePlus(15000);		//スコア増加
				
				boom = (GameObject)Instantiate(karasu_100_R, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				boom = (GameObject)Instantiate(karasu_100_L, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
			}
			else if(gameObject.name.StartsWith("karasu_100"))
			{
				GameObject boom = (GameObject)Instantiate(pang_100, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				CommonControl.scorePlus(10000);		//スコア増加

				boom = (GameObject)Instantiate(karasu_50_R, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				boom = (GameObject)Instantiate(karasu_50_L, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
			}
			else if(gameObject.name.StartsWith("karasu_50"))
			{
				GameObject boom = (GameObject)Instantiate(pang_50, gameObject.transform.position, Quaternion.identity);
				boom.transform.parent = pausableObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(boom);	//彼女の能力中は動かす
				}
				CommonControl.scorePlus(5000);		//スコア増加
			}
			
			// Drops use substring tests on the name: _P anywhere adds a power item and _B adds a
			// bomb, so a name containing both drops both.
			if(gameObject.name.IndexOf("_P") >=  0)
			{
				GameObject power = (GameObject)Instantiate(Power, gameObject.transform.position, Quaternion.identity);
				power.transform.parent = allPauserObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(power);	//彼女の能力中は動かす
				}
			}
			if(gameObject.name.IndexOf("_B") >=  0)
			{
				GameObject bomb = (GameObject)Instantiate(Bomb, gameObject.transform.position, Quaternion.identity);
				bomb.transform.parent = allPauserObj.transform;
				if(Common.getCurrentCharacter()==Common.SAKUYA && StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(bomb);	//彼女の能力中は動かす
				}
			}

			// The combo goes up and this object is destroyed only on a breaking hit; wall contacts
			// and other contacts leave it in place.
			Combo.incCombo();		//コンボ
			Destroy(gameObject);
		}
	}
}
