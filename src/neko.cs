using UnityEngine;

/// <summary>
/// Runs a jumping enemy whose size, sprites and jump force come from its object name prefix. Update
/// checks whether it is grounded with two linecasts between child markers. When it lands, it
/// freezes (kinematic, self-stopped), waits JUMP_DELAY, and then jumps with a force. The jumped
/// flag stops it from re-freezing before it leaves the ground. A hit from a player attack spawns an
/// effect, adds score, splits it into a left and a right copy one size smaller, may drop power or
/// bomb items, bumps the combo and destroys it.
/// </summary>
public class neko : MonoBehaviour {
	
	/// <summary>
	/// This is the number of seconds the enemy sits grounded before each jump.
	/// </summary>
	private const float JUMP_DELAY = 0.5f;
	/// <summary>
	/// Set to 30 in Start; Update then flips its sign to match the facing, so the jump force always
	/// points where the sprite faces.
	/// </summary>
	private float X_SPEED;
	/// <summary>
	/// This is the upward jump force for the size, set by name prefix in Start. It stays 0 if no
	/// prefix matches.
	/// </summary>
	private float Y_SPEED;
	
	public Sprite neko_50_stand;
	public Sprite neko_100_stand;
	public Sprite neko_150_stand;
	public Sprite neko_200_stand;
	public Sprite neko_250_stand;
	
	public Sprite neko_50_jump;
	public Sprite neko_100_jump;
	public Sprite neko_150_jump;
	public Sprite neko_200_jump;
	public Sprite neko_250_jump;
	
	public GameObject pang_50;
	public GameObject pang_100;
	public GameObject pang_150;
	public GameObject pang_200;
	public GameObject pang_250;
	
	public GameObject neko_50_L;
	public GameObject neko_50_R;
	
	public GameObject neko_100_L;
	public GameObject neko_100_R;
	
	public GameObject neko_150_L;
	public GameObject neko_150_R;
	
	public GameObject neko_200_L;
	public GameObject neko_200_R;
	
	public LayerMask groundLayer;
	
	public GameObject Power;
	public GameObject Bomb;
	
	/// <summary>
	/// Guards the one-time spawn kick. It is cleared again whenever the body is kinematic without a
	/// self-stop, so the kick repeats when the body is released.
	/// </summary>
	private bool oneTimeEnded = false;
	public bool isLeft = false;
	public bool isCreated = false;
	
	private Sprite standSprite;
	private Sprite jumpSprite;
	
	private static string NEKO_MIDDLE_OBJ_NAME1 = "usagi_middle1";
	private static string NEKO_MIDDLE_OBJ_NAME2 = "usagi_middle2";
	
	private static string NEKO_UNDER_OBJ_NAME1 = "usagi_under1";
	private static string NEKO_UNDER_OBJ_NAME2 = "usagi_under2";
	
	private GameObject nekoMiddleObj1;
	private GameObject nekoMiddleObj2;
	
	private GameObject nekoUnderObj1;
	private GameObject nekoUnderObj2;
	
	private bool grounded = true;
	/// <summary>
	/// Set on the jump frame and cleared once the body is airborne, so the ground contact still
	/// present just after a jump does not freeze the body again.
	/// </summary>
	private bool jumped = false;
	private float jumpDelay = JUMP_DELAY;
	
	private SpriteRenderer spriteRenderer;
	
	/// <summary>
	/// True while the enemy is frozen on the ground between jumps (or after touching the under
	/// bar); it is what separates this pause from other kinematic holds.
	/// </summary>
	private bool isSelfStop = false;
	
	public bool isBossStage = false;
	
	private GameObject pausableObj;
	
	// Use this for initialization
	void Start () {
		
		// These child objects must exist: Transform.FindChild returns null for a missing child,
		// and reading .gameObject on null throws here.
		nekoMiddleObj1 = gameObject.transform.FindChild (NEKO_MIDDLE_OBJ_NAME1).gameObject;
		nekoMiddleObj2 = gameObject.transform.FindChild (NEKO_MIDDLE_OBJ_NAME2).gameObject;
		
		nekoUnderObj1 = gameObject.transform.FindChild (NEKO_UNDER_OBJ_NAME1).gameObject;
		nekoUnderObj2 = gameObject.transform.FindChild (NEKO_UNDER_OBJ_NAME2).gameObject;
		
		X_SPEED = 30f;
		// Unity names clones with a "(Clone)" suffix, so prefix matching still works for spawned
		// copies. Sizes with larger numbers get more jump force, from 120 for 50 up to 190 for
		// 250.
		if (name.StartsWith("neko_250")) {
			Y_SPEED = 190f;
			
			standSprite = neko_250_stand;
			jumpSprite = neko_250_jump;
		} else if (name.StartsWith("neko_200")) {
			Y_SPEED = 170f;
			
			standSprite = neko_200_stand;
			jumpSprite = neko_200_jump;
		} else if (name.StartsWith("neko_150")) {
			Y_SPEED = 150f;
			
			standSprite = neko_150_stand;
			jumpSprite = neko_150_jump;
		} else if (name.StartsWith("neko_100")) {
			Y_SPEED = 130f;
			
			standSprite = neko_100_stand;
			jumpSprite = neko_100_jump;
		} else if (name.StartsWith("neko_50")) {
			Y_SPEED = 120f;
			
			standSprite = neko_50_stand;
			jumpSprite = neko_50_jump;
		}
		
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = standSprite;
		
		// A localScale.x of 1 means facing left and -1 means facing right; Update relies on
		// exactly these two values.
		if (isLeft) {
			transform.localScale = new Vector2 (1, transform.localScale.y);
		} else {
			transform.localScale = new Vector2 (-1, transform.localScale.y);
		}
		
		pausableObj = GameObject.Find("PausableObject");
	}
	
	// Update is called once per frame
	void Update () {
		
		float velX = gameObject.rigidbody2D.velocity.x;
		
		// Faces the sprite the way it moves: at a scale of 1 with positive x velocity it flips to
		// -1, and the reverse also holds. Scales other than exactly ±1 are never changed.
		if (gameObject.transform.localScale.x == 1) {
			if(velX > 0)
				gameObject.transform.localScale = new Vector2(-1, transform.localScale.y);
		} else if (gameObject.transform.localScale.x == -1) {
			if(velX < 0)
				gameObject.transform.localScale = new Vector2(1, transform.localScale.y);
		}
		
		// Keeps X_SPEED's sign tied to facing: negative at a scale of 1 and positive at -1, so a
		// magnitude of 30 gives -30 or +30.
		if (gameObject.transform.localScale.x == 1) {
			if(X_SPEED >= 0)
				X_SPEED = -X_SPEED;
		} else if (gameObject.transform.localScale.x == -1) {
			if(X_SPEED < 0)
				X_SPEED = -X_SPEED;
		}
		
		// The second marker pair is tested only when the first misses, so either pair touching
		// groundLayer counts as grounded.
		grounded = Physics2D.Linecast(nekoMiddleObj1.transform.position, nekoUnderObj1.transform.position, groundLayer);
		if(grounded == false)
			grounded = Physics2D.Linecast(nekoMiddleObj2.transform.position, nekoUnderObj2.transform.position, groundLayer);
		
		// Runs before the boss-stage early return, so the sprite keeps tracking ground state even
		// while enemies are held.
		spriteSetter();
		
		// On a boss stage the enemy stays frozen until StageControl.moveEnemy is set, and then it
		// is made dynamic once.
		if (isBossStage && StageControl.moveEnemy == false) {
			return;
		} else if (isBossStage && StageControl.moveEnemy == true && gameObject.rigidbody2D.isKinematic == true) {
			gameObject.rigidbody2D.isKinematic = false;
		}
		
		if (rigidbody2D.isKinematic == false && isSelfStop == false) {
			// Landing without a fresh jump freezes the body and starts the countdown in the
			// isSelfStop branch on later frames.
			if (grounded) {
				if (!jumped) {
					rigidbody2D.isKinematic = true;
					isSelfStop = true;
				}
			} else {
				// While airborne the delay is refilled, so each landing waits the full 0.5
				// seconds.
				jumpDelay = JUMP_DELAY;
				if (jumped) {
					if(jumped)
						jumped = false;
				} else {
					rigidbody2D.isKinematic = false;
					isSelfStop = false;
				}
			}
			// This runs after the landing check in the same frame, so a spawned copy that appears
			// on the ground is unfrozen and kicked instead of sitting still. For example, for
			// neko_100 the kick is (±30, 130 - 100 = 30).
			if (oneTimeEnded == false) {
				if (isCreated) {
					rigidbody2D.isKinematic = false;
					isSelfStop = false;
					rigidbody2D.AddForce (new Vector2 (X_SPEED, Y_SPEED-100f));
				}
				oneTimeEnded = true;
			}
		} else if (isSelfStop == true) {
			// While self-stopped it stays kinematic only on the ground; if the ground disappears,
			// it falls.
			if (grounded) {
				rigidbody2D.isKinematic = true;
			} else {
				rigidbody2D.isKinematic = false;
			}
			jumpDelay -= Time.deltaTime;
			// Once 0.5 seconds have counted down, it launches with (±30, Y_SPEED) and sets jumped
			// so the next frame's ground contact does not re-freeze it.
			if(jumpDelay <= 0) {
				rigidbody2D.isKinematic = false;
				isSelfStop = false;
				rigidbody2D.AddForce(new Vector2(X_SPEED, Y_SPEED));
				jumped = true;
				jumpDelay = JUMP_DELAY;
			}
		} else {
			// This covers the case where the body is kinematic but not self-stopped. Clearing
			// oneTimeEnded lets a spawned copy get its kick again once the body turns dynamic.
			oneTimeEnded = false;
		}
	}
	
	/// <summary>
	/// Shows the standing sprite when grounded or self-stopped and the jump sprite otherwise. It
	/// only assigns when the sprite differs from the current one.
	/// </summary>
	void spriteSetter() {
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
	
	void OnTriggerEnter2D(Collider2D c) {
		// Touching the under bar freezes the enemy the same way a landing does, so it then waits
		// and jumps.
		if (c.name == "under_bar") {
			rigidbody2D.isKinematic = true;
			isSelfStop = true;
		}
		// The Right and Left Youmu shots are matched before the wider "Youmu_Shot" prefix, so only
		// other Youmu_Shot objects reach the pierce-count branch.
		if (c.name.StartsWith("Reimu_Ofuda") || c.name.StartsWith("Youmu_Shot_Right") || c.name.StartsWith("Youmu_Shot_Left") || c.name.StartsWith ("Sakuya_Knife")) {
			Destroy (c.gameObject);
		} else if (c.name.StartsWith("Youmu_Shot")) {
			Slash slash = c.GetComponent<Slash>();
			slash.pierceDecrement();
		} else if (c.name.StartsWith("Laser") || c.name.StartsWith ("Def_Laser")) {
			// Laser colliders are destroyed through their parent, which removes the whole laser
			// object.
			Destroy (c.gameObject.transform.parent.gameObject);
		} else if (c.name.StartsWith("maspa")) {
		} else if (c.name.StartsWith("Youmu_Kengeki")) {
		}
		
		// maspa and Youmu_Kengeki hits leave the attacking object alone above, but they still
		// count as hits here.
		if (c.name.StartsWith("Reimu_Ofuda") || c.name.StartsWith("maspa") ||
			c.name.StartsWith("Laser") || c.name.StartsWith ("Def_Laser") ||
			c.name.StartsWith("Youmu_Shot") || c.name.StartsWith("Youmu_Kengeki") ||
			c.name.StartsWith ("Sakuya_Knife")) {
			CommonControl.doPlayPangSe = true;
			// Score is 100 times the size number, from 25000 for neko_250 down to 5000 for
			// neko_50. Each size except 50 also spawns a right and a left copy one size smaller at
			// the same spot.
			if (this.name.StartsWith("neko_250")) {
				GameObject pang = (GameObject)Instantiate(pang_250, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				// With Sakuya in super mode, new bodies are also registered for the super
				// pause.
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
				CommonControl.scorePlus(25000);
				
				// The variable pang is reused for the spawned children so each new object can be
				// parented under PausableObject.
				pang = (GameObject)Instantiate(neko_200_R, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
				pang = (GameObject)Instantiate(neko_200_L, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
			} else if (this.name.StartsWith("neko_200")) {
				GameObject pang = (GameObject)Instantiate(pang_200, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
				CommonControl.scorePlus(20000);
				
				pang = (GameObject)Instantiate(neko_150_R, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
				pang = (GameObject)Instantiate(neko_150_L, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
			} else if (this.name.StartsWith("neko_150")) {
				GameObject pang = (GameObject)Instantiate(pang_150, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
				CommonControl.scorePlus(15000);
				
				pang = (GameObject)Instantiate(neko_100_R, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
				pang = (GameObject)Instantiate(neko_100_L, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
			} else if (this.name.StartsWith("neko_100")) {
				GameObject pang = (GameObject)Instantiate(pang_100, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
				CommonControl.scorePlus(10000);
				
				pang = (GameObject)Instantiate(neko_50_R, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}

				pang = (GameObject)Instantiate(neko_50_L, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
			} else if (this.name.StartsWith("neko_50")) {
				GameObject pang = (GameObject)Instantiate(pang_50, this.gameObject.transform.position, Quaternion.identity);
				pang.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(pang);
				}
				
				CommonControl.scorePlus(5000);
			}
			
			// Drops are chosen by name fragment, and a name that has both "_P" and "_B" drops both
			// items.
			if(this.name.IndexOf("_P") >= 0) {
				GameObject powerObj = (GameObject)Instantiate(Power, this.gameObject.transform.position, Quaternion.identity);
				powerObj.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(powerObj);
				}
			}
			
			if(this.name.IndexOf("_B") >= 0) {
				GameObject bombObj = (GameObject)Instantiate(Bomb, this.gameObject.transform.position, Quaternion.identity);
				bombObj.transform.parent = pausableObj.transform;
				
				if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(bombObj);
				}
			}
			
			// The combo is counted before the object is destroyed; Unity applies Destroy at the
			// end of the frame.
			Combo.incCombo();
			Destroy (this.gameObject);
		}
	}
}
