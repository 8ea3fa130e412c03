/*
 * Marisa's laser segment. Only the variant whose name suffix matches the current power stays
 * active. It slides up to a rounded target, then spawns the laser body once under a shared parent
 * found by name. On a trigger it breaks breakable walls, dropping debris and the items the wall's
 * name marks. It removes the whole laser, through this object's parent, on solid walls, bats or
 * bar objects.
 */
using UnityEngine;

public class Marisa_Laser : MonoBehaviour {

	//Unityより
	public GameObject renga_1;
	public GameObject renga_2;
	public GameObject renga_4;
	public GameObject Laser;
	public GameObject Power;
	public GameObject Bomb;
	public GameObject Thunder;
	
	//Me
	private const float MOVE_Y = 0.5f;
	public bool moveLaser = true;
	private GameObject pausableObj;
	private bool createdLaser;
	private Vector2 defPos;
	private GameObject marisaLaserObj;
	private GameObject clone;
	
	void Start () {
		
		int power = CommonControl.getPower();
		
		// Low, Mid and High map to power 1, 2 and 3. A name with none of these suffixes stays
		// active at any power.
		if(gameObject.name.EndsWith("Low")) {
			if(power != 1) {
				gameObject.SetActive(false);
			}
		}
		else if(gameObject.name.EndsWith("Mid")) {
			if(power != 2) {
				gameObject.SetActive(false);
			}
		}
		else if (gameObject.name.EndsWith("High")) {
			if(power != 3) {
				gameObject.SetActive(false);
			}
		}
		
		
		//初期化
		init();
		
		//レーザー初期位置
		defPos = gameObject.transform.localPosition;
		
		//Laserの親オブジェクト
		marisaLaserObj = GameObject.Find("Marisa_Laser(Clone)");
		// Falls back to the parent name used by the EX62 laser prefab.
		if(marisaLaserObj == null) {
			marisaLaserObj = GameObject.Find("Marisa_Laser_forEX62(Clone)");
		}
	}
	
	//初期化
	void init(){
		//ポーズ設定用
		pausableObj = GameObject.Find("PausableObject");
	}
	
	void Update () {
		//レーザー移動
		if(moveLaser) {
			gameObject.transform.localPosition 
				= Vector2.MoveTowards(gameObject.transform.localPosition, 
				new Vector2(defPos.x, Mathf.Round((defPos.y + MOVE_Y)*10)/10), 
				0.2f);


			//目標に到達したら止める
			if (gameObject.transform.localPosition.y == Mathf.Round((defPos.y + MOVE_Y) * 10) / 10)
			{
				moveLaser = false;
			}
		}
		//レーザーを本クラスの貼り付けてるオブジェクト以下に、「レーザー本体」を作る
		else if(!createdLaser) {
			// Runs on the first frame after stopping; createdLaser keeps it to one body per
			// segment.
			clone = (GameObject)Instantiate(Laser, 
								   gameObject.transform.position, 
								   Quaternion.identity);
			clone.transform.parent = marisaLaserObj.transform;
			createdLaser = true;
		}
	}
	
	//2Dあたり判定
	void OnTriggerEnter2D(Collider2D c) {
		
		//壊せる壁「break_renga」に当たったら、壊れる演出が出て壊れる
		if (c.name.StartsWith ("break_renga")) {
			
			GameObject clone;
			// Only the 1, 2 and 4 cell names get debris. Other break_renga names still drop items
			// and are removed.
			if(c.name.StartsWith("break_renga_1masu")) {
				clone = (GameObject)Instantiate(renga_1, c.gameObject.transform.position, Quaternion.identity);
				clone.transform.rotation = c.gameObject.transform.rotation;
				clone.transform.parent = pausableObj.transform;
			}
			else if(c.name.StartsWith("break_renga_2masu")) {
				clone = (GameObject)Instantiate(renga_2, c.gameObject.transform.position, Quaternion.identity);
				clone.transform.rotation = c.gameObject.transform.rotation;
				clone.transform.parent = pausableObj.transform;
			}
			else if(c.name.StartsWith("break_renga_4masu")) {
				clone = (GameObject)Instantiate(renga_4, c.gameObject.transform.position, Quaternion.identity);
				clone.transform.rotation = c.gameObject.transform.rotation;
				clone.transform.parent = pausableObj.transform;
			}
			
			// The marker checks are independent, so one wall whose name holds several markers
			// drops several items.
			if(c.name.IndexOf("_P") >= 0) {
				GameObject item = (GameObject)Instantiate(Power, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;
			}
			if(c.name.IndexOf("_B") >= 0) {
				GameObject item = (GameObject)Instantiate(Bomb, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;
			}
			if(c.name.IndexOf("_T") >= 0) {
				GameObject item = (GameObject)Instantiate(Thunder, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;

				//咲夜のスーパー
				if (Common.getCurrentCharacter() == Common.SAKUYA
					&& StageControl.isSuper)
				{
					// Here only the thunder item is registered with Pausable during Sakuya's
					// super.
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}
				
			}
			
			
			Destroy (c.gameObject);
		}

		//衝突したらレーザーを消す
		if (c.name.StartsWith ("renga")
			|| c.name.StartsWith("break_renga")
			|| c.name.StartsWith("bat")
			|| c.name.EndsWith("_bar")) {
			// A break_renga name matches both blocks, so the laser breaks the first breakable wall
			// it meets and then goes with it.
			Destroy(gameObject.transform.parent.gameObject);
		}

	}
}
