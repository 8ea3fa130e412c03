/*
 * Stages five objects at once at the child points bos1 to bos5 and shows them as faded, frozen
 * clones until every point finishes its MyBezier move. It then releases them as moving enemies and
 * later spawns a cloud at the Boss and hides the Boss sprite. Index i ties together enemyObj,
 * popPlaceObj, objs and the start speeds, so each holds five entries. The steps run once each, in
 * order, through poped, waitTime, oneTimeEnded, cloudTime and oneTimeEnded2. Everything after the
 * self-destroy check runs only while StageControl reports play with time left.
 */
using UnityEngine;

public class PopEnemyEX61 : MonoBehaviour {
	
	
	/// <summary>
	/// Launch velocity per slot: slot 0 goes straight down, slots 1 and 2 at a half angle left and
	/// right, slots 3 and 4 on full diagonals.
	/// </summary>
	private float[] STARTSPEED_X = new float[5]
	{0f, -0.5f, 0.5f, -1f, 1f};
	private float[] STARTSPEED_Y = new float[5]
	{-1f, -1f, -1f, -1f, -1f};
	
	private GameObject stageControl;
	
	public GameObject[] enemyObj = new GameObject[5];
	public GameObject[] popPlaceObj = new GameObject[5];
	
	/// <summary>
	/// The clone for each slot. Every slot gets one because the roll bands cover all of 0 to 99.
	/// </summary>
	private GameObject[] objs = new GameObject[5];
	
	void Start () 
	{
		this.stageControl = GameObject.Find("MainCamera");
		if(this.stageControl == null){
			this.stageControl = GameObject.Find("Main Camera");
		}
		this.pausableObj = GameObject.Find("PausableObject");
		// The five children must exist under these names, since each FindChild result is
		// dereferenced directly.
		this.popPlaceObj[0] = base.gameObject.transform.FindChild("bos1").gameObject;
		this.popPlaceObj[1] = base.gameObject.transform.FindChild("bos2").gameObject;
		this.popPlaceObj[2] = base.gameObject.transform.FindChild("bos3").gameObject;
		this.popPlaceObj[3] = base.gameObject.transform.FindChild("bos4").gameObject;
		this.popPlaceObj[4] = base.gameObject.transform.FindChild("bos5").gameObject;
	
		// Boss is found once; the cloud step uses its position and sprite.
		bossObj = GameObject.Find("Boss");
	}
	
	
	/// <summary>
	/// Seconds from release until the cloud appears at the Boss.
	/// </summary>
	private float cloudTime = 1.0f;
	public GameObject cloudObj;
	
	private GameObject pausableObj;
	
	private bool poped;
	
	/// <summary>
	/// Limits the low-power override to forcing one power carrier per spawner.
	/// </summary>
	private bool powerPoped;
	
	/// <summary>
	/// Seconds after staging before release is first checked.
	/// </summary>
	public float waitTime = 4f;
	private GameObject bossObj;
	
	// Update is called once per frame
	void Update () 
	{
		// 子がなければ
		if(base.gameObject.transform.childCount <= 0)
		{
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs.
			// The check counts direct children only, which include the bos points.
			Destroy(base.gameObject); // 自分も消滅する
		}
		
		if(this.stageControl.GetComponent<StageControl>().getPlaying() &&
			this.stageControl.GetComponent<StageControl>().getTime() > 0.0f)
		{
			// poped turns staging into a single pass on the first frame that is playing.
			if(!this.poped)
			{
					// 出すタマ
					for(int i = 0; i < this.popPlaceObj.Length; i++)
					{
						
						// Rolls 0-79 give a plain enemy, 80-91 _P, 92-95 _B, 96-97 _I and 98-99
						// _S. The suffix on the clone name is the only difference between them.
						int kakuritu = UnityEngine.Random.Range(0, 100);
						
						// A power item is forced while power is low: after 20 pangs at power 1 or less,
						if(Combo.allPang >= 20 && CommonControl.getPower() <= 1 && 
							!this.powerPoped && 
							0 <= kakuritu && kakuritu <= 79)
						{
							kakuritu = 80; // force power item to spawn
							this.powerPoped = true;
						}
						// or after 40 pangs at power 2 or less.
						if(Combo.allPang >= 40 && CommonControl.getPower() <= 2 && 
							!this.powerPoped && 
							0 <= kakuritu && kakuritu <= 79)
						{
							kakuritu = 80; // force power item to spawn
							this.powerPoped = true;
						}
					
					
						if(0 <= kakuritu && kakuritu <= 79)
						{
							// 敵
							this.objs[i] = (GameObject) Instantiate(
								this.enemyObj[i], this.popPlaceObj[i].transform.position, Quaternion.identity);
						}
						else if(80 <= kakuritu && kakuritu <= 91)
						{
							// パワー弾
							this.objs[i] = (GameObject) Instantiate(
								this.enemyObj[i], this.popPlaceObj[i].transform.position, Quaternion.identity);
							this.objs[i].name = this.objs[i].name + "_P";
						}
						else if(92 <= kakuritu && kakuritu <= 95)
						{
							// ボム弾　レベルアップ
							this.objs[i] = (GameObject) Instantiate(
								this.enemyObj[i], this.popPlaceObj[i].transform.position, Quaternion.identity);
							this.objs[i].name = this.objs[i].name + "_B";
						}
						else if(96 <= kakuritu && kakuritu <= 97)
						{
							// アイテム弾
							this.objs[i] = (GameObject) Instantiate(
								this.enemyObj[i], this.popPlaceObj[i].transform.position, Quaternion.identity);
							this.objs[i].name = this.objs[i].name + "_I";
						}
						else if(98 <= kakuritu && kakuritu <= 99)
						{
							this.objs[i] = (GameObject) Instantiate(
								this.enemyObj[i], this.popPlaceObj[i].transform.position, Quaternion.identity);
							this.objs[i].name = this.objs[i].name + "_S";
						}
						
						
						if(this.objs[i] != null)
						{
							// Parented to its point, the clone rides along while the point moves.
							this.objs[i].transform.parent = this.popPlaceObj[i].transform;
							
							if(Common.getCurrentCharacter() == Common.SAKUYA)
							{
								if(StageControl.isSuper)
								{
									this.pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(this.objs[i]);
								}
							}
							
							Color color;
							SpriteRenderer  spriteRenderer = this.objs[i].GetComponent<SpriteRenderer>();
							color = spriteRenderer.color;
							// Until release the clone is drawn at 30% alpha, untagged, without
							// colliders, kinematic and with kedama off, so it neither moves on its
							// own nor collides.
							color.a = 0.3f;
							spriteRenderer.color = color;
							
							this.objs[i].tag = "Untagged";
							
							CircleCollider2D[] colliders = this.objs[i].GetComponents<CircleCollider2D>();
							for(int k = 0; k < colliders.Length; k++)
							{
								colliders[k].enabled = false;
							}
							this.objs[i].rigidbody2D.isKinematic = true;
							this.objs[i].GetComponent<kedama>().enabled = false;
							
						}
					}
					
					this.poped = true;
			}
			else
			{
				// waitTime counts down only while above zero. Once it reaches zero, release is
				// retried every frame until all five points report getMoveEnd.
				if(this.waitTime <= 0.0f)
				{
					if(!oneTimeEnded)
					{
						bool movePossible = true;
						for(int i = 0; i < this.popPlaceObj.Length; i++)
						{
							if(!this.popPlaceObj[i].GetComponent<MyBezier>().getMoveEnd())
							{
								movePossible = false;
								break;
							}
						}
						
						if(movePossible)
						{
							// Release undoes every staging change and gives slot i its start
							// speed; for example, slot 3 launches at (-1, -1).
							for(int i = 0; i < this.objs.Length; i++)
							{
								this.objs[i].GetComponent<kedama>().enabled = true;
							
								this.objs[i].GetComponent<kedama>().setStartSpeed(this.STARTSPEED_X[i], this.STARTSPEED_Y[i]);
								this.objs[i].GetComponent<kedama>().setBossStage(true);
								
								CircleCollider2D[] colliders = this.objs[i].GetComponents<CircleCollider2D>();
								for(int k = 0; k < colliders.Length; k++)
								{
									colliders[k].enabled = true;
								}
								this.objs[i].rigidbody2D.isKinematic = false;
								
								Color color;
								SpriteRenderer spriteRenderer = this.objs[i].GetComponent<SpriteRenderer>();
								color = spriteRenderer.color;
								color.a = 1f;
								spriteRenderer.color = color;
		
								this.objs[i].tag = "Enemy";
							}
							
							// From this frame on, the cloudTime countdown below runs.
							this.oneTimeEnded = true;
						}
					}
				}
				else
				{
					this.waitTime -= Time.deltaTime;
				}
				
				
				if(this.oneTimeEnded)
				{
					if(!oneTimeEnded2)
					{
						if(this.cloudTime <= 0.0f)
						{
							// Runs once, guarded by oneTimeEnded2.
							GameObject cloud = (GameObject) Instantiate(
								this.cloudObj, this.bossObj.transform.position, Quaternion.identity);
							cloud.transform.parent = this.pausableObj.transform;
							
							if(Common.getCurrentCharacter() == Common.SAKUYA)
							{
								if(StageControl.isSuper)
								{
									this.pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(cloud);
								}
							}
							
							Color color;
							SpriteRenderer  spriteRenderer = bossObj.GetComponent<SpriteRenderer>();
							color = spriteRenderer.color;
							// Alpha 0 hides the Boss sprite; only its color changes.
							color.a = 0.0f;
							this.oneTimeEnded2 = true;
							spriteRenderer.color = color;
						}
						else
						{
							this.cloudTime -= Time.deltaTime;
						}
					}
				}
			}

		}
	}

	/// <summary>
	/// True once the five clones have been released.
	/// </summary>
	bool oneTimeEnded;

	/// <summary>
	/// True once the cloud has spawned and the Boss has been hidden.
	/// </summary>
	bool oneTimeEnded2;
}
