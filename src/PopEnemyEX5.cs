/*
 * Spawns one object each time a timer runs out, at this object's position, while the stage is
 * playing and has time left. Each spawn is a cloud plus a heart, an enemy or a named item carrier,
 * chosen by a roll from 0 to 99. defaultWaitTime sets the first wait and INTERVAL_TIME the waits
 * after that. popCount drives the heart schedule, the enemy pair and when spawning ends.
 */
using UnityEngine;

public class PopEnemyEX5 : MonoBehaviour {

	private float waitPopTime;
	
	/// <summary>
	/// Seconds before the first spawn; Start copies it into waitPopTime.
	/// </summary>
	public float defaultWaitTime;
	
	private GameObject stageControl;
	

	public GameObject[] enemyObj = new GameObject[4];
	public GameObject heartLObj;
	public GameObject heartRObj;
	
	private GameObject pausableObj;
	
	private float[,] STARTSPEED1 = new float[4, 2] 
	{{-1f, 0f}, {0f, -1f}, {1f, 0f}, {0f, 1f}};
	private float[,] STARTSPEED2 = new float[4, 2] 
	{{-1f, -1f}, {1f, -1f}, {1f, 1f}, {-1f, 1f}};

	private int popCount;


	/// <summary>
	/// The wait after each spawn: after the nth spawn the timer is set to INTERVAL_TIME[n-1]. No
	/// wait follows the last, so a length of 3 gives four spawns in all.
	/// </summary>
	public float[] INTERVAL_TIME;

	/// <summary>
	/// The positions, 0 to 3 within each block of four spawns, at which a heart appears. They are
	/// redrawn at each block start and kept distinct.
	/// </summary>
	private int heartPopNum1, heartPopNum2;
	
	public GameObject cloudObj;

	
	private bool heartPop;
	
	/// <summary>
	/// Which heart side has already appeared in the current block, so the next heart in that block
	/// takes the other side.
	/// </summary>
	private bool leftPop;
	private bool rightPop;
	
	// Use this for initialization
	void Start () 
	{
		this.stageControl = GameObject.Find("MainCamera");
		if(this.stageControl == null){
			this.stageControl = GameObject.Find("Main Camera");
		}
		this.pausableObj = GameObject.Find("PausableObject");
		this.waitPopTime = this.defaultWaitTime;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The countdown only runs while StageControl reports play with time above zero.
		if(this.stageControl.GetComponent<StageControl>().getPlaying() &&
			this.stageControl.GetComponent<StageControl>().getTime() > 0.0f)
		{
			this.waitPopTime -= Time.deltaTime;
			if(this.waitPopTime <= 0.0f) 
			{ 
				GameObject cloud = null;
				GameObject popObj = null;
				
				int kakuritu = UnityEngine.Random.Range(0, 100);
				
				// Spawns 0, 4, 8 and so on each start a new block: the heart slots are rerolled
				// and the side flags cleared.
				if((this.popCount == 0) ||
					(this.popCount % 4 == 0))
				{
					this.heartPopNum1 = UnityEngine.Random.Range(0, 4);
					this.heartPopNum2 = UnityEngine.Random.Range(0, 4);
					
					// On a clash the second slot moves to the next position, wrapping from 3 to 0,
					// so a draw of 2 and 2 becomes 2 and 3.
					if(this.heartPopNum1 == this.heartPopNum2)
					{
						if(this.heartPopNum1 == 3)
						{
							this.heartPopNum2 = 0;
						}
						else
						{
							this.heartPopNum2++;
						}
					}
					
					this.leftPop = false;
					this.rightPop = false;
					
				}
				
				int enemyNum = 0;
				
				// After Length+1 spawns the timer is never reset, so this returns on every later
				// expiry and spawning has ended.
				if(this.popCount >= INTERVAL_TIME.Length + 1) 
				{
					return;
				}
				
				cloud = (GameObject) Instantiate(cloudObj, gameObject.transform.position, Quaternion.identity);
				if(cloud != null)
				{
					cloud.transform.parent = this.pausableObj.transform;
					if(Common.getCurrentCharacter() == Common.SAKUYA)
					{
						if(StageControl.isSuper)
						{
							this.pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(cloud);
						}
					}
				}

				// The first four spawns use enemyObj 0 and 1 and later ones use 2 and 3, so
				// enemyObj needs four entries.
				if(this.popCount < 4) 
				{
					enemyNum = 0;
				}
				else
				{
					enemyNum = 2;
				}

				// implement power filter
				// 1st boss
				if(Combo.allPang >= 20 && CommonControl.getPower() <= 1 && 
					0 <= kakuritu && kakuritu <= 79)
				{
					// While Combo.allPang and power meet either threshold, every roll of 0 to 79
					// becomes 80. Each non-heart spawn is then a _P carrier on the pair's first
					// prefab.
					kakuritu = 80; // force power item to spawn
				}
				// 2nd boss
				if(Combo.allPang >= 40 && CommonControl.getPower() <= 2 && 
					0 <= kakuritu && kakuritu <= 79)
				{
					kakuritu = 80; // force power item to spawn
				}
				// A time
				if(this.popCount == 0)
				{
					// For spawn 0 this is the same test as the modulo branch, since 0 % 4 is 0.
					if(this.heartPopNum1 == 0)
					{
						this.heartPop = true;
					}
				}
				// normal cases
				else if(this.popCount % 4 == this.heartPopNum1)
				{
					this.heartPop = true;
				}
				// 2 hearts
				if(this.popCount >= 5 && this.popCount % 4 == this.heartPopNum2)
				{
					// The second slot only counts from spawn 5 on. The first block has at most one
					// heart, and in spawns 4 to 7 a second slot of 0 never fires.
					this.heartPop = true;
				}

				if(heartPop)
				{
					// leftPop set means the left heart came first in this block, so the right one
					// spawns now.
					if(leftPop)
					{
						// 右ハート
						popObj = (GameObject) Instantiate(heartRObj, gameObject.transform.position, Quaternion.identity);
					}
					// 以前右ハートを出ている場合
					else if(rightPop)
					{
						// 左ハートを出す
						popObj = (GameObject) Instantiate(heartLObj, gameObject.transform.position, Quaternion.identity);
					}
					// どちらもない場合
					else
					{
						// With no heart yet in this block, the side is a coin flip and is
						// recorded.
						int r = UnityEngine.Random.Range(0, 2);
						if(r == 0)
						{
							// 左ハートを出す
							popObj = (GameObject) Instantiate(heartLObj, gameObject.transform.position, Quaternion.identity);
							leftPop = true;
						}
						else
						{
							// 右ハートを出す
							popObj = (GameObject) Instantiate(heartRObj, gameObject.transform.position, Quaternion.identity);
							rightPop = true;
						}
					}
					
					// Cleared so the heart choice doesn't carry into the next spawn.
					heartPop = false;
				}
				else if(0 <= kakuritu && kakuritu <= 39)
				{
					// 敵
					popObj = (GameObject) Instantiate(
						enemyObj[enemyNum], gameObject.transform.position, Quaternion.identity);
				}
				else if(40 <= kakuritu && kakuritu <= 79)
				{
					// Rolls 0-39 and 40-79 split plain enemies evenly between the pair's two
					// prefabs. From 80 up a name suffix is added: _P for 80-91, _B for 92-95, _I
					// for 96-97, and _S for 98-99 (second prefab only).
					popObj = (GameObject) Instantiate(
						enemyObj[enemyNum + 1], gameObject.transform.position, Quaternion.identity);
				}
				else if(80 <= kakuritu && kakuritu <= 85)
				{
					// パワー弾
					popObj = (GameObject) Instantiate(
						enemyObj[enemyNum], gameObject.transform.position, Quaternion.identity);
					popObj.name = popObj.name +  "_P";
				}
				else if(86 <= kakuritu && kakuritu <= 91)
				{
					popObj = (GameObject) Instantiate(
						enemyObj[enemyNum + 1], gameObject.transform.position, Quaternion.identity);
					popObj.name = popObj.name +  "_P";
				}
				else if(92 <= kakuritu && kakuritu <= 93)
				{
					// ボム弾　レベルアップ
					popObj = (GameObject) Instantiate(
						enemyObj[enemyNum], gameObject.transform.position, Quaternion.identity);
					popObj.name = popObj.name +  "_B";
				}
				else if(94 <= kakuritu && kakuritu <= 95)
				{
					popObj = (GameObject) Instantiate(
						enemyObj[enemyNum + 1], gameObject.transform.position, Quaternion.identity);
					popObj.name = popObj.name +  "_B";
				}
				else if(96 <= kakuritu && kakuritu <= 97)
				{
					// アイテム弾
					popObj = (GameObject) Instantiate(
						enemyObj[enemyNum], gameObject.transform.position, Quaternion.identity);
					popObj.name = popObj.name +  "_I";
				}
				else if(98 <= kakuritu && kakuritu <= 99)
				{
					popObj = (GameObject) Instantiate(
						enemyObj[enemyNum + 1], gameObject.transform.position, Quaternion.identity);
					popObj.name = popObj.name +  "_S";
				}
				
				if(popObj != null)
				{
					// Spawns go under PausableObject. For Sakuya during StageControl.isSuper,
					// they are also handed to addSuperPausingRigidbody.
					popObj.transform.parent = this.pausableObj.transform;
					if(Common.getCurrentCharacter() == Common.SAKUYA)
					{
						if(StageControl.isSuper)
						{
							this.pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(popObj);
						}
					}
				}

				this.popCount++;

				if(this.popCount <= INTERVAL_TIME.Length)
				{
					// popCount was just incremented, so index popCount-1 is the wait that follows
					// this spawn.
					this.waitPopTime = INTERVAL_TIME[popCount - 1];
				}

			}
		}
	}
}
