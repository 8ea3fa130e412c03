using UnityEngine;

/**
 * 輝夜
 */
public class Kaguya : MonoBehaviour {
	// 待ち時間
	private const float WAIT = 5f;

	// 通常用画像
	public Sprite normalSprite;

	// 攻撃用画像
	public Sprite attackSprite;
	
	// 待ち時間
	private float waitDelay = WAIT;
	
	// 攻撃予告（左）
	public GameObject warningObj_L;
	// 攻撃予告（中央）
	public GameObject warningObj_C;
	// 攻撃予告（右）
	public GameObject warningObj_R;
	
	// 攻撃予告の回数
	private int warningCount;
	
	// スプライトレンダラ
	private SpriteRenderer spriterenderer;
	
	// ゲームがスタートしたか
	private bool gameStarted;
	
	// StageControl
	private GameObject stageControl;
	
	// Use this for initialization
	void Start () {
		// The warnings start hidden; they are only switched on here and never switched off in this
		// class.
		spriterenderer = gameObject.GetComponent<SpriteRenderer>();
		warningObj_L.SetActive(false);
		warningObj_C.SetActive(false);
		warningObj_R.SetActive(false);

		// StageControlを取得
		stageControl = GameObject.Find("MainCamera");
		// Resultシーンだと、Main Cameraになる
		if (stageControl == null) {
			// Falls back to the other camera name, otherwise the getPlaying call in Update would
			// fail on null.
			stageControl = GameObject.Find("Main Camera");
		}
	}

	/**
	 * ゲームオーバー時に状態を初期化する
	 */
	void init() {
		// 待ち時間を戻し、通常時画像に変更
		waitDelay = WAIT;
		// Called from Update once enemies stop moving after a game has started, so each new run
		// begins with a fresh 5 second wait and the lane cycle counter at zero.
		changeNormalSprite();
		warningCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (StageControl.moveEnemy) {
			if (stageControl.GetComponent<StageControl>().getPlaying()) {
				gameStarted = true;
				
				// 時間経過
				waitDelay -= Time.deltaTime;
				
				// 残り3秒以下になったら通常時画像に変更
				if (waitDelay <= 3f) {
					// With a 5 second wait the attack sprite shows for the first 2 seconds of each
					// cycle, then the normal sprite returns.
					changeNormalSprite();
				}
				
				// 時間になれば予告実行開始
				if (waitDelay <= 0f) {
					// もう1回ループさせる
					waitDelay = WAIT;
					// 攻撃時画像に変更
					changeAttackSprite();
					
					// Spell card 1 and above, or any scene whose name begins with EX, use three
					// lanes; spell card 0 uses two.
					if (StageControl.getNowSpellCardNum() >= 1 || Application.loadedLevelName.StartsWith("EX")) {
						// 予告開始
						warningCount++;
						
						// 右、中央、左の繰り返し
						if (warningCount == 0 || warningCount % 3 == 0) {
							// warningCount is raised before this test, so the first warning falls on count 1,
							// giving the order right, centre, left, right and so on. The count is never 0
							// here.
							warningObj_L.SetActive(true);
						} else if (warningCount % 3 == 1) {
							warningObj_R.SetActive(true);
						} else {
							warningObj_C.SetActive(true);
						}
						
					} else if (StageControl.getNowSpellCardNum() == 0) {
						// 予告開始
						warningCount++;
						
						// 右、左の繰り返し
						if (warningCount == 0 || warningCount % 2 == 0) {
							// Two-lane cycle: odd counts show right, even counts show left, so the
							// first warning is on the right.
							warningObj_L.SetActive(true);
						} else {
							warningObj_R.SetActive(true);
						}
					}
				}
			}
		// ゲームオーバーになったら自身を初期化
		} else if (gameStarted) {
            // Only resets after at least one playing frame, so a scene that never starts keeps its
            // initial state.
            init();
		}
	}
	
	/// <summary>
	/// Also called from outside this class; calling it repeatedly is harmless.
	/// </summary>
	public void changeAttackSprite() {
		// 現在のSpriteがattackSpriteと同じなら変更しない
		if (spriterenderer.sprite != attackSprite) {
			spriterenderer.sprite = attackSprite;
		}
	}
	
	public void changeNormalSprite() {
		// 現在のSpriteがnormalSpriteと同じなら変更しない
		if (spriterenderer.sprite != normalSprite) {
			spriterenderer.sprite = normalSprite;
		}
	}
}
