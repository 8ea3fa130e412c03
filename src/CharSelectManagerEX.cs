/*
 * Runs a character select screen whose cursor is the int activeFlag. Start unlocks each character
 * whose save data has a highscore above zero, hides every label, and selects the first unlocked
 * entry or BACK. Arrow keys call ChangeUp and ChangeDown, which step around the cycle REIMU,
 * MARISA, MYON, SAKUYA, BACK, skip locked characters, and swap the chart, text and bust-up.
 * isCharChanging blocks arrows until a bust-up coroutine or CloseSubWindow clears it. Once Z or X
 * sets isSubWindow, arrows, Z and X are all blocked. Z starts the game, opens a confirmation
 * window or leaves; X leaves.
 */
using UnityEngine;
using System.Collections;

public class CharSelectManagerEX : MonoBehaviour {

	/// <summary>
	/// Background music, looped and started in Start at CommonParameter.bgmVolume.
	/// </summary>
	private AudioSource audioSource; //BGM
	
	/* ***** Inspectorで設定する変数 ***** */
	//シーン遷移用
    public string backSceneName;
    public string newGameSceneName;
	/// <summary>
	/// Fade length handed to CameraFade by both ChangeNextScene and ChangeBackScene.
	/// </summary>
	public float fadeOutSecond;
	
	//効果音
	public GameObject SE_CHOICE;
	public GameObject SE_OK;
	public GameObject SE_NG;
	
	//チャートリザルト
	public GameObject CHART_REIMU;
	public GameObject CHART_MARISA;
	public GameObject CHART_MYON;
	public GameObject CHART_SAKUYA;
	
	//チャートリザルトインスタンス
	private GameObject chart_reimu;
	/// <summary>
	/// These and chart_reimu hold instances made with Instantiate from the CHART_ prefabs when a
	/// character becomes selected; they are destroyed when the cursor leaves that character.
	/// </summary>
	private GameObject chart_marisa;
	private GameObject chart_myon;
	private GameObject chart_sakuya;
	
	//確認ウィンドウ
	public GameObject SUB_REIMU;
	/// <summary>
	/// One confirmation window per character. Start hides all of them, and ZKeyProcess shows one
	/// when that character's getAreaEx is not 1.
	/// </summary>
	public GameObject SUB_MARISA;
	public GameObject SUB_MYON;
	public GameObject SUB_SAKUYA;
	
	
	/* ***** シーンから取得するアクティブラベル ***** */
	//選択パネル
	private GameObject SEL_REIMU;
	/// <summary>
	/// These and the scene objects below are looked up by name in Start with GameObject.Find, which
	/// only finds active objects. They must therefore be active in the scene, and Start hides them
	/// after the lookup.
	/// </summary>
	private GameObject SEL_MARISA;
	private GameObject SEL_MYON;
	private GameObject SEL_SAKUYA;
	private GameObject SEL_BACK;
	
	//選択キャラの鍵立体イメージ
	private GameObject LockKey_REIMU;
	private GameObject LockKey_MARISA;
	private GameObject LockKey_MYON;
	private GameObject LockKey_SAKUYA;
	
	//立ち絵（色付き）
	private GameObject CHAR_REIMU_ON;
	private GameObject CHAR_MARISA_ON;
	private GameObject CHAR_MYON_ON;
	private GameObject CHAR_SAKUYA_ON;
	
	//立ち絵（白黒）
	private GameObject CHAR_REIMU_OFF;
	private GameObject CHAR_MARISA_OFF;
	private GameObject CHAR_MYON_OFF;
	private GameObject CHAR_SAKUYA_OFF;
	
	//テキスト説明
	private GameObject TEXT_REIMU;
	private GameObject TEXT_MARISA;
	private GameObject TEXT_MYON;
	private GameObject TEXT_SAKUYA;
	
	/* ***** 判定フラグ ***** */
	//クリア判定
	private bool isClear_reimu;
	/// <summary>
	/// A character left false is skipped by the cursor and keeps its lock key shown.
	/// </summary>
	private bool isClear_marisa;
	private bool isClear_myon;
	private bool isClear_sakuya;
	//シーン遷移中判定
	private bool isSceneMoving;
	//キャラセレクト中判定
	private bool isCharChanging;
	//サブウィンドウ表示判定
	private bool isSubWindow;
	

	/// <summary>
	/// These numbers are stored in activeFlag, and REIMU to SAKUYA are passed to
	/// Common.setCurrentCharacter, so renumbering changes what the game scene receives.
	/// </summary>
	private enum ActiveButton {
		REIMU = 0,
		MARISA = 1,
		MYON = 2,
		SAKUYA = 3,
		BACK = 4
	}
	
	//判定状態フラグ
	private int activeFlag; //状態
	/// <summary>
	/// Seconds left before Update loads backSceneName once isSceneMoving is set; it is reset to 5
	/// after the load call.
	/// </summary>
	private float waitChangeTime = 5.0f; //遷移待ち
	/// <summary>
	/// Set by ZKeyProcess from the selected character's getAreaEx. A value of 1 skips the
	/// confirmation window.
	/// </summary>
	private int nextArea = 1; //次のエリア
	
	//Start
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play();

        // Each sound effect is its own object whose AudioSource volume follows
        // CommonParameter.seVolume.
        SE_OK.audio.volume = CommonParameter.seVolume;
        SE_NG.audio.volume = CommonParameter.seVolume;
        SE_CHOICE.audio.volume = CommonParameter.seVolume;
		
		// シーンの明かり
		CameraFade.StartAlphaFade(Color.black, true, 2.0f, 0);
		
		//bust up
		SEL_REIMU = GameObject.Find("select_reimu_on");
		SEL_MARISA = GameObject.Find("select_marisa_on");
		SEL_MYON = GameObject.Find("select_myon_on");
		SEL_SAKUYA = GameObject.Find("select_sakuya_on");
		
		SEL_BACK = GameObject.Find("charsel_back_on");
		
		LockKey_REIMU = GameObject.Find("LockKey_Reimu");
		LockKey_MARISA = GameObject.Find("LockKey_Marisa");
		LockKey_MYON = GameObject.Find("LockKey_Youmu");
		LockKey_SAKUYA = GameObject.Find("LockKey_Sakuya");
		
		CHAR_REIMU_ON = GameObject.Find("char_reimu_on");
		CHAR_REIMU_OFF = GameObject.Find("char_reimu_off");
		CHAR_MARISA_ON = GameObject.Find("char_marisa_on");
		CHAR_MARISA_OFF = GameObject.Find("char_marisa_off");
		CHAR_MYON_ON = GameObject.Find("char_myon_on");
		CHAR_MYON_OFF = GameObject.Find("char_myon_off");
		CHAR_SAKUYA_ON = GameObject.Find("char_sakuya_on");
		CHAR_SAKUYA_OFF = GameObject.Find("char_sakuya_off");

		TEXT_REIMU = GameObject.Find("charsel_text_reimu");
		TEXT_MARISA = GameObject.Find("charsel_text_marisa");
		TEXT_MYON = GameObject.Find("charsel_text_myon");
		TEXT_SAKUYA = GameObject.Find("charsel_text_sakuya");
		
		
		//クリア判定
		if(ReimuSaveData.getHighscore() > 0) {
			// A highscore above zero unlocks the character: its flag is set and its lock key is
			// hidden.
			isClear_reimu = true;
			LockKey_REIMU.SetActive(false);
		}
		
		if(MarisaSaveData.getHighscore() > 0) {
			isClear_marisa = true;
			LockKey_MARISA.SetActive(false);
		}
		
		if(YoumuSaveData.getHighscore() > 0) {
			isClear_myon = true;
			LockKey_MYON.SetActive(false);
		}
		
		if(SakuyaSaveData.getHighscore() > 0) {
			isClear_sakuya = true;
			LockKey_SAKUYA.SetActive(false);
		}
		
		//Init
		SEL_REIMU.SetActive(false);
		// Everything is hidden first, so only the initially selected entry's panel, bust-ups and
		// text end up visible.
		SEL_MARISA.SetActive(false);
		SEL_MYON.SetActive(false);
		SEL_SAKUYA.SetActive(false);
		
		SEL_BACK.SetActive(false);
		
		CHAR_REIMU_ON.SetActive(false);
		CHAR_REIMU_OFF.SetActive(false);
		CHAR_MARISA_ON.SetActive(false);
		CHAR_MARISA_OFF.SetActive(false);
		CHAR_MYON_ON.SetActive(false);
		CHAR_MYON_OFF.SetActive(false);
		CHAR_SAKUYA_ON.SetActive(false);
		CHAR_SAKUYA_OFF.SetActive(false);
		
		TEXT_REIMU.SetActive(false);
		TEXT_MARISA.SetActive(false);
		TEXT_MYON.SetActive(false);
		TEXT_SAKUYA.SetActive(false);

        SUB_REIMU.SetActive(false);
        SUB_MARISA.SetActive(false);
        SUB_MYON.SetActive(false);
        SUB_SAKUYA.SetActive(false);
		
		//クリアしてればアクティブにする
		if(isClear_reimu) {
			// The first unlocked character in REIMU, MARISA, MYON, SAKUYA order gets the cursor,
			// both bust-up images, its text and a chart instance.
			activeFlag = (int)ActiveButton.REIMU;
			SEL_REIMU.SetActive(true);
			CHAR_REIMU_ON.SetActive(true);
			CHAR_REIMU_OFF.SetActive(true);
			TEXT_REIMU.SetActive(true);
			chart_reimu = Instantiate(CHART_REIMU) as GameObject;
			
		}else if(isClear_marisa) {
			activeFlag = (int)ActiveButton.MARISA;
			SEL_MARISA.SetActive(true);
			CHAR_MARISA_ON.SetActive(true);
			CHAR_MARISA_OFF.SetActive(true);
			TEXT_MARISA.SetActive(true);
			chart_marisa = Instantiate(CHART_MARISA) as GameObject;
			
		}else if(isClear_myon) {
			activeFlag = (int)ActiveButton.MYON;
			SEL_MYON.SetActive(true);
			CHAR_MYON_ON.SetActive(true);
			CHAR_MYON_OFF.SetActive(true);
			TEXT_MYON.SetActive(true);
			chart_myon = Instantiate(CHART_MYON) as GameObject;
			
		}else if(isClear_sakuya) {
			activeFlag = (int)ActiveButton.SAKUYA;
			SEL_SAKUYA.SetActive(true);
			CHAR_SAKUYA_ON.SetActive(true);
			CHAR_SAKUYA_OFF.SetActive(true);
			TEXT_SAKUYA.SetActive(true);
			chart_sakuya = Instantiate(CHART_SAKUYA) as GameObject;
			
		}else {
			// With no character cleared, the cursor starts on BACK.
			activeFlag = (int)ActiveButton.BACK;
			SEL_BACK.SetActive(true);
		}

	}
	
	//Update
	void Update () {
		
		//キャラセレクトイベント
		if(Input.GetKeyDown(KeyCode.UpArrow)) {
			// The lock is set before the sub window check, so a press while a window is open still
			// leaves it true. A second press before the bust-up coroutine finishes returns here
			// and skips the rest of this frame's Update.
			if(!isCharChanging) {
				isCharChanging = true;
			}else {
				return;
			}
			
			if(!isSubWindow) {
				ChangeUp();
			}else {
				return;
			}
			
		}
		
		if(Input.GetKeyDown(KeyCode.DownArrow)) {
			if(!isCharChanging) {
				isCharChanging = true;
			}else {
				return;
			}
			
			if(!isSubWindow) {
				ChangeDown();
			}else {
				return;
			}
			
		}
		
		//次のシーンへイベント
		if(Input.GetKeyDown(KeyCode.Z)) {
			// isSubWindow is set before ZKeyProcess and stays set even when it changes scene, so
			// no further Z, X or arrow input is handled during the fade.
			if(!isSubWindow) {
				isSubWindow = true;
				ZKeyProcess();
			}else {
				return;
			}
			
		}
		
		//前のシーンへイベント
		if(Input.GetKeyDown(KeyCode.X)) {
			// X leaves the scene directly and locks input the same way.
			if(!isSubWindow) {
				isSubWindow = true;
				ChangeBackScene();
			}else {
				return;
			}
			
		}
		
		//遷移待ち
		if(isSceneMoving) {
			// This is a second path to backSceneName besides the fade callback in ChangeBackScene,
			// loading it after 5 seconds of frame time. An early return above skips this countdown
			// for that frame.
			waitChangeTime -= Time.deltaTime;
			if(waitChangeTime <= 0) {
				Application.LoadLevel(backSceneName);
				waitChangeTime = 5.0f;
			}
		}
		
	}
	
	/* ***** キャラセレクトイベント関数群 ***** */
	
	private void ChangeUp() {
		SE_CHOICE.audio.Play();
		
		// Moves to the nearest unlocked entry above activeFlag: REIMU wraps to BACK, and BACK
		// wraps to SAKUYA or the next unlocked one above it. Example: with only MARISA and SAKUYA
		// unlocked, up from SAKUYA skips MYON to MARISA, then goes to BACK.
		switch(activeFlag) {
			case (int)ActiveButton.REIMU:
				ChangeActive(SEL_REIMU, SEL_BACK);
				activeFlag = (int)ActiveButton.BACK;
				// The left character loses its chart instance and text, and its bust-up fades out;
				// that coroutine clears isCharChanging.
				Destroy(chart_reimu);
				TEXT_REIMU.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				break;
			
			case (int)ActiveButton.MARISA:
				Destroy(chart_marisa);
				TEXT_MARISA.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_MARISA_ON, CHAR_MARISA_OFF));
				
				// REIMU is the only entry above MARISA, so a locked REIMU sends the cursor to BACK
				// with no fade-in.
				if(isClear_reimu) {
					ChangeActive(SEL_MARISA, SEL_REIMU);
					activeFlag = (int)ActiveButton.REIMU;
				
					chart_reimu = Instantiate(CHART_REIMU) as GameObject;
					TEXT_REIMU.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				}else {
					ChangeActive(SEL_MARISA, SEL_BACK);
					activeFlag = (int)ActiveButton.BACK;
				}
				break;
				
			case (int)ActiveButton.MYON:
				Destroy(chart_myon);
				TEXT_MYON.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_MYON_ON, CHAR_MYON_OFF));
				
				if(isClear_marisa) {
					ChangeActive(SEL_MYON, SEL_MARISA);
					activeFlag = (int)ActiveButton.MARISA;
					
					chart_marisa = Instantiate(CHART_MARISA) as GameObject;
					TEXT_MARISA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MARISA_ON, CHAR_MARISA_OFF));
				}else if(isClear_reimu){
					ChangeActive(SEL_MYON, SEL_REIMU);
					activeFlag = (int)ActiveButton.REIMU;
					
					chart_reimu = Instantiate(CHART_REIMU) as GameObject;
					TEXT_REIMU.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				}else {
					ChangeActive(SEL_MYON, SEL_BACK);
					activeFlag = (int)ActiveButton.BACK;
				}
				break;
	
			case (int)ActiveButton.SAKUYA:
				Destroy(chart_sakuya);
				TEXT_SAKUYA.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_SAKUYA_ON, CHAR_SAKUYA_OFF));
				if(isClear_myon) {
					ChangeActive(SEL_SAKUYA, SEL_MYON);
					activeFlag = (int)ActiveButton.MYON;
					
					chart_myon = Instantiate(CHART_MYON) as GameObject;
					TEXT_MYON.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MYON_ON, CHAR_MYON_OFF));
				}else if(isClear_marisa) {
					ChangeActive(SEL_SAKUYA, SEL_MARISA);
					activeFlag = (int)ActiveButton.MARISA;
					
					chart_marisa = Instantiate(CHART_MARISA) as GameObject;
					TEXT_MARISA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MARISA_ON, CHAR_MARISA_OFF));
				}else if(isClear_reimu){
					ChangeActive(SEL_SAKUYA, SEL_REIMU);
					activeFlag = (int)ActiveButton.REIMU;
					
					chart_reimu = Instantiate(CHART_REIMU) as GameObject;
					TEXT_REIMU.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				}else {
					ChangeActive(SEL_SAKUYA, SEL_BACK);
					activeFlag = (int)ActiveButton.BACK;
				}
				break;
				
			case (int)ActiveButton.BACK:
				// From BACK the search starts at SAKUYA and moves upward.
				if(isClear_sakuya) {
					ChangeActive(SEL_BACK, SEL_SAKUYA);
					activeFlag = (int)ActiveButton.SAKUYA;
					
					chart_sakuya = Instantiate(CHART_SAKUYA) as GameObject;
					TEXT_SAKUYA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_SAKUYA_ON, CHAR_SAKUYA_OFF));
				}else if(isClear_myon) {
					ChangeActive(SEL_BACK, SEL_MYON);
					activeFlag = (int)ActiveButton.MYON;
					
					chart_myon = Instantiate(CHART_MYON) as GameObject;
					TEXT_MYON.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MYON_ON, CHAR_MYON_OFF));
				}else if(isClear_marisa) {
					ChangeActive(SEL_BACK, SEL_MARISA);
					activeFlag = (int)ActiveButton.MARISA;
					
					chart_marisa = Instantiate(CHART_MARISA) as GameObject;
					TEXT_MARISA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MARISA_ON, CHAR_MARISA_OFF));
				}else if(isClear_reimu){
					ChangeActive(SEL_BACK, SEL_REIMU);
					activeFlag = (int)ActiveButton.REIMU;
					
					chart_reimu = Instantiate(CHART_REIMU) as GameObject;
					TEXT_REIMU.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				}
				break;
				
			default:
				ChangeActive(SEL_REIMU, SEL_BACK);
				activeFlag = (int)ActiveButton.BACK;
				Destroy(chart_reimu);
				TEXT_REIMU.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				break;
			
		}
	}
	
	private void ChangeDown() {
		SE_CHOICE.audio.Play();
		
		// Mirror of ChangeUp: SAKUYA wraps to BACK, and BACK goes to the first unlocked character
		// from REIMU. Example: with only REIMU and MYON unlocked, down goes REIMU, MYON, BACK,
		// REIMU.
		switch(activeFlag) {
			case (int)ActiveButton.REIMU:
				Destroy(chart_reimu);
				TEXT_REIMU.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				
				if(isClear_marisa) {
					ChangeActive(SEL_REIMU, SEL_MARISA);
					activeFlag = (int)ActiveButton.MARISA;
				
					chart_marisa = Instantiate(CHART_MARISA) as GameObject;
					TEXT_MARISA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MARISA_ON, CHAR_MARISA_OFF));
				}else if(isClear_myon) {
					ChangeActive(SEL_REIMU, SEL_MYON);
					activeFlag = (int)ActiveButton.MYON;
					
					chart_myon = Instantiate(CHART_MYON) as GameObject;
					TEXT_MYON.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MYON_ON, CHAR_MYON_OFF));
				}else if(isClear_sakuya) {
					ChangeActive(SEL_REIMU, SEL_SAKUYA);
					activeFlag = (int)ActiveButton.SAKUYA;
					
					chart_sakuya = Instantiate(CHART_SAKUYA) as GameObject;
					TEXT_SAKUYA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_SAKUYA_ON, CHAR_SAKUYA_OFF));
				}else {
					ChangeActive(SEL_REIMU, SEL_BACK);
					activeFlag = (int)ActiveButton.BACK;
				}
				

				break;
			
			case (int)ActiveButton.MARISA:
				Destroy(chart_marisa);
				TEXT_MARISA.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_MARISA_ON, CHAR_MARISA_OFF));
				
				if(isClear_myon) {
					ChangeActive(SEL_MARISA, SEL_MYON);
					activeFlag = (int)ActiveButton.MYON;
					
					chart_myon = Instantiate(CHART_MYON) as GameObject;
					TEXT_MYON.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MYON_ON, CHAR_MYON_OFF));
				}else if(isClear_sakuya) {
					ChangeActive(SEL_MARISA, SEL_SAKUYA);
					activeFlag = (int)ActiveButton.SAKUYA;
					
					chart_sakuya = Instantiate(CHART_SAKUYA) as GameObject;
					TEXT_SAKUYA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_SAKUYA_ON, CHAR_SAKUYA_OFF));
				}else {
					ChangeActive(SEL_MARISA, SEL_BACK);
					activeFlag = (int)ActiveButton.BACK;
				}
				break;
				
			case (int)ActiveButton.MYON:
				Destroy(chart_myon);
				TEXT_MYON.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_MYON_ON, CHAR_MYON_OFF));
				
				if(isClear_sakuya) {
					ChangeActive(SEL_MYON, SEL_SAKUYA);
					activeFlag = (int)ActiveButton.SAKUYA;
					
					chart_sakuya = Instantiate(CHART_SAKUYA) as GameObject;
					TEXT_SAKUYA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_SAKUYA_ON, CHAR_SAKUYA_OFF));
				}else {
					ChangeActive(SEL_MYON, SEL_BACK);
					activeFlag = (int)ActiveButton.BACK;
				}
				break;
	
			case (int)ActiveButton.SAKUYA:
				// SAKUYA is the last character, so down from it goes to BACK.
				ChangeActive(SEL_SAKUYA, SEL_BACK);
				activeFlag = (int)ActiveButton.BACK;
				
				Destroy(chart_sakuya);
				TEXT_SAKUYA.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_SAKUYA_ON, CHAR_SAKUYA_OFF));
				break;
				
			case (int)ActiveButton.BACK:
				// From BACK the search starts at REIMU and moves downward.
				if(isClear_reimu) {
					ChangeActive(SEL_BACK, SEL_REIMU);
					activeFlag = (int)ActiveButton.REIMU;
					
					chart_reimu = Instantiate(CHART_REIMU) as GameObject;
					TEXT_REIMU.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				}else if(isClear_marisa) {
					ChangeActive(SEL_BACK, SEL_MARISA);
					activeFlag = (int)ActiveButton.MARISA;
					
					chart_marisa = Instantiate(CHART_MARISA) as GameObject;
					TEXT_MARISA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MARISA_ON, CHAR_MARISA_OFF));
				}else if(isClear_myon) {
					ChangeActive(SEL_BACK, SEL_MYON);
					activeFlag = (int)ActiveButton.MYON;
					
					chart_myon = Instantiate(CHART_MYON) as GameObject;
					TEXT_MYON.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_MYON_ON, CHAR_MYON_OFF));
				}else if(isClear_sakuya) {
					ChangeActive(SEL_BACK, SEL_SAKUYA);
					activeFlag = (int)ActiveButton.SAKUYA;
					
					chart_sakuya = Instantiate(CHART_SAKUYA) as GameObject;
					TEXT_SAKUYA.SetActive(true);
					StartCoroutine(BustUpFadeIn(CHAR_SAKUYA_ON, CHAR_SAKUYA_OFF));
				}
				break;
				
			default:
				ChangeActive(SEL_REIMU, SEL_MARISA);
				activeFlag = (int)ActiveButton.MARISA;
				Destroy(chart_reimu);
				TEXT_REIMU.SetActive(false);
				StartCoroutine(BustUpFadeOut(CHAR_REIMU_ON, CHAR_REIMU_OFF));
				
				chart_marisa = Instantiate(CHART_MARISA) as GameObject;
				TEXT_REIMU.SetActive(true);
				StartCoroutine(BustUpFadeIn(CHAR_MARISA_ON, CHAR_MARISA_OFF));
				break;
			
		}
	}
	
	/* ***** キャラセレクトイベントから呼び出す演出イベント系 ***** */
	
	private void ChangeActive(GameObject hide, GameObject active) {
		// Only selection panels change here; the caller handles the bust-ups, text and chart.
		hide.SetActive(false);
		active.SetActive(true);
	}
	
	//BustUp Fade
	IEnumerator BustUpFadeOut(GameObject color, GameObject shadow) {
		// The shadow stays active: it slides to x 700 over 0.11 seconds, then is placed at x -700,
		// so a later BustUpFadeIn for this character slides it in from the left to x 60.
		color.SetActive(false);
		iTween.MoveTo(shadow, new Vector3(700f, -13f, 12f), 0.11f);
		yield return new WaitForSeconds(0.11f);
		iTween.MoveTo(shadow, new Vector3(-700f, -13f, 12f), 0f);
		yield return new WaitForSeconds(0f);
		// Ends the arrow-key lock that Update set.
		isCharChanging = false;
		
		
	}
	
	IEnumerator BustUpFadeIn(GameObject color, GameObject shadow) {
		shadow.SetActive(true);
		iTween.MoveTo(shadow, new Vector3(60f, -13f, 12f), 0.11f);
		yield return new WaitForSeconds(0.11f);
		// The colour image appears only after the shadow's 0.11 second slide, and then arrow input
		// is released.
		color.SetActive(true);
		isCharChanging = false;
		
	}
	
	
	//ボタン z
	private void ZKeyProcess() {
		
		// For each character, a getAreaEx of 1 goes straight to ChangeNextScene. Any other value
		// shows that character's confirmation window, sends it UnlockOperationAuthority and plays
		// SE_OK. BACK leaves through ChangeBackScene.
		if(activeFlag == (int)ActiveButton.REIMU) {
			nextArea = ReimuSaveData.getAreaEx();
			if(nextArea == 1) {
				ChangeNextScene();
				
			}else {
				SUB_REIMU.SetActive(true);
				SUB_REIMU.SendMessage("UnlockOperationAuthority");
				
				SE_OK.audio.Play();
			}
			
		}else if(activeFlag == (int)ActiveButton.MARISA) {
			nextArea = MarisaSaveData.getAreaEx();
			if(nextArea == 1) {
				ChangeNextScene();
				
			}else {
				SUB_MARISA.SetActive(true);
				SUB_MARISA.SendMessage("UnlockOperationAuthority");
				
				SE_OK.audio.Play();
			}
			
		}else if(activeFlag == (int)ActiveButton.MYON) {
			nextArea = YoumuSaveData.getAreaEx();
			if(nextArea == 1) {
				ChangeNextScene();
				
			}else {
				SUB_MYON.SetActive(true);
				SUB_MYON.SendMessage("UnlockOperationAuthority");
				
				SE_OK.audio.Play();
			}
			
		}else if(activeFlag == (int)ActiveButton.SAKUYA) {
			nextArea = SakuyaSaveData.getAreaEx();
			if(nextArea == 1) {
				ChangeNextScene();
				
			}else {
				SUB_SAKUYA.SetActive(true);
				SUB_SAKUYA.SendMessage("UnlockOperationAuthority");
				
				SE_OK.audio.Play();
			}
			
		}else {
			ChangeBackScene();
		}
		
	}
	
	private void ChangeNextScene() {
		// activeFlag is 0 to 3 here, the selected character's ActiveButton value, and it is stored
		// before the fade starts. The game scene loads in the fade's completion callback.
		Common.setCurrentCharacter(activeFlag);
		
		SE_OK.audio.Play();
		// シーンの明かり
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.5f, () => {
			Application.LoadLevel(newGameSceneName);
		});
		
	}
	
	private void ChangeBackScene() {
		// Besides the fade callback, this starts Update's 5 second countdown to the same scene.
		isSceneMoving = true;
		SE_NG.audio.Play();
		// シーンの明かり
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0, () => {
			Application.LoadLevel(backSceneName);
		});
		
	}
	
	private void CloseSubWindow() {
		SE_NG.audio.Play();
		
		SUB_REIMU.SetActive(false);
		SUB_MARISA.SetActive(false);
		SUB_MYON.SetActive(false);
		SUB_SAKUYA.SetActive(false);
		
		// Both locks are cleared because an arrow pressed while a window was open set
		// isCharChanging without starting a coroutine.
		isSubWindow = false;
		isCharChanging = false;
	}
	
}
