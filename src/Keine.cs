/*
 * Shows anger marks for two seconds when told to, then spawns two enemies. enableIkari, called
 * from outside, turns on the ikari1 and ikari2 children and starts the countdown. Update only runs
 * the countdown while it is above zero. When it reaches zero, Update hides the marks and, if
 * StageControl still reports time left, spawns enemy1 and enemy2 at this position under the
 * PausableObject. The sprite methods just swap the renderer's image.
 */
using UnityEngine;

/**
 * 慧音
 */
public class Keine : MonoBehaviour {
	// 怒時間
	private const float IKARI_TIME = 2f;

	// 通常画像
	public Sprite normalSprite;
	
	// 通常Spell画像
	public Sprite kimoSprite;

	// 無敵時Spell画像
	public Sprite kimoSpellSprite;
	
	// PausableObject
	private GameObject pausableObj;
	
	// StageControl
	private GameObject stageControl;

	// 敵（フェアリー等）
	public GameObject enemy1;
	public GameObject enemy2;

	// スプライトレンダラ
	private SpriteRenderer spriterenderer;

	// 怒1
	private GameObject ikari1;

	// 怒2
	private GameObject ikari2;
	
	// 切り替え時間
	private float ikariTime;

	// Use this for initialization
	void Start () {
		// スプライトレンダラを取得
		spriterenderer = gameObject.GetComponent<SpriteRenderer>();
		// 通常時画像に変更
		changeNormalSprite();
		
		// 子オブジェクトを取得
		if (gameObject.transform.FindChild("ikari1") != null) {
			// Either child may be missing; the null check leaves the field null, and disableIkari
			// checks for that.
			ikari1 = gameObject.transform.FindChild("ikari1").gameObject;		
		}
		if (gameObject.transform.FindChild("ikari2") != null) {
			ikari2 = gameObject.transform.FindChild("ikari2").gameObject;		
		}
		disableIkari();

		// PausableObjectを取得
		pausableObj = GameObject.Find ("PausableObject");

		// StageControlを取得
		stageControl = GameObject.Find("MainCamera");
		// Resultシーンだと、Main Cameraになる
		if (stageControl == null) {
			stageControl = GameObject.Find("Main Camera");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// 切り替え時間になったら、切り替える
		if (ikariTime > 0.0f) {
			// ikariTime starts at 0, so nothing happens here until enableIkari sets it to 2.
			ikariTime -= Time.deltaTime;
			
			// 切り替え
			if (ikariTime <= 0.0f) {
				disableIkari();
				
				// 妖精を雑魚で出現させる
				if (stageControl.GetComponent<StageControl>().getTime () > 0.0f) {
					// No enemies appear once the stage time has run out.
					popEnemy();
				}
			}
		}
	}

	public void changeKimoSprite() {
		spriterenderer.sprite = kimoSprite;
	}
	
	/**
	 * Kimo_Spell画像へ変更
	 */
	public void changeKimoSpellSprite() {
		spriterenderer.sprite = kimoSpellSprite;
	}
	
	public void changeNormalSprite() {
		spriterenderer.sprite = normalSprite;
	}
	
	/**
	 * 怒記号オン
	 */
	public void enableIkari() {
		ikari1.SetActive(true);
		ikari2.SetActive(true);
		// Calling this again while the marks are up restarts the full two seconds instead of
		// adding to them.
		ikariTime = IKARI_TIME;
	}
	
	/**
	 * 怒記号オフ
	 */
	private void disableIkari() {
		if (ikari1 != null) {
			ikari1.SetActive(false);
		}
		if (ikari2 != null) {
			ikari2.SetActive(false);
		}
	}
	
	private void popEnemy() {
		// Each enemy is parented to the PausableObject and, during Sakuya's super, also registered
		// through addSuperPausingRigidbody.
		GameObject enemyObj1 = (GameObject) Instantiate (enemy1, gameObject.transform.position, Quaternion.identity);
		enemyObj1.transform.parent = pausableObj.transform;
		
		// サクヤが特技発動中
		if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
			// サクヤの時止めリストに追加
			pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(enemyObj1);
		}
		
		GameObject enemyObj2 = (GameObject) Instantiate (enemy2, gameObject.transform.position, Quaternion.identity);
		enemyObj2.transform.parent = pausableObj.transform;
		
		// サクヤが特技発動中
		if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
			// サクヤの時止めリストに追加
			pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(enemyObj2);
		}
	}
}
