/*
 * Raises this laser segment a short way up, then, once it stops, spawns the laser body prefab
 * under the object named "Bamboo(Clone)". If no body prefab is set, it instead schedules that
 * parent for removal after three seconds.
 */
using UnityEngine;

public class Bamboo : MonoBehaviour {
	
	private const float MOVE_Y = 0.4f;
	
	//竹の形のレーザー
	public GameObject childBamboo;
	//一度だけ生成
	private bool createdBamboo = false;
	
	//レーザー移動処理
	private Vector2 defPos; // 出現位置
	private int moveCount = 0;
	private GameObject bambooObj;
	private GameObject clone;
	public bool moveBamboo = true;
	
	void Start () {
		//レーザー初期位置
		defPos = gameObject.transform.localPosition;
		
		
		//Bambooの親オブジェクト
		bambooObj = GameObject.Find("Bamboo(Clone)");
	}
	
	void Update () {
		//レーザー移動
		if(moveBamboo) {
			gameObject.transform.localPosition 
				= Vector2.MoveTowards(gameObject.transform.localPosition, 
				new Vector2(defPos.x, Mathf.Round((defPos.y + Bamboo.MOVE_Y)*10)/10), 
				0.05f);
			moveCount++;
			// Eight frames at 0.05 per step cover the 0.4 rise, so the segment reaches its target
			// by the time this counter stops it. The target is rounded to one decimal, e.g.
			// defPos.y 1.23 gives 1.6.
			if(moveCount >= 8) {
				moveBamboo = false;
			}
		}
		else if(createdBamboo == false) {
			if(childBamboo == null) {
				Destroy(bambooObj, 3.0f);
			}
			else {
				//レーザーを本クラスの貼り付けてるオブジェクト以下に、「レーザー本体」を作る
				clone = (GameObject)Instantiate(childBamboo, 
						gameObject.transform.position, 
						Quaternion.identity);
				clone.transform.parent = bambooObj.transform;
			}
			// Set on both branches, so the spawn or the removal happens only once.
			createdBamboo = true;
		}
	}
}
