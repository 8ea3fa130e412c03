/*
 * Runs the New Game / Continue sub-window for the character given by ACTIVE_CHAR, matched against
 * the ActiveChar order 0 to 3. Up and down toggle the highlighted button. Z or X first sets
 * isSceneMoving, which blocks further input. Z then either resets and saves that character's data
 * or loads its area, life, bomb and score, and fades to a map scene; X asks SceneManager to close
 * the window. While isSceneMoving is set, Update also counts down waitChangeTime and loads
 * nextSceneName once when it runs out.
 */
using UnityEngine;

public class SubWindowManager : MonoBehaviour {
	/*
	 * 変数
	 */
	private AudioSource audioSource; // 音を鳴らす
	public string nextSceneName; // 選択するキャラを決めたら遷移するシーンを決める
	public float fadeOutSecond; // フェードアウトに使う時間を決める
	public GameObject SE_CHOICE; // 選択時
	public GameObject SE_OK; // 決定時
	public GameObject SELECT_NEWGAME, SELECT_CONTINUE; // どちらを選択しているかを判別する
	public GameObject DECISION_NEWGAME, DECISION_CONTINUE; // 何を決定したかを判別する。実際に使用はしない
	public int ACTIVE_CHAR; // 選択したキャラの状態判別
	public GameObject SceneManager; // シーンのオブジェクト
	public GUIText AreaText; // 選択したキャラの情報テキスト
	private float waitChangeTime = 5f; // 遷移までの時間
	/// <summary>
	/// This stays 1 unless Continue reads a saved area, so New Game always leads to Map0-1.
	/// </summary>
	private int nextArea = 1;//エリアがあれば何を選択してもとりあえずタイトルをだしとこう
	private int loadArea = 1;//エリアがあれば何を選択してもとりあえずタイトルをだしとこう
	
	/*
	 * 小ウィンドウ表示中の操作権限
	 */
	private int activeButtonFlag = (int)ActiveButton.CONTINUE; // 選択は「つづきから」になっている
	private bool isSceneMoving = false; // シーン移動が始まっているか
	private bool isSceneChangingSecond = false; // シーンが後半に移っているか
	private int activeCharFlag = -1; // フラグ化して判別

	enum ActiveChar {REIMU, MARISA, MYON, SAkUYA} //キャラクターのフラグ
	enum ActiveButton {NEWGAME, CONTINUE} //ボタンのフラグ

	void Start() {
		audioSource = gameObject.GetComponent<AudioSource>();
		SE_OK.audio.volume = CommonParameter.seVolume;
		SE_CHOICE.audio.volume = CommonParameter.seVolume;
		SELECT_NEWGAME.SetActive(false);//初期化処理
		DECISION_NEWGAME.SetActive(false);
		DECISION_CONTINUE.SetActive(false);
		activeCharFlag = ACTIVE_CHAR;
		// An ACTIVE_CHAR outside 0 to 3 matches no case and leaves loadArea at 1.
		switch(activeCharFlag) {
		case (int)ActiveChar.REIMU :
			loadArea = ReimuSaveData.getArea();
			break;
		case (int)ActiveChar.MARISA :
			loadArea = MarisaSaveData.getArea();
			break;
		case (int)ActiveChar.MYON :
			loadArea = YoumuSaveData.getArea();
			break;
		case (int)ActiveChar.SAkUYA :
			loadArea = SakuyaSaveData.getArea();
			break;
		}
		AreaText.text = "(エリア" + loadArea + ")";//ゲームスタートを選択したとき、getArea()で取得した説明とともに表示
	}
	
	void Update() {
		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			// Returning here while a scene move is under way also skips this frame's countdown
			// below.
			if( !isSceneMoving ) ChangeButton();//ボタン状態切り替え
			else return;
		}
		if(Input.GetKeyDown(KeyCode.DownArrow)) {
			if( !isSceneMoving ) ChangeButton();//ボタン状態切り替え
			else return;
		}

		if(Input.GetKeyDown("z")) {
			// The flag is set before the handler runs, so later Z or X presses are ignored until
			// UnlockOperationAuthority clears it.
			if( !isSceneMoving ) isSceneMoving = true;
			else return;
			ZKeyProcess(); // z キーの押下処理
		}

		if(Input.GetKeyDown("x")) {
			if( !isSceneMoving ) isSceneMoving = true;
			else return;
			XKeyProcess(); // x キーの押下処理
		}

		if( isSceneMoving ) {
			waitChangeTime -= Time.deltaTime;
			// isSceneChangingSecond makes this load happen only once. waitChangeTime is never
			// refilled, so after an unlock a later press continues the countdown from the
			// remaining time.
			if( waitChangeTime <= 0f && !isSceneChangingSecond ) {
				Application.LoadLevel(nextSceneName);
				isSceneChangingSecond = true;
			}
		}
	}

	/*
	 * 上下キーを押下した場合の処理
	 */
	void ChangeButton() { // activeButtonFlag を現在選択している方でないほうにする
		SE_CHOICE.audio.Play(); //効果音再生
		switch( activeButtonFlag ) {
			case (int)ActiveButton.NEWGAME : // フラグで判別
				activeButtonFlag = (int)ActiveButton.CONTINUE;
				SELECT_NEWGAME.SetActive(false);
				SELECT_CONTINUE.SetActive(true);
				break;
			case (int)ActiveButton.CONTINUE : // フラグで判別
				activeButtonFlag = (int)ActiveButton.NEWGAME;
				SELECT_CONTINUE.SetActive(false);
				SELECT_NEWGAME.SetActive(true);
				break;
			// Any other flag value falls back to Continue.
			default :                         // フラグで判別
				activeButtonFlag = (int)ActiveButton.CONTINUE;
				SELECT_NEWGAME.SetActive(false);
				SELECT_CONTINUE.SetActive(true);
				break;
		}
	}

	/*
	 * z キーを押下した場合の処理
	 */
	void ZKeyProcess() {
		switch( activeButtonFlag ) {
			case (int)ActiveButton.NEWGAME :
				SELECT_NEWGAME.SetActive(false);
				DECISION_NEWGAME.SetActive(true);
				//初期化
				switch(activeCharFlag) {
				case (int)ActiveChar.REIMU :
					SaveAndLoad.initReimuSaveData();
					break;
				case (int)ActiveChar.MARISA :
					SaveAndLoad.initMarisaSaveData();
					break;
				case (int)ActiveChar.MYON :
					SaveAndLoad.initYoumuSaveData();
					break;
				case (int)ActiveChar.SAkUYA :
					SaveAndLoad.initSakuyaSaveData();
					break;
				}
				SaveAndLoad.Save();
				// nextArea is not touched on this path, so ChangeNextScene picks Map0-1.
				ChangeNextScene();

				break;
			case (int)ActiveButton.CONTINUE :
				SELECT_CONTINUE.SetActive(false);
				DECISION_CONTINUE.SetActive(true);
				//どのキャラかを判定して、選択結果をセーブデータから読みだす
				switch(activeCharFlag) {
				case (int)ActiveChar.REIMU :
					nextArea = ReimuSaveData.getArea(); // エリアを呼び出し
					CommonControl.setLife(ReimuSaveData.getLife()); //残機も呼び出し
					CommonControl.setBomb(ReimuSaveData.getBomb()); // 爆弾も
					CommonControl.setScore(ReimuSaveData.getScore()); // スコアも
					break;
				case (int)ActiveChar.MARISA :
					nextArea = MarisaSaveData.getArea();
					CommonControl.setLife(MarisaSaveData.getLife());
					CommonControl.setBomb(MarisaSaveData.getBomb());
					CommonControl.setScore(MarisaSaveData.getScore());
					break;
				case (int)ActiveChar.MYON :
					nextArea = YoumuSaveData.getArea();
					CommonControl.setLife(YoumuSaveData.getLife());
					CommonControl.setBomb(YoumuSaveData.getBomb());
					CommonControl.setScore(YoumuSaveData.getScore());
					break;
				case (int)ActiveChar.SAkUYA :
					nextArea = SakuyaSaveData.getArea();
					CommonControl.setLife(SakuyaSaveData.getLife());
					CommonControl.setBomb(SakuyaSaveData.getBomb());
					CommonControl.setScore(SakuyaSaveData.getScore());
					break;
				}
				ChangeNextScene();
				break;
			default :
				// For any other flag value the scene still changes, using the current nextArea.
				ChangeNextScene();
				break;
		}
	}

	/*
	 * x キーを押下した場合の処理
	 */
	void XKeyProcess() { // もっとも外にある親ウィンドウに処理を渡す
		// isSceneMoving stays true after this call, so input remains blocked and the countdown in
		// Update keeps running until UnlockOperationAuthority resets the flag.
		SceneManager.SendMessage("CloseSubWindow");
	}
	
	/*
	 * 親のウィンドウにメッセージを送って操作権限を有効する
	 */
	void UnlockOperationAuthority() {
		// This clears only the input lock; the button highlight and waitChangeTime are left as
		// they are.
		isSceneMoving = false;
	}

	/*
	 * 選択結果のエリアへフェードして遷移する
	 */
	void ChangeNextScene() {
		// nextArea picks the map loaded when the fade ends; for example, 3 loads Map2-3, and any
		// value outside 1 to 5 falls back to Map0-1. Both this fade callback and the countdown in
		// Update load a scene, so the timing of fadeOutSecond against waitChangeTime matters.
		Common.setCurrentCharacter(ACTIVE_CHAR);
		SE_OK.audio.Play(); //効果音再生
		if(nextArea == 1) {
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond , 0.5f, () => Application.LoadLevel("Map0-1"));
		}
		else if(nextArea == 2) {
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond , 0.5f, () => Application.LoadLevel("Map1-2"));
		}
		else if(nextArea == 3) {
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond , 0.5f, () => Application.LoadLevel("Map2-3"));
		}
		else if(nextArea == 4) {
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond , 0.5f, () => Application.LoadLevel("Map3-4"));
		}
		else if(nextArea == 5) {
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond , 0.5f, () => Application.LoadLevel("Map4-5"));
		}
		else {
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond , 0.5f, () => Application.LoadLevel("Map0-1"));
		}
	}
}
