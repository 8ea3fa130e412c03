/*
 * Runs the character-select screen. Start plays looping music, looks up the highlights, portraits
 * and texts by name, hides all but Reimu's, and spawns Reimu's scroll chart. Update sends Up and
 * Down to ChangeUp and ChangeDown, which move activeFlag around a five-slot ring. They swap
 * highlight, chart, text and portrait, and the portrait coroutines clear isCharChanging, which
 * blocks arrow presses until then. Z starts the game, opens the character's sub-window when its
 * save area isn't 1, or goes back; X goes back.
 */
using UnityEngine;
using System.Collections;

// キャラクター選択画面を進行するスクリプト
public class CharSelectManager : MonoBehaviour
{
	/// <summary>
	/// Ring order for the cursor. activeFlag holds these as ints, and ChangeNextScene passes that
	/// int to Common.setCurrentCharacter, so member order decides the value handed on.
	/// </summary>
	enum ActiveButton
	{
		REIMU,
		MARISA,
		MYON,
		SAKUYA,
		BACK
	};

	private AudioSource audioSource;

	// 戻るシーン名
	public string backSceneName;
	// ニューゲームシーン名
	public string newGameSceneName;
	// フェードアウトの時間
	public float fadeOutSecond;

	// シーン変更時の効果音
	public GameObject SE_CHOICE;
	public GameObject SE_OK;
	public GameObject SE_NG;

	public GameObject CHART_REIMU;
	public GameObject CHART_MARISA;
	public GameObject CHART_MYON;
	public GameObject CHART_SAKUYA;
	/// <summary>
	/// Live chart instances. Each is created when the cursor reaches that character and destroyed
	/// when it leaves, so normally one exists on a character slot and none on BACK.
	/// </summary>
	private GameObject chart_reimu;
	private GameObject chart_marisa;
	private GameObject chart_myon;
	private GameObject chart_sakuya;

	/// <summary>
	/// Sub-windows that ZKeyProcess shows when a character's save area is not 1; CloseSubWindow
	/// hides all four.
	/// </summary>
	public GameObject SUB_REIMU;
	public GameObject SUB_MARISA;
	public GameObject SUB_MYON;
	public GameObject SUB_SAKUYA;
	
	// キャラクター選択FG
	private GameObject SEL_REIMU;
	private GameObject SEL_MARISA;
	private GameObject SEL_MYON;
	private GameObject SEL_SAKUYA;
	private GameObject SEL_BACK;
	// 立ち絵FG
	private GameObject CHAR_REIMU_ON;
	/// <summary>
	/// Each _ON object goes to the portrait coroutines as the colour image and each _OFF as the
	/// shadow image.
	/// </summary>
	private GameObject CHAR_REIMU_OFF;
	private GameObject CHAR_MARISA_ON;
	private GameObject CHAR_MARISA_OFF;
	private GameObject CHAR_MYON_ON;
	private GameObject CHAR_MYON_OFF;
	private GameObject CHAR_SAKUYA_ON;
	private GameObject CHAR_SAKUYA_OFF;
	// 台詞テキスト
	private GameObject TEXT_REIMU;
	private GameObject TEXT_MARISA;
	private GameObject TEXT_MYON;
	private GameObject TEXT_SAKUYA;

	// シーン移行フラグ
	private bool isSceneMoving;
	/// <summary>
	/// True while a portrait change is running; arrow presses are ignored until a coroutine or
	/// CloseSubWindow clears it.
	/// </summary>
	private bool isCharChanging;
	/// <summary>
	/// Set by the first handled Z or X press and cleared in CloseSubWindow; while set, Z, X and the
	/// arrows are ignored.
	/// </summary>
	private bool isSubWindow;

	// 現在のアクティブなボタン
	private int activeFlag;

	// キャラ選択を終わってから何秒後に前のシーンへ行くか
	private float waitChangeTime = 5.0f;

	// 次のエリア
	private int nextArea = 1;
	
	void Start ()
	{
		// BGM再生
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play();

		// SE音量設定
		this.SE_OK.audio.volume = CommonParameter.seVolume;
		this.SE_NG.audio.volume = CommonParameter.seVolume;
		this.SE_CHOICE.audio.volume = CommonParameter.seVolume;

        // シーン開始
		CameraFade.StartAlphaFade(Color.black, true, 2, 0);

		// キャラクター選択ボタン（GameObject）
		this.SEL_REIMU  = GameObject.Find("select_reimu_on");
		this.SEL_MARISA = GameObject.Find("select_marisa_on");
		this.SEL_MYON   = GameObject.Find("select_myon_on");
		this.SEL_SAKUYA = GameObject.Find("select_sakuya_on");
		this.SEL_BACK   = GameObject.Find("charsel_back_on");
		// 立ち絵
		this.CHAR_REIMU_ON  = GameObject.Find("char_reimu_on");
		this.CHAR_REIMU_OFF = GameObject.Find("char_reimu_off");
		this.CHAR_MARISA_ON  = GameObject.Find("char_marisa_on");
		this.CHAR_MARISA_OFF = GameObject.Find("char_marisa_off");
		this.CHAR_MYON_ON  = GameObject.Find("char_myon_on");
		this.CHAR_MYON_OFF = GameObject.Find("char_myon_off");
		this.CHAR_SAKUYA_ON  = GameObject.Find("char_sakuya_on");
		this.CHAR_SAKUYA_OFF = GameObject.Find("char_sakuya_off");
		// 説明文
		this.TEXT_REIMU  = GameObject.Find("charsel_text_reimu");
		this.TEXT_MARISA  = GameObject.Find("charsel_text_marisa");
		this.TEXT_MYON  = GameObject.Find("charsel_text_myon");
		this.TEXT_SAKUYA  = GameObject.Find("charsel_text_sakuya");

		// These run after the lookups because GameObject.Find does not return inactive objects.
		// Hiding everything but Reimu's set makes the screen match activeFlag 0.
		this.SEL_MARISA.SetActive(false);
		this.SEL_MYON.SetActive(false);
		this.SEL_SAKUYA.SetActive(false);
		this.SEL_BACK.SetActive(false);
		this.CHAR_MARISA_ON.SetActive(false);
		this.CHAR_MARISA_OFF.SetActive(false);
		this.CHAR_MYON_ON.SetActive(false);
		this.CHAR_MYON_OFF.SetActive(false);
		this.CHAR_SAKUYA_ON.SetActive(false);
		this.CHAR_SAKUYA_OFF.SetActive(false);
		this.TEXT_MARISA.SetActive(false);
		this.TEXT_MYON.SetActive(false);
		this.TEXT_SAKUYA.SetActive(false);
		
		// サブウィンドウ
		this.SUB_REIMU.SetActive(false);
		this.SUB_MARISA.SetActive(false);
		this.SUB_MYON.SetActive(false);
		this.SUB_SAKUYA.SetActive(false);

		// スクロールチャート
		this.chart_reimu = Instantiate(this.CHART_REIMU) as GameObject;
	}
	
	void Update ()
	{
		// isCharChanging is set before the sub-window check, so a press with a sub-window open
		// leaves it true until CloseSubWindow. Each return also skips the rest of this frame's
		// checks, including the back-scene countdown.
		if (Input.GetKeyDown (KeyCode.UpArrow))
		{
			if (!this.isCharChanging)
			{
				this.isCharChanging = true;
			}
			else
			{
				return;
			}
			// サブウィンドウがないとき
			if (!this.isSubWindow)
			{
				ChangeUp();
			}
			else
			{
				return;
			}
		}
		// If Up already started a change this frame, isCharChanging is true and this returns.
		if (Input.GetKeyDown (KeyCode.DownArrow))
		{
			if (!this.isCharChanging)
			{
				this.isCharChanging = true;
			}
			else
			{
				return;
			}
			// サブウィンドウがないとき
			if (!this.isSubWindow)
			{
				ChangeDown();
			}
			else
			{
				return;
			}
		}
		// Zキーが押されたら
		if (Input.GetKeyDown (KeyCode.Z))
		{
			if (!this.isSubWindow)
			{
				isSubWindow = true;
				ZKeyProcess();
			}
			else
			{
				return;
			}
		}
		// Xキーが押されたら
		if (Input.GetKeyDown (KeyCode.X))
		{
			if (!this.isSubWindow)
			{
				isSubWindow = true;
				ChangeBackScene();
			}
			else
			{
				return;
			}
		}

		// もしシーン移行フラグが立っていたら
		if (this.isSceneMoving)
		{
			this.waitChangeTime -= Time.deltaTime;
			// 秒数がマイナスになったら強制的に前のシーンへ
			if (this.waitChangeTime <= 0)
			{
		        Application.LoadLevel(backSceneName);
				this.waitChangeTime = 5.0f;
			}
		}
	}
	
	// カーソルを上に移動する
	private void ChangeUp ()
	{
		this.SE_CHOICE.audio.Play();
		switch (this.activeFlag)
		{
		// Moving to BACK starts only a fade-out, so that coroutine alone clears isCharChanging.
		case (int)ActiveButton.REIMU:
			ChangeActive(SEL_REIMU, this.SEL_BACK);
			this.activeFlag = (int)ActiveButton.BACK;

			// スクロールチャート変更
			Destroy(this.chart_reimu);
			// 台詞非表示
			this.TEXT_REIMU.SetActive(false) ;
			// 立ち絵変更（自分（れいむ））
			StartCoroutine(BustUpFadeOut (this.CHAR_REIMU_ON, this.CHAR_REIMU_OFF));
			break;
		case (int)ActiveButton.MARISA:
			ChangeActive(SEL_MARISA, this.SEL_REIMU);
			this.activeFlag = (int)ActiveButton.REIMU;

			// スクロールチャート変更
			Destroy(this.chart_marisa);
			// 台詞非表示
			this.TEXT_MARISA.SetActive(false);
			// 立ち絵変更（自分（まりさ））
			StartCoroutine(BustUpFadeOut (this.CHAR_MARISA_ON, this.CHAR_MARISA_OFF));
			// スクロールチャート変更（上に変更される次のキャラ（れいむ））
			this.chart_reimu = Instantiate(this.CHART_REIMU) as GameObject;
			// 台詞表示（上に変更される次のキャラ（れいむ））
			this.TEXT_REIMU.SetActive(true) ;
			// 立ち絵変更（上に変更される次のキャラ（れいむ））
			StartCoroutine(BustUpFadeIn (this.CHAR_REIMU_ON, this.CHAR_REIMU_OFF));
			break;
		case (int)ActiveButton.MYON:
			ChangeActive(SEL_MYON, this.SEL_MARISA);
			this.activeFlag = (int)ActiveButton.MARISA;

			// スクロールチャート変更
			Destroy(this.chart_myon);
			// 台詞非表示
			this.TEXT_MYON.SetActive(false);
			// 立ち絵変更（自分（みょん））
			StartCoroutine(BustUpFadeOut (this.CHAR_MYON_ON, this.CHAR_MYON_OFF));
			// スクロールチャート変更（上に変更される次のキャラ（まりさ））
			this.chart_marisa = Instantiate(this.CHART_MARISA) as GameObject;
			// 台詞表示（上に変更される次のキャラ（まりさ））
			this.TEXT_MARISA.SetActive(true);
			// 立ち絵変更（上に変更される次のキャラ（まりさ））
			StartCoroutine(BustUpFadeIn (this.CHAR_MARISA_ON, this.CHAR_MARISA_OFF));
			break;
		case (int)ActiveButton.SAKUYA:
			ChangeActive(SEL_SAKUYA, this.SEL_MYON);
			this.activeFlag = (int)ActiveButton.MYON;

			// スクロールチャート変更
			Destroy(this.chart_sakuya);
			// 台詞非表示
			this.TEXT_SAKUYA.SetActive(false);
			// 立ち絵変更（自分（さくや））
			StartCoroutine(BustUpFadeOut (this.CHAR_SAKUYA_ON, this.CHAR_SAKUYA_OFF));
			// スクロールチャート変更（上に変更される次のキャラ（みょん））
			this.chart_myon = Instantiate(this.CHART_MYON) as GameObject;
			// 台詞表示（上に変更される次のキャラ（みょん））
			this.TEXT_MYON.SetActive(true);
			// 立ち絵変更（上に変更される次のキャラ（みょん））
			StartCoroutine(BustUpFadeIn (this.CHAR_MYON_ON, this.CHAR_MYON_OFF));
			break;
		// Leaving BACK starts only a fade-in, which is what clears isCharChanging.
		case (int)ActiveButton.BACK:
			ChangeActive(SEL_BACK, this.SEL_SAKUYA);
			this.activeFlag = (int)ActiveButton.SAKUYA;

			// スクロールチャート変更（上に変更される次のキャラ（さくや））
			this.chart_sakuya = Instantiate(this.CHART_SAKUYA) as GameObject;
			// 台詞表示（上に変更される次のキャラ（さくや））
			this.TEXT_SAKUYA.SetActive(true);
			// 立ち絵変更（上に変更される次のキャラ（さくや））
			StartCoroutine(BustUpFadeIn (this.CHAR_SAKUYA_ON, this.CHAR_SAKUYA_OFF));
			break;
		default:
			ChangeActive(SEL_REIMU, this.SEL_BACK);
			this.activeFlag = (int)ActiveButton.BACK;

			// スクロールチャート変更
			Destroy(this.chart_reimu);
			// 台詞非表示
			this.TEXT_REIMU.SetActive(false) ;
			// 立ち絵変更（自分（れいむ））
			StartCoroutine(BustUpFadeOut (this.CHAR_REIMU_ON, this.CHAR_REIMU_OFF));
			break;
		}
	}

	// カーソルを下に移動する
	private void ChangeDown ()
	{
		this.SE_CHOICE.audio.Play();
		switch (this.activeFlag)
		{
		case (int)ActiveButton.REIMU:
			ChangeActive(SEL_REIMU, this.SEL_MARISA);
			this.activeFlag = (int)ActiveButton.MARISA;

			// スクロールチャート変更
			Destroy(this.chart_reimu);
			// 台詞非表示
			this.TEXT_REIMU.SetActive(false) ;
			// 立ち絵変更（自分（れいむ））
			StartCoroutine(BustUpFadeOut (this.CHAR_REIMU_ON, this.CHAR_REIMU_OFF));
			// スクロールチャート変更（下に変更される次のキャラ（まりさ））
			this.chart_marisa = Instantiate(this.CHART_MARISA) as GameObject;
			// 台詞表示（下に変更される次のキャラ（まりさ））
			this.TEXT_MARISA.SetActive(true);
			// 立ち絵変更（下に変更される次のキャラ（まりさ））
			StartCoroutine(BustUpFadeIn (this.CHAR_MARISA_ON, this.CHAR_MARISA_OFF));
			break;
		case (int)ActiveButton.MARISA:
			ChangeActive(SEL_MARISA, this.SEL_MYON);
			this.activeFlag = (int)ActiveButton.MYON;

			// スクロールチャート変更
			Destroy(this.chart_marisa);
			// 台詞非表示
			this.TEXT_MARISA.SetActive(false);
			// 立ち絵変更（自分（まりさ））
			StartCoroutine(BustUpFadeOut (this.CHAR_MARISA_ON, this.CHAR_MARISA_OFF));
			// スクロールチャート変更（下に変更される次のキャラ（みょん））
			this.chart_myon = Instantiate(this.CHART_MYON) as GameObject;
			// 台詞表示（下に変更される次のキャラ（みょん））
			this.TEXT_MYON.SetActive(true);
			// 立ち絵変更（下に変更される次のキャラ（みょん））
			StartCoroutine(BustUpFadeIn (this.CHAR_MYON_ON, this.CHAR_MYON_OFF));
			break;
		case (int)ActiveButton.MYON:
			ChangeActive(SEL_MYON, this.SEL_SAKUYA);
			this.activeFlag = (int)ActiveButton.SAKUYA;

			// スクロールチャート変更
			Destroy(this.chart_myon);
			// 台詞非表示
			this.TEXT_MYON.SetActive(false);
			// 立ち絵変更（自分（みょん））
			StartCoroutine(BustUpFadeOut (this.CHAR_MYON_ON, this.CHAR_MYON_OFF));
			// スクロールチャート変更（下に変更される次のキャラ（さくや））
			this.chart_sakuya = Instantiate(this.CHART_SAKUYA) as GameObject;
			// 台詞表示（下に変更される次のキャラ（さくや））
			this.TEXT_SAKUYA.SetActive(true);
			// 立ち絵変更（下に変更される次のキャラ（さくや））
			StartCoroutine(BustUpFadeIn (this.CHAR_SAKUYA_ON, this.CHAR_SAKUYA_OFF));
			break;
		// Moving onto BACK creates no chart, text or portrait.
		case (int)ActiveButton.SAKUYA:
			ChangeActive(SEL_SAKUYA, this.SEL_BACK);
			this.activeFlag = (int)ActiveButton.BACK;

			// スクロールチャート変更
			Destroy(this.chart_sakuya);
			// 台詞非表示
			this.TEXT_SAKUYA.SetActive(false);
			// 立ち絵変更（自分（さくや））
			StartCoroutine(BustUpFadeOut (this.CHAR_SAKUYA_ON, this.CHAR_SAKUYA_OFF));
			break;
		case (int)ActiveButton.BACK:
			ChangeActive(SEL_BACK, this.SEL_REIMU);
			this.activeFlag = (int)ActiveButton.REIMU;

			// スクロールチャート変更（下に変更される次のキャラ（れいむ））
			this.chart_reimu = Instantiate(this.CHART_REIMU) as GameObject;
			// 台詞表示（下に変更される次のキャラ（れいむ））
			this.TEXT_REIMU.SetActive(true);
			// 立ち絵変更（下に変更される次のキャラ（れいむ））
			StartCoroutine(BustUpFadeIn (this.CHAR_REIMU_ON, this.CHAR_REIMU_OFF));
			break;
		default:
			ChangeActive(SEL_REIMU, this.SEL_MARISA);
			this.activeFlag = (int)ActiveButton.MARISA;

			// スクロールチャート変更
			Destroy(this.chart_reimu);
			// 台詞非表示
			this.TEXT_REIMU.SetActive(false) ;
			// 立ち絵変更（自分（れいむ））
			StartCoroutine(BustUpFadeOut (this.CHAR_REIMU_ON, this.CHAR_REIMU_OFF));
			// スクロールチャート変更（下に変更される次のキャラ（まりさ））
			this.chart_marisa = Instantiate(this.CHART_MARISA) as GameObject;
			this.TEXT_REIMU.SetActive(true);
			// 立ち絵変更（下に変更される次のキャラ（まりさ））
			StartCoroutine(BustUpFadeIn (this.CHAR_MARISA_ON, this.CHAR_MARISA_OFF));
			break;
		}
	}

	// 選択ボタンの表示を切り替える
	private void ChangeActive (GameObject hide, GameObject active)
	{
		hide.SetActive(false) ;
		active.SetActive(true) ;
	}

	// 立ち絵を暗転させる
	// 引数：前にあるカラーショット立ち絵ゲームオブジェクト、影ショット立ち絵
	IEnumerator BustUpFadeOut (GameObject color, GameObject shadow)
	{
		color.SetActive(false) ;
		// 影ショット立ち絵設定
		iTween.MoveTo(shadow, new Vector3(700, -13, 12), 0.11f);
		yield return new WaitForSeconds(0.11f);
		iTween.MoveTo(shadow, new Vector3(-700, -13, 12), 0);
		// Waiting zero seconds still resumes on a later frame, so the flag clears after the snap
		// tween has been issued.
		yield return new WaitForSeconds(0);
		this.isCharChanging = false;
	}
	
	// 立ち絵を表示させる
	// 引数：前にあるカラーショット立ち絵ゲームオブジェクト、影ショット立ち絵
	IEnumerator BustUpFadeIn (GameObject color, GameObject shadow)
	{
		shadow.SetActive(true) ;
		// 影ショット立ち絵設定
		iTween.MoveTo(shadow, new Vector3(70, -13, 12), 0.11f);
		yield return new WaitForSeconds(0.11f);
		color.SetActive(true) ;
		this.isCharChanging = false;
	}

	// ZキーでSaveファイルを確認する
	private void ZKeyProcess ()
	{
		// れいむを選択している時
		if (this.activeFlag == (int)ActiveButton.REIMU)
		{
			// Saveファイルのエリアを取得
			this.nextArea = ReimuSaveData.getArea ();
			if (this.nextArea == 1)
			{
				ChangeNextScene();
			}
			else
			{
				// サブウィンドウ
				this.SUB_REIMU.SetActive(true);
				// The window is activated first because SendMessage does not reach inactive
				// objects.
				this.SUB_REIMU.SendMessage("UnlockOperationAuthority");
				// 音
				this.SE_OK.audio.Play();
			}
		}
		// まりさを選択している時
		else if (this.activeFlag == (int)ActiveButton.MARISA)
		{
			// Saveファイルのエリアを取得
			this.nextArea = MarisaSaveData.getArea ();
			if (this.nextArea == 1)
			{
				ChangeNextScene();
			}
			else
			{
				// サブウィンドウ
				this.SUB_MARISA.SetActive(true);
				this.SUB_MARISA.SendMessage("UnlockOperationAuthority");
				// 音
				this.SE_OK.audio.Play();
			}
		}
		// みょんを選択している時
		else if (this.activeFlag == (int)ActiveButton.MYON)
		{
			// Saveファイルのエリアを取得
			this.nextArea = YoumuSaveData.getArea ();
			if (this.nextArea == 1)
			{
				ChangeNextScene();
			}
			else
			{
				// サブウィンドウ
				this.SUB_MYON.SetActive(true);
				this.SUB_MYON.SendMessage("UnlockOperationAuthority");
				// 音
				this.SE_OK.audio.Play();
			}
		}
		// さくやを選択している時
		else if (this.activeFlag == (int)ActiveButton.SAKUYA)
		{
			// Saveファイルのエリアを取得
			this.nextArea = SakuyaSaveData.getArea ();
			if (this.nextArea == 1)
			{
				ChangeNextScene();
			}
			else
			{
				// サブウィンドウ
				this.SUB_SAKUYA.SetActive(true);
				this.SUB_SAKUYA.SendMessage("UnlockOperationAuthority");
				// 音
				this.SE_OK.audio.Play();
			}
		}
		else
		{
			ChangeBackScene();
		}
	}

	// シーンを変更する
	private void ChangeNextScene ()
	{
		// 選択キャラのグローバル変数更新
		Common.setCurrentCharacter(this.activeFlag);
		// 効果音再生(仮)
		this.SE_OK.audio.Play();
		CameraFade.StartAlphaFade(Color.black, false, this.fadeOutSecond, 0.5f, () => { Application.LoadLevel(this.newGameSceneName); });
	}

	// シーンを戻る
	private void ChangeBackScene ()
	{
		this.isSceneMoving = true;
		// 音
		this.SE_NG.audio.Play();
		CameraFade.StartAlphaFade(Color.black, false, this.fadeOutSecond, 0, () => { Application.LoadLevel(this.backSceneName); });
	}
	
	// サブウィンドウを閉じる
	private void CloseSubWindow() {
		this.SE_NG.audio.Play();
		this.SUB_REIMU.SetActive(false);
		this.SUB_MARISA.SetActive(false);
		this.SUB_MYON.SetActive(false);
		this.SUB_SAKUYA.SetActive(false);
		this.isSubWindow = false;
		this.isCharChanging = false;
	}
}
