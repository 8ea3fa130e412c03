/*
 * A slash shot that flies straight up and breaks a limited number of breakable walls. Its pierce
 * count comes from the power level or super state and picks one of three sprites. Pierce drops by
 * one per wall broken, and the shot is destroyed at zero. Solid walls, bats and bar objects remove
 * it at once.
 */
using UnityEngine;

public class Slash : MonoBehaviour {

	private Vector2 direction;
	// メンバ変数として宣言しておく
	public GameObject renga_1;
	public GameObject renga_2;
	public GameObject renga_4;
	public SpriteRenderer slashRenderer;
	private GameObject enemy1;
	private GameObject enemy2;
	public GameObject Power;
	public GameObject Bomb;
	public GameObject Thunder;
	private int pierce = 1; //貫通できる回数 (pierce - 1)回まで貫通　pierceが1なら貫通しない。
	public Sprite[] slashPict = new Sprite[3]; //cost 1, 2, 3の画像
	private GameObject pausableObj;

	void Start () {
		
		init ();

		//向きを定める
		float x = 0;
		float y = 1;
		// Normalizing (0, 1) leaves it unchanged. Update moves the shot 10 world units per second
		// along it.
		direction =  new Vector2(x, y).normalized;
	}
	
	void init(){

		//pierce設定
		if(CommonControl.getPower() >= 3 || StageControl.isSuper) {
			pierce = 3;
		} else {
			pierce = CommonControl.getPower();
		}

		//画像を定める
		slashRenderer = gameObject.GetComponent<SpriteRenderer>();
		slashRenderer.sprite = slashPict[pierce - 1];
		
		//ポーズ設定用
		pausableObj = GameObject.Find("PausableObject");
	}

	void Update () {
		//移動ベクトルを作る
		Vector2 pos = this.transform.position;
		pos += direction * 10 * Time.deltaTime;
		//位置を反映
		this.transform.position = pos; 
		
	}

	void OnTriggerEnter2D(Collider2D c) {
		//壊せる壁「break_renga」に当たったら、壊れる演出が出て壊れる
		if (c.name.StartsWith ("break_renga")) {
			
			GameObject clone;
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
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}

			}
			
			Destroy (c.gameObject);
			// Only breakable walls use up pierce; they are not in the removal list below.
			pierceDecrement();
		}
		
		//衝突したらスラッシュを消す
		if (c.name.StartsWith ("renga")
			|| c.name.EndsWith("_bar")
			|| c.name.StartsWith("bat")) {
			Destroy(gameObject);
		}

	}
	
	/// <summary>
	/// With pierce 3 the shot breaks three walls. Going 3 to 2 and 2 to 1 swaps to the lower
	/// sprites, and 1 to 0 destroys the shot.
	/// </summary>
	public void pierceDecrement() {
		pierce--;
		if(pierce <= 0) {
			Destroy (gameObject);
		}
		else {
			slashRenderer.sprite = slashPict[pierce - 1];
		}
	}

}
