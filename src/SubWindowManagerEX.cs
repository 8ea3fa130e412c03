/*
 * Runs a two-option New Game / Continue sub-window for the character whose index is in
 * ACTIVE_CHAR. Start reads that character's saved EX area for display. Up or Down toggles the
 * highlighted option, Z confirms it, and X sends CloseSubWindow to the SceneManager object. Z or X
 * sets isSceneMoving, which blocks further input and starts a five-second countdown after which
 * Update loads nextSceneName once. A confirmed choice also fades out through ChangeNextScene to
 * the scene for its area.
 */
using UnityEngine;

public class SubWindowManagerEX : MonoBehaviour {
    private AudioSource audioSource;
    public string nextSceneName; //移動先のシーン名
    public float fadeOutSecond;
    public GameObject SE_CHOICE;
    public GameObject SE_OK;
    public GameObject SELECT_NEWGAME;
    public GameObject SELECT_CONTINUE;
    public GameObject DECISION_NEWGAME;
    public GameObject DECISION_CONTINUE;
    public GameObject SceneManager;
	public GUIText AreaText; //選択中の選択肢

	/// <summary>
	/// Seconds left before Update's fallback load of nextSceneName; the countdown starts once Z or
	/// X sets isSceneMoving.
	/// </summary>
	private float waitChangeTime=5f;
	private bool isSceneMoving;
	/// <summary>
	/// Set after the fallback LoadLevel so that it is issued only once, even though isSceneMoving
	/// stays true.
	/// </summary>
	private bool isSceneChangingSecond;

	private enum ActiveButton{NEWGAME=0, CONTINUE=1};
    /// <summary>
    /// Values match ACTIVE_CHAR: 0 REIMU, 1 MARISA, 2 MYON, 3 SAkUYA; any other value matches no
    /// case below.
    /// </summary>
    private enum ActiveChar{ REIMU = 0, MARISA = 1, MYON = 2, SAkUYA = 3 };

	public int ACTIVE_CHAR; //選択中のキャラクター
	private int activeCharFlag;
    private int activeButtonFlag = (int) ActiveButton.CONTINUE; //選択中の選択肢
	/// <summary>
	/// The area whose scene ChangeNextScene loads. Only the Continue path overwrites it, so New
	/// Game keeps 1 and goes to TutorialEx.
	/// </summary>
	private int nextArea = 1;
	private int loadArea = 1;
	
	//今回はSE処理のためにオーディオ参照の取得と音量処理は抜粋
    void Start() {
        audioSource = gameObject.GetComponent<AudioSource>();
        SE_OK.audio.volume = CommonParameter.seVolume;
        SE_CHOICE.audio.volume = CommonParameter.seVolume;

        SELECT_NEWGAME.SetActive(false);
        DECISION_NEWGAME.SetActive(false);
        DECISION_CONTINUE.SetActive(false);

		// Copied once here, so later changes to ACTIVE_CHAR don't change which save is read or
		// reset, though ChangeNextScene still passes ACTIVE_CHAR itself.
		activeCharFlag = ACTIVE_CHAR;

		switch(activeCharFlag) {
    		case (int) ActiveChar.REIMU:
    			loadArea = ReimuSaveData.getAreaEx();
				break;
    		case (int) ActiveChar.MARISA:
        		loadArea = MarisaSaveData.getAreaEx();
				break;
    		case (int) ActiveChar.MYON:
        		loadArea = YoumuSaveData.getAreaEx();
				break;
    		case (int) ActiveChar.SAkUYA:
        		loadArea = SakuyaSaveData.getAreaEx();
				break;
    		default:
    			break;
		}

		// For example, a saved area of 3 is shown as (エリア3); loadArea stays 1 if the character
		// index matches no case.
		AreaText.text = "(エリア" + loadArea + ")" ;
    }

    void Update() {
        // There are only two options, so Up and Down both just toggle. While a move is pending,
        // either key returns from Update early, which also skips that frame's countdown step.
        if(Input.GetKeyDown(KeyCode.UpArrow)) {
			if(!isSceneMoving) {
	            ChangeButton();	
			}
			else
				return;
        }
        if(Input.GetKeyDown(KeyCode.DownArrow)) {
			if(!isSceneMoving) {
	            ChangeButton();
			}
			else
				return;
		}
//      Zキーの判定 - パネルの決定と次のステージへの移動 
        if(Input.GetKeyDown(KeyCode.Z)) {
            // The flag is set before ZKeyProcess runs, so later Z presses are ignored; an X in the
            // same frame sees the flag and returns.
            if(!isSceneMoving)
                isSceneMoving = true;
            else
                return;
            ZKeyProcess();
        }

        //Xキーの判定 - パネルやステージ遷移をキャンセルと前のステージへの移動 
        if(Input.GetKeyDown(KeyCode.X)) {
            // X locks input the same way, so the countdown below also starts after the sub-window
            // is told to close.
            if(!isSceneMoving)
                isSceneMoving = true;
            else
                return;
            XKeyProcess();
        }

        if(isSceneMoving) {
            waitChangeTime -= Time.deltaTime;
            if(waitChangeTime <= 0 && !isSceneChangingSecond) {
                Application.LoadLevel(nextSceneName);
                isSceneChangingSecond = true;
            }
        }
    }

    //選択中の選択肢を切り替える
    void ChangeButton() {
		SE_CHOICE.audio.Play();
        // The default branch resets any out-of-range flag to CONTINUE.
        switch(activeButtonFlag) {
            case (int) ActiveButton.NEWGAME:
				activeButtonFlag = (int) ActiveButton.CONTINUE;
				SELECT_NEWGAME.SetActive(false);
				SELECT_CONTINUE.SetActive(true);
                break; 
            case (int) ActiveButton.CONTINUE:
				activeButtonFlag = (int) ActiveButton.NEWGAME;
				SELECT_CONTINUE.SetActive(false);
				SELECT_NEWGAME.SetActive(true);
                break; 
            default:
				activeButtonFlag = (int) ActiveButton.CONTINUE;
				SELECT_NEWGAME.SetActive(false);
				SELECT_CONTINUE.SetActive(true);
                break; 
        }
    }
    //Zキーが押された際の処理
    private void ZKeyProcess() {
        switch(activeButtonFlag) {
            case (int) ActiveButton.NEWGAME:
				SELECT_NEWGAME.SetActive(false);
				DECISION_NEWGAME.SetActive(true);

				//新規エリア開始 - セーブデータ初期化
				switch(activeCharFlag) {
					case (int) ActiveChar.REIMU:
						SaveAndLoad.initReimuSaveDataEx();
						break;
					case (int) ActiveChar.MARISA:
						SaveAndLoad.initMarisaSaveDataEx();
						break;
					case (int) ActiveChar.MYON:
						SaveAndLoad.initYoumuSaveDataEx();
						break;
					case (int) ActiveChar.SAkUYA:
						SaveAndLoad.initSakuyaSaveDataEx();
						break;
					default:
						break;
				}
				SaveAndLoad.Save();
				ChangeNextScene();

                break; 
            case (int) ActiveButton.CONTINUE:
				SELECT_CONTINUE.SetActive(false);
				DECISION_CONTINUE.SetActive(true);

				//エリア継続開始・ロード
				switch(activeCharFlag) {
					case (int) ActiveChar.REIMU:
						nextArea = ReimuSaveData.getAreaEx();
						CommonControl.setLife(ReimuSaveData.getLifeEx());
						CommonControl.setBomb(ReimuSaveData.getBombEx());
						CommonControl.setScore(ReimuSaveData.getScoreEx());
						CommonControl.setContinue(ReimuSaveData.getContinueEx());
						break;
					case (int) ActiveChar.MARISA:
						nextArea = MarisaSaveData.getAreaEx();
						CommonControl.setLife(MarisaSaveData.getLifeEx());
						CommonControl.setBomb(MarisaSaveData.getBombEx());
						CommonControl.setScore(MarisaSaveData.getScoreEx());
						CommonControl.setContinue(MarisaSaveData.getContinueEx());
						break;
					case (int) ActiveChar.MYON:
						nextArea = YoumuSaveData.getAreaEx();
						CommonControl.setLife(YoumuSaveData.getLifeEx());
						CommonControl.setBomb(YoumuSaveData.getBombEx());
						CommonControl.setScore(YoumuSaveData.getScoreEx());
						CommonControl.setContinue(YoumuSaveData.getContinueEx());
						break;
					case (int) ActiveChar.SAkUYA:
						nextArea = SakuyaSaveData.getAreaEx();
						CommonControl.setLife(SakuyaSaveData.getLifeEx());
						CommonControl.setBomb(SakuyaSaveData.getBombEx());
						CommonControl.setScore(SakuyaSaveData.getScoreEx());
						CommonControl.setContinue(SakuyaSaveData.getContinueEx());
						break;
					// For an unknown character nothing is loaded and nextArea stays 1.
					default:
						break;
				}

				ChangeNextScene();

                break; 
            default:
				ChangeNextScene();
                break; 
        }
    }

    //Xキーが押された際の処理
    private void XKeyProcess() {
        // Uses SendMessage, so by default Unity reports an error if no component on SceneManager
        // has a CloseSubWindow method.
        SceneManager.SendMessage("CloseSubWindow");
    }

	//移動後のプレイヤー操作の権限を解除
    private void UnlockOperationAuthority() {
        // Clears the input lock that Update checks; waitChangeTime is left as it is.
        isSceneMoving = false;
	}
		
 	private void ChangeNextScene() {
		// Records the chosen character before the fade, then plays the confirm sound.
		Common.setCurrentCharacter(ACTIVE_CHAR);
		SE_OK.audio.Play();
		// Areas 1 to 6 map to TutorialEx and MapEX1-2 through MapEX5-6, and any other value also
		// falls back to TutorialEx; the scene is loaded in the callback handed to CameraFade.
		if(nextArea == 1)
			CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.5f, ()=>Application.LoadLevel("TutorialEx"));
		else if(nextArea == 2)
			CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.5f, ()=>Application.LoadLevel("MapEX1-2"));
		else if(nextArea == 3)
			CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.5f, ()=>Application.LoadLevel("MapEX2-3"));
		else if(nextArea == 4)
			CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.5f, ()=>Application.LoadLevel("MapEX3-4"));
		else if(nextArea == 5)
			CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.5f, ()=>Application.LoadLevel("MapEX4-5"));
		else if(nextArea == 6)
			CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.5f, ()=>Application.LoadLevel("MapEX5-6"));
		else
			CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.5f, ()=>Application.LoadLevel("TutorialEx"));
	}

} 
