/*
 * A short-lived sword strike. It exists for 0.3 s and begins fading after 0.2 s. It breaks any
 * breakable wall it touches into size-matched debris plus the items the wall's name marks, and the
 * contact does not remove it.
 */
using UnityEngine;

public class Youmu_Kengeki : MonoBehaviour {
	
	// 進む方向
	private Vector2 direction;
	
	public GameObject renga_1;
	public GameObject renga_2;
	public GameObject renga_4;
	public GameObject Power;
	public GameObject Bomb;
	public GameObject Thunder;
	
	private GameObject enemy1;
	private GameObject enemy2;
	
	private bool oneTimeEnded = false; // Fade用
	private GameObject pausableObj;
	
	SpriteRenderer spriteRenderer = new SpriteRenderer();
	Color spriteRendererColor = new Color();
	private float fadeTime = 0.2f;
	
	void Start () {
		// This fixed lifetime leaves the fade only the last 0.1 s. At 60 frames per second that is
		// about six frames, taking alpha from 1 to about 0.4 before removal.
		UnityEngine.Object.Destroy(gameObject , 0.3F);
		
		//ポーズ設定用
		pausableObj = GameObject.Find("PausableObject");
	}
	
	void Update () {
		//こちらはフェードアウト処理
		fadeTime -= Time.deltaTime;
		if(fadeTime <= 0) {
			// The renderer is fetched once, on the first fade frame; later frames reuse the cached
			// colour.
			if(oneTimeEnded == false) {
				//SpriteRenderer
				spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
				//Sprite色取得
				spriteRendererColor = spriteRenderer.color;
				
				//このメソッドが１度だけ実行されるようにする。
				oneTimeEnded = true;
			}
			
			//背景画像透過
			spriteRendererColor.a -= 0.1f;
			spriteRenderer.color = spriteRendererColor;
		}
	}


	
	//2Dあたり判定
	void OnTriggerEnter2D (Collider2D c)
	{
		//壊せる壁「break_renga」に当たったら、壊れる演出が出て壊れる
		if (c.name.StartsWith ("break_renga")) {
			
			GameObject clone;
			// Debris copies the wall's rotation and goes under the pausable object; other sizes
			// get none.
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
			// Only the thunder item is registered with Pausable during Sakuya's super; power and
			// bomb items are not.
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
			
			// The wall is removed whether or not debris was made, and the strike keeps going.
			Destroy (c.gameObject);
		}
		
	}
	
}
