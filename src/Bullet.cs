using UnityEngine;

/// <summary>
/// Moves a shot each frame, homes it on the nearest enemy during Reimu's spell card, and
/// breaks bricks into smaller pieces and item drops on contact.
/// </summary>
public class Bullet : MonoBehaviour
{
	private Vector2 direction;		// 進行方向

	public GameObject renga_1;
	public GameObject renga_2;
	public GameObject renga_4;
	public GameObject Power;
	public GameObject Bomb;
	public GameObject Thunder;
	public bool isRight;
	public bool isLeft;

	// Homing shot variable
	private GameObject nearEnemyObj;

	private GameObject pausableObj;

	private bool isHomingShot;

	void Start ()
	{
		init ();

		// ノー住職の場合 弾の方向を決定（右上 または 左上）
		float x = 0f;
		if (isRight) {
			x = 0.7f;
		} else if (isLeft) {
			x = -0.7f;
		}
		float y = 1f;
		// With isRight the vector (0.7, 1) normalizes to about (0.57, 0.82); with neither flag set
		// the shot goes straight up at (0, 1).
		direction = new Vector2(x, y).normalized;
	}
	private void init() {
		// Knife side comes from the name the shooter assigns, so renaming those shots in Character
		// changes their flight direction.
		if (name.StartsWith ("Sakuya_Knife_Left")){
			isLeft = true;
		} else if (name.StartsWith ("Sakuya_Knife_Right")){
			isRight = true;
		}

		pausableObj = GameObject.Find("PausableObject");

		// For Sakuya the collider is off while the spell card is active, so those knives pass
		// through bricks and walls.
		if (Common.getCurrentCharacter() == Common.SAKUYA) {
			if (StageControl.isSuper) {
				if(gameObject.GetComponent<PolygonCollider2D>().enabled) gameObject.GetComponent<PolygonCollider2D>().enabled = false;
			} else {
				if(!gameObject.GetComponent<PolygonCollider2D>().enabled) gameObject.GetComponent<PolygonCollider2D>().enabled = true;
			}
		}
	}
	
	void Update ()
	{
		// ノー住職の場合判定調整
		if (Common.getCurrentCharacter() == Common.SAKUYA) {
			if (StageControl.isSuper) {
				if(gameObject.GetComponent<PolygonCollider2D>().enabled) gameObject.GetComponent<PolygonCollider2D>().enabled = false;
			} else {
				if(!gameObject.GetComponent<PolygonCollider2D>().enabled) gameObject.GetComponent<PolygonCollider2D>().enabled = true;
			}
		}

		// Homing shot
		if (StageControl.isSuper && Common.getCurrentCharacter() == Common.REIMU) {
			// Homing is re-evaluated every frame, so a shot drops back to straight flight once no
			// object tagged Enemy remains.
			if (GameObject.FindGameObjectsWithTag("Enemy").Length != 0) isHomingShot = true;
			else isHomingShot = false;
		} 
		if (isHomingShot) {
			// The target is chosen once; while it still exists the shot keeps chasing it even if a
			// closer enemy appears later.
			if (nearEnemyObj == null) {
				GameObject[] allEnemyObj = GameObject.FindGameObjectsWithTag("Enemy");
				if (allEnemyObj.Length != 0) {

					// Calculate the distance between tagetObject and each enemies
					float[,] enemyPosition = new float[allEnemyObj.Length,2];
					for (int i = 0; i < allEnemyObj.Length; i++) {
						enemyPosition[i, 0] = allEnemyObj [i].transform.position.x;
						enemyPosition[i, 1] = allEnemyObj [i].transform.position.y;
					}
					float x1 = gameObject.transform.position.x;
					float y1 = gameObject.transform.position.y;
					float[] distance = new float[allEnemyObj.Length];
					for (int i = 0; i < allEnemyObj.Length; i++) {
						distance[i] = Mathf.Sqrt (Mathf.Pow(enemyPosition[i, 0] - x1, 2) + Mathf.Pow(enemyPosition[i, 1] - y1, 2));
					}

					// Get the number of nearEnemyObj
					int n = 0;
					// Linear scan for the minimum distance; the length check above guarantees
					// index 0 exists, and on a tie the earlier enemy wins.
					float nearDistance = distance[0];
					for (int i = 1; i < distance.Length; i++) {
						if (nearDistance > distance [i]) {
							nearDistance = distance [i];
							n = i;
						}
					}

					nearEnemyObj = allEnemyObj [n];
				} else {
					// Once the spell card is over the flag is not re-evaluated above, so a shot
					// left with no target stops homing here and flies straight on.
					isHomingShot = false;
				}
			} else {
				// LookAt2D also turns the shot, which the straight flight branch reads through
				// transform.up once homing stops.
				gameObject.transform.LookAt2D(nearEnemyObj.transform, Vector2.up);
				// Moves at most 0.13 units per frame, so homing speed depends on frame rate,
				// unlike the deltaTime-based straight flight.
				gameObject.transform.position =  Vector2.MoveTowards (gameObject.transform.position, nearEnemyObj.transform.position, 0.13f);
			}
		} else {
			
			Vector2 position = (Vector2)(transform.position);

			if (StageControl.isSuper && Common.getCurrentCharacter() == Common.REIMU) {
				// Flies along its own facing at 10 units per second, so a shot turned while homing
				// keeps that heading after losing its target.
				position = position + ((Vector2)transform.up).normalized * 10 * Time.deltaTime;
			} else {
				position = position + (direction * 10 * Time.deltaTime);
			}
			
			transform.position = position;
		}		
	
	}

	void OnTriggerEnter2D(Collider2D c) {

		// Brick size and drops are encoded in the collider name: 1masu, 2masu, 4masu pick the
		// debris prefab, and _P, _B, _T each add an item.
		if (c.name.StartsWith ("break_renga")) {
			GameObject obj;
			GameObject item;

			if (c.name.StartsWith ("break_renga_1masu")) {
				obj = (GameObject)Instantiate (renga_1, c.gameObject.transform.position, Quaternion.identity);
				obj.transform.rotation = c.gameObject.transform.rotation;

				// Pausableを設定する場合はここ
				obj.transform.parent = pausableObj.transform;
			} else if (c.name.StartsWith ("break_renga_2masu")) {
				obj = (GameObject)Instantiate (renga_2, c.gameObject.transform.position, Quaternion.identity);
				obj.transform.rotation = c.gameObject.transform.rotation;

				// Pausableを設定する場合はここ
				obj.transform.parent = pausableObj.transform;
			} else if (c.name.StartsWith ("break_renga_4masu")) {
				obj = (GameObject)Instantiate (renga_4, c.gameObject.transform.position, Quaternion.identity);
				obj.transform.rotation = c.gameObject.transform.rotation;

				// Pausableを設定する場合はここ
				obj.transform.parent = pausableObj.transform;
			}

			// パワーを表示するかどうか
			if (c.name.IndexOf ("_P") >= 0) {
				item = (GameObject)Instantiate (Power, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;

				// Pausable キャラクターがノー住職のスペカ発動中ならば
				if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
					// Items dropped during Sakuya's spell card are also registered so they
					// stay frozen with the rest of the stage.
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}
			}
			// ボムを表示するかどうか
			if (c.name.IndexOf ("_B") >= 0) {
				item = (GameObject)Instantiate (Bomb, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;

				// Pausable キャラクターがノー住職のスペカ発動中ならば
				if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}
			}
			// 雷を表示するかどうか
			if (c.name.IndexOf ("_T") >= 0) {
				item = (GameObject)Instantiate (Thunder, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;

				// Pausable キャラクターがノー住職のスペカ発動中ならば
				if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}
			}

			Destroy (c.gameObject);
		}

		// Any brick, geyser, bat or bar consumes the shot, including a break_renga that was just
		// destroyed above.
		if (c.name.StartsWith ("renga") || c.name.StartsWith("break_renga") || c.name.StartsWith("Kanketsusen") || c.name.StartsWith("bat") || c.name.EndsWith("_bar")) {
			Destroy(this.gameObject);
		}
	}
}
