/*
 * Drives a hopping enemy whose size tier, read from the prefix of its GameObject name, sets its
 * jump force and sprites. Each frame it keeps its facing and the sign of its horizontal force in
 * step with its velocity and checks the ground with two linecasts. It then cycles between resting
 * kinematic on the ground for half a second and jumping. When a player attack hits it, it adds
 * score, spawns a burst effect and two enemies of the next smaller tier, drops items named by
 * suffixes in its name, bumps the combo and destroys itself.
 */
using UnityEngine;

public class usagi : MonoBehaviour {
	private const float JUMP_DELAY= 0.5f;
	
	public Sprite usagi_50_stand;
	public Sprite usagi_100_stand;
	public Sprite usagi_150_stand;
	public Sprite usagi_200_stand;
	public Sprite usagi_250_stand;

	public Sprite usagi_50_jump;
	public Sprite usagi_100_jump;
	public Sprite usagi_150_jump;
	public Sprite usagi_200_jump;
	public Sprite usagi_250_jump;

	/// <summary>
	/// Names of child transforms that mark two line segments used as ground probes.
	/// </summary>
	private static string USAGI_MIDDLE_OBJ_NAME1 = "usagi_middle1";
	private static string USAGI_MIDDLE_OBJ_NAME2 = "usagi_middle2";
	private static string USAGI_UNDER_OBJ_NAME1 = "usagi_under1";
	private static string USAGI_UNDER_OBJ_NAME2 = "usagi_under2";

	public GameObject pang_50;
	public GameObject pang_100;
	public GameObject pang_150;
	public GameObject pang_200;
	public GameObject pang_250;

	/// <summary>
	/// Prefabs for the two children spawned on a hit, one tier below: the 250 tier uses the 200
	/// pair, and so on down to the 100 tier using the 50 pair.
	/// </summary>
	public GameObject usagi_50_L;
	public GameObject usagi_50_R;
	public GameObject usagi_100_L;
	public GameObject usagi_100_R;
	public GameObject usagi_150_L;
	public GameObject usagi_150_R;
	public GameObject usagi_200_L;
	public GameObject usagi_200_R;

	private GameObject pausableObj;

	public LayerMask groundLayer;

	public GameObject Power;
	public GameObject Bomb;
	public GameObject Iku;
	public GameObject Sukima;

	/// <summary>
	/// False until the one-time spawn push has been considered; it is reset when the body is
	/// kinematic without isSelfStop.
	/// </summary>
	private bool oneTimeEnded;
	public bool isLeft;
	/// <summary>
	/// When set, the first non-kinematic Update gives a push of (X_SPEED, Y_SPEED − 100), for
	/// example 170 − 100 = 70 upward for a 200-tier child.
	/// </summary>
	public bool isCreated;

	private float jumpDelay = JUMP_DELAY;
	private bool grounded = true;

	private Sprite standSprite;
	private Sprite jumpSprite;

	private GameObject usagiMiddleObj1;
	private GameObject usagiMiddleObj2;
	private GameObject usagiUnderObj1;
	private GameObject usagiUnderObj2;
	/// <summary>
	/// Set right after a jump force, so the still-grounded frames that follow do not stop the body
	/// again.
	/// </summary>
	private bool jumped;
	private SpriteRenderer spriteRenderer;

	private float X_SPEED;
	private float Y_SPEED;

	/// <summary>
	/// True while resting on the ground and counting jumpDelay down to the next jump.
	/// </summary>
	private bool isSelfStop;
	public bool isBossStage;

	private GameObject allPauserObj;

	// Use this for initialization
	void Start () {
		// Reading .gameObject throws if a probe child is missing, because FindChild then yields
		// null.
		usagiMiddleObj1 = gameObject.transform.FindChild(USAGI_MIDDLE_OBJ_NAME1).gameObject;
		usagiMiddleObj2 = gameObject.transform.FindChild(USAGI_MIDDLE_OBJ_NAME2).gameObject;

		usagiUnderObj1 = gameObject.transform.FindChild(USAGI_UNDER_OBJ_NAME1).gameObject;
		usagiUnderObj2 = gameObject.transform.FindChild(USAGI_UNDER_OBJ_NAME2).gameObject;

		X_SPEED = usagi_speed.USAGI_X_SPEED;

		// Tiers are matched largest first, and the "(Clone)" suffix Unity adds to instantiated
		// names does not affect StartsWith. A name matching no prefix leaves Y_SPEED at 0 and both
		// sprites null.
		if (gameObject.name.StartsWith("usagi_250") || gameObject.name.StartsWith("kaeru_250")) {
			Y_SPEED = usagi_speed.USAGI_250_Y_SPEED;
			standSprite = usagi_250_stand;
			jumpSprite = usagi_250_jump;

		} else if (gameObject.name.StartsWith("usagi_200") || gameObject.name.StartsWith("kaeru_200")) {
			Y_SPEED = usagi_speed.USAGI_200_Y_SPEED;
			standSprite = usagi_200_stand;
			jumpSprite = usagi_200_jump;

		} else if (gameObject.name.StartsWith("usagi_150") || gameObject.name.StartsWith("kaeru_150")) {
			Y_SPEED = usagi_speed.USAGI_150_Y_SPEED;
			standSprite = usagi_150_stand;
			jumpSprite = usagi_150_jump;

		} else if (gameObject.name.StartsWith("usagi_100") || gameObject.name.StartsWith("kaeru_100")) {
			Y_SPEED = usagi_speed.USAGI_100_Y_SPEED;
			standSprite = usagi_100_stand;
			jumpSprite = usagi_100_jump;

		} else if (gameObject.name.StartsWith("usagi_50") || gameObject.name.StartsWith("kaeru_50")) {
			Y_SPEED = usagi_speed.USAGI_50_Y_SPEED;
			standSprite = usagi_50_stand;
			jumpSprite = usagi_50_jump;
		}

		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = standSprite;

        // A localScale.x of 1 faces left and -1 faces right; the rest of Update relies on these
        // exact values.
        if (isLeft) {
            // 左側開始処理
            gameObject.transform.localScale = new Vector2(1, gameObject.transform.localScale.y);
        } else {
            // 右側開始処理
            gameObject.transform.localScale = new Vector2(-1, gameObject.transform.localScale.y);

        }

		pausableObj = GameObject.Find("PausableObject");
		allPauserObj = GameObject.Find("AllPauser");
	}
	
	// Update is called once per frame
	void Update () {
        float xspeed = gameObject.rigidbody2D.velocity.x;

        // Flips facing to follow the sign of the current horizontal velocity; zero velocity keeps
        // the current facing.
        if (gameObject.transform.localScale.x == 1) {
            //左向き
            if (xspeed > 0) {
                //右移動開始時にキャラ向き変更
                gameObject.transform.localScale = new Vector2(-1, gameObject.transform.localScale.y);
            }
        } else if (gameObject.transform.localScale.x == -1) {
            //右向き
            if (xspeed < 0) {
                //左移動開始時にキャラ向き変更
                gameObject.transform.localScale = new Vector2(1, gameObject.transform.localScale.y);
            }
        }

        // Then aligns the sign of X_SPEED with the facing, so a force of 30 becomes -30 when
        // facing left; later jumps use this signed value.
        if (gameObject.transform.localScale.x == 1) {
            //左向きはSPEEDをマイナスに
            if (X_SPEED >= 0) {
                X_SPEED = -X_SPEED;
            }
        } else if (gameObject.transform.localScale.x == -1){
            //右向きはSPEEDをプラスに
            if (X_SPEED < 0) {
                X_SPEED = -X_SPEED;
            }
        }
        
		// Either probe segment touching groundLayer counts as grounded, so one probe over a gap
		// still reads as ground.
		grounded = Physics2D.Linecast(usagiMiddleObj1.transform.position, usagiUnderObj1.transform.position, groundLayer);
		if (!grounded) {
			grounded = Physics2D.Linecast(usagiMiddleObj2.transform.position, usagiUnderObj2.transform.position, groundLayer);
		}
		spriteSetter();
		
		// On a boss stage the enemy holds still until StageControl.moveEnemy is set, then is
		// released from kinematic once.
		if (isBossStage && !StageControl.moveEnemy) {
			return;
		}
		if (isBossStage && StageControl.moveEnemy && gameObject.rigidbody2D.isKinematic) {
			gameObject.rigidbody2D.isKinematic = false;
		}

		// Falling or jumping state: landing without a fresh jump switches to resting, and leaving
		// the ground clears jumped.
		if (!rigidbody2D.isKinematic && !isSelfStop) {
			//通常落下
			if (grounded) {
				if (!jumped) {
					//連続ジャンプ防止
					rigidbody2D.isKinematic = true;
					isSelfStop = true;
				}
			} else {
				// Any airborne frame restarts the 0.5 s rest countdown for the next landing.
				jumpDelay = JUMP_DELAY;
				if (jumped) {
					jumped = false;
				} else {
					rigidbody2D.isKinematic = false;
					isSelfStop = false;
				}
			}
			
			//はじまり
			if (!oneTimeEnded) {
				if (isCreated) {
					rigidbody2D.isKinematic = false;
					isSelfStop = false;
					rigidbody2D.AddForce(new Vector2(X_SPEED, (Y_SPEED - 100f)));
				}
				oneTimeEnded = true;
			}
		} else if (isSelfStop) {
			if (grounded) {
				rigidbody2D.isKinematic = true;
			
			} else {
				//宙吊り防止
				rigidbody2D.isKinematic = false;
			}
			jumpDelay -= Time.deltaTime;
			// jumpDelay keeps falling even after the body turns dynamic over a gap, so this jump
			// can fire in mid-fall.
			if (jumpDelay <= 0) {
				rigidbody2D.isKinematic = false;
				isSelfStop = false;
				rigidbody2D.AddForce(new Vector2(X_SPEED, Y_SPEED));
				jumped = true;
				jumpDelay = JUMP_DELAY;
			}
		} else {
			// The body is kinematic without resting, a state this script never sets itself;
			// re-arming oneTimeEnded lets the spawn push run again once it turns dynamic.
			oneTimeEnded = false;
		}
	}
	
	void spriteSetter(){
		// Shows the stand sprite while grounded or resting and the jump sprite otherwise,
		// assigning only when the sprite changes.
		if (grounded || isSelfStop) {
			if (spriteRenderer.sprite != standSprite) {
				spriteRenderer.sprite = standSprite;
			}
		} else {
			if (spriteRenderer.sprite != jumpSprite) {
				spriteRenderer.sprite = jumpSprite;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D c){

		// Touching under_bar puts the enemy into the resting state, so it jumps again after the
		// delay.
		if (c.name == "under_bar") {
			rigidbody2D.isKinematic = true;
			isSelfStop = true;
		}

		// Single-hit projectiles are destroyed, other Youmu_Shot objects lose one pierce through
		// Slash, and a laser segment removes its parent. maspa and Youmu_Kengeki are left
		// untouched.
		if ((c.name.StartsWith("Reimu_Ofuda"))
		|| (c.name.StartsWith("Youmu_Shot_Right"))
		|| (c.name.StartsWith("Youmu_Shot_Left"))
		|| (c.name.StartsWith("Sakuya_Knife"))
		){
			Destroy(c.gameObject);
		}else if (c.name.StartsWith("Youmu_Shot")) {
            Slash slash = c.GetComponent<Slash>();
			slash.pierceDecrement();
        }else if ((c.name.StartsWith("Laser")) || (c.name.StartsWith("Def_Laser"))) {
			Destroy(c.gameObject.transform.parent.gameObject);
		}

		// Only this list of attack names counts as a hit; under_bar and other triggers stop after
		// the checks above.
		if ((c.name.StartsWith("Reimu_Ofuda"))||(c.name.StartsWith("maspa"))||(c.name.StartsWith("Laser")) || (c.name.StartsWith("Def_Laser"))
			|| (c.name.StartsWith("Youmu_Shot")) || (c.name.StartsWith("Youmu_Kengeki")) || (c.name.StartsWith("Sakuya_Knife"))
		) {	
			CommonControl.doPlayPangSe = true;

			if (gameObject.name.StartsWith("usagi_250") || gameObject.name.StartsWith("kaeru_250")) {
				GameObject pang = (GameObject)Instantiate(pang_250, gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				// While Sakuya's super is active, new objects are registered so they freeze
				// along with everything else.
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				// Score is 5000 per 50 of size: 25000 here, down to 5000 for the 50 tier, which
				// spawns no children.
				CommonControl.scorePlus (25000);
				// Both children spawn at this position and are parented under PausableObject, like
				// the burst effect.
				GameObject r_spawn = (GameObject)Instantiate(usagi_200_R, gameObject.transform.position, Quaternion.identity);
				r_spawn.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(r_spawn);
				}
				
				GameObject l_spawn = (GameObject)Instantiate(usagi_200_L, gameObject.transform.position, Quaternion.identity);
				l_spawn.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(l_spawn);
				}
				
			} else if (gameObject.name.StartsWith("usagi_200") || gameObject.name.StartsWith("kaeru_200")) {
				GameObject pang = (GameObject)Instantiate(pang_200, gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				CommonControl.scorePlus (20000);
				GameObject r_spawn = (GameObject)Instantiate(usagi_150_R, gameObject.transform.position, Quaternion.identity);
				r_spawn.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(r_spawn);
				}
				
				GameObject l_spawn = (GameObject)Instantiate(usagi_150_L, gameObject.transform.position, Quaternion.identity);
				l_spawn.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(l_spawn);
				}
				
			} else if (gameObject.name.StartsWith("usagi_150") || gameObject.name.StartsWith("kaeru_150")) {
				GameObject pang = (GameObject)Instantiate(pang_150, gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				CommonControl.scorePlus (15000);
				GameObject r_spawn = (GameObject)Instantiate(usagi_100_R, gameObject.transform.position, Quaternion.identity);
				r_spawn.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(r_spawn);
				}
				
				GameObject l_spawn = (GameObject)Instantiate(usagi_100_L, gameObject.transform.position, Quaternion.identity);
				l_spawn.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(l_spawn);
				}
				
			} else if (gameObject.name.StartsWith("usagi_100") || gameObject.name.StartsWith("kaeru_100")) {
				GameObject pang = (GameObject)Instantiate(pang_100, gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				CommonControl.scorePlus (10000);
				GameObject r_spawn = (GameObject)Instantiate(usagi_50_R, gameObject.transform.position, Quaternion.identity);
				r_spawn.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(r_spawn);
				}
				
				GameObject l_spawn = (GameObject)Instantiate(usagi_50_L, gameObject.transform.position, Quaternion.identity);
				l_spawn.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(l_spawn);
				}
				
			} else if (gameObject.name.StartsWith("usagi_50") || gameObject.name.StartsWith("kaeru_50")) {
				GameObject pang = (GameObject)Instantiate(pang_50, gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				CommonControl.scorePlus (5000);
			}
			
			// Item drops are chosen by substrings in this object's name, so one enemy can drop
			// several; items are parented under AllPauser rather than PausableObject.
			if (gameObject.name.IndexOf("_P") >= 0) {
				GameObject p = (GameObject)Instantiate(Power, gameObject.transform.position, Quaternion.identity);
				p.transform.parent = allPauserObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(p);
				}
			}
			
			if (gameObject.name.IndexOf("_B") >= 0) {
				GameObject b = (GameObject)Instantiate(Bomb, gameObject.transform.position, Quaternion.identity);
				b.transform.parent = allPauserObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(b);
				}
			}
			
			if (gameObject.name.IndexOf("_I") >= 0) {
				GameObject i = (GameObject)Instantiate(Iku, gameObject.transform.position, Quaternion.identity);
				if (i != null && allPauserObj != null) {
					i.transform.parent = allPauserObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(i);
				}
			}
			
			if (gameObject.name.IndexOf("_S") >= 0) {
				GameObject s = (GameObject)Instantiate(Sukima, gameObject.transform.position, Quaternion.identity);
				if (s != null && allPauserObj != null) {
					s.transform.parent = allPauserObj.transform;
				}
				if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(s);
				}
			}
			
			// The combo is counted before destruction; Destroy takes effect at the end of the
			// frame, so the rest of this call still runs.
			Combo.incCombo();
			Destroy(gameObject);
			
		}
	}
	
	/// <summary>
	/// Removes the enemy without the hit path's score, burst, children, drops or combo.
	/// </summary>
	public void kill(){
		Destroy(gameObject);
	}
}
