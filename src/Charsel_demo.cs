/*
 * Drives the character-select demo. Z fires a shot while fewer objects tagged "shot" exist than
 * maxShot. The right and left arrows step the shot level between 1 and 3, swapping the visible
 * level indicator and playing a sound. setActive turns key handling on and moves the object to x
 * 0; setNonActive turns it off, moves the object to x 500 and resets the level to 1.
 */
using UnityEngine;

public class Charsel_demo : MonoBehaviour {
	/*
	 * inspector
	 */
	public GameObject SHOT_REIMU; // 博麗霊夢のショット
	public GameObject SE_POWERDOWN; // パワーダウン時の効果音が鳴る
	public GameObject SE_POWERUP; // パワーアップ時の効果音が鳴る
	public GameObject SE_SHOOT; // ショット発射時の効果音が鳴る
	private GameObject LEVEL_LOW, LEVEL_MIDDLE, LEVEL_HIGH; // ショットの表示
	
	/*
	 * 変数
	 */
	private int shotLevel = 1; // ショットの基本レベル
	/// <summary>
	/// Every change below keeps this equal to shotLevel, so it ranges from 1 to 3, and at level n
	/// up to n shots may be on screen.
	/// </summary>
	private int maxShot = 1; // 一度で発射できるショット数
	private bool isActive = true; // キー操作をするか
	private Animator anim; // 博麗霊夢の挙動
	private Vector3 position; // 座標
	
	void Start() {
		anim = GetComponent("Animator") as Animator;
		
		// These are found by exact name at start and later toggled without null checks, so objects
		// with these names must exist in the scene.
		LEVEL_LOW = GameObject.Find("SHOT_LOW");
		LEVEL_MIDDLE = GameObject.Find("SHOT_MIDDLE");
		LEVEL_HIGH = GameObject.Find("SHOT_HIGH");

		SE_POWERDOWN.audio.volume = CommonParameter.seVolume;
		SE_POWERUP.audio.volume = CommonParameter.seVolume;
		SE_SHOOT.audio.volume = CommonParameter.seVolume;

		position = gameObject.transform.localPosition;
	}
	
	void Update() {
		if(Input.GetKeyDown("z")) {
			if( !isActive ) return;//キー操作をしていないならリターン
			
			int shotNum = GameObject.FindGameObjectsWithTag("shot").Length; // 画面にあるショットの数をカウント
			if(shotNum < maxShot) { // 画面にあるショットの数がバグで強化している場合のマックスになる場合は、射撃できないようにする
				anim.SetBool("isShot", true); // 射撃用アニメーション実行
				shootBullet(); // ショットを射撃
			}
		}
		else{
			// isShot is set true only on the frame Z goes down, and this branch clears it on the
			// next frame without a fresh Z press.
			anim.SetBool("isShot", false); // animatorのisShotフラグをfalse
			if(Input.GetKeyDown(KeyCode.RightArrow)) {
				if( !isActive ) return;//キー操作をしていないならリターン
				shotLevelUp(); // ショットレベルを一段階上げる
			}
			if(Input.GetKeyDown(KeyCode.LeftArrow)) {
				if( !isActive ) return;//キー操作をしていないならリターン
				shotLevelDown(); // ショットレベルを一段階下げる
			}
		}
	}
	

	void shootBullet() {
		int shotNum = GameObject.FindGameObjectsWithTag("shot").Length; // 画面にあるショットの数をカウント
		if(shotNum < maxShot) { // 画面にあるショットの数がバグで強化している場合のマックスになる場合は、射撃できないようにする
			SE_SHOOT.audio.Play();
			// The shot spawns at a fixed world position, not at this object's position.
			Instantiate(SHOT_REIMU, new Vector3(0, -140, 0), Quaternion.identity);
		}
	}

	void shotLevelUp() {
		// Level 3 has no branch, so pressing right at the top does nothing; shotLevelDown likewise
		// ignores level 1.
		if(shotLevel == 1) {
			// レベル変更
			shotLevel++;
			maxShot++;
			//エフェクトを出す
			LEVEL_LOW.SetActive(false);
			LEVEL_MIDDLE.SetActive(true);
			SE_POWERUP.audio.Play(); // 効果音を鳴らす
		}
		else if(shotLevel == 2) {
			// レベルを変更
			shotLevel++;
			maxShot++;
			// エフェクトを出す
			LEVEL_MIDDLE.SetActive(false);
			LEVEL_HIGH.SetActive(true);
			SE_POWERUP.audio.Play(); // 効果音を鳴らす
		}
	}

	void shotLevelDown() {
		if(shotLevel == 3) {
			shotLevel--;
			maxShot--;
			// エフェクトを出す
			LEVEL_HIGH.SetActive(false);
			LEVEL_MIDDLE.SetActive(true);
			SE_POWERDOWN.audio.Play(); // 効果音を鳴らす
		}
		else if(shotLevel == 2) {
			// レベル変更
			shotLevel--;
			maxShot--;
			//エフェクトを出す
			LEVEL_MIDDLE.SetActive(false);
			LEVEL_LOW.SetActive(true);
			SE_POWERDOWN.audio.Play(); // 効果音を鳴らす
		}
	}

	void setActive() {
		isActive = true;
		position.x = 0f;
		gameObject.transform.localPosition = position;
	}

	void setNonActive() {
		isActive = false;
		position.x = 500f;
		gameObject.transform.localPosition = position;

		// ショートレベルを初期化
		shotLevel = 1; 
		maxShot = 1;
		// ショットレベルのオブジェクトを初期化
		LEVEL_LOW.SetActive(true);
		LEVEL_MIDDLE.SetActive(false);
		LEVEL_HIGH.SetActive(false);
	}
}
