/*
 * The same two-option confirmation window as the normal-mode one, but for EX-mode high scores.
 * Keys do nothing until UnlockOperationAuthority enables input with cancel highlighted. Up or Down
 * toggles the highlight and Z acts on it. Confirming the wipe calls
 * SaveAndLoad.initHighScoreDataEx and sends RefreshEXScore to the score text. Cancel or X clears
 * input and sends CloseSubWindowEX to the scene manager.
 */
using UnityEngine;

/**
 * ハイスコア初期化子ウインドウクラス
 * @version 1.00 2013/07/16.
 */
public class HighScoreInitSubWindowEX : MonoBehaviour
{
	public GameObject SE_CHOICE;
	public GameObject SE_OK;
	public GameObject SELECT_INIT;
	public GameObject SELECT_CANCEL;
	public GameObject SceneManager;
	public GameObject PLAYER_DATA_TEXT;
	private AudioSource audioSource;
	/// <summary>
	/// Starts at CANCEL and is reset to it by Start and UnlockOperationAuthority, so the wipe
	/// option is only highlighted after the player presses an arrow key.
	/// </summary>
	private int activeButtonFlag = (int)ActiveButton.CANCEL;	//見えているボタンを識別するための変数。0:初期化する 1:初期化しない
	/// <summary>
	/// Gates all key handling in Update; only UnlockOperationAuthority sets it, and only
	/// XKeyProcess clears it.
	/// </summary>
	private bool isSubWindow;

	/**
	 * 選択ボタンの列挙子
	 */
	enum ActiveButton : int {
		INIT = 0,
		CANCEL = 1
	}

	/**
	 * 初期化メソッド
	 */
	void Start()
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		// The sound-effect volumes are set once, from CommonParameter.seVolume.
		SE_OK.audio.volume = CommonParameter.seVolume;
		SE_CHOICE.audio.volume = CommonParameter.seVolume;

		activeButtonFlag = (int)ActiveButton.CANCEL;
		SELECT_INIT.SetActive(false);
		SELECT_CANCEL.SetActive(true);
	}

	/**
	 * 更新メソッド
	 */
	void Update()
	{
		//操作受付処理
		if(Input.GetKeyDown(KeyCode.UpArrow) && isSubWindow){	//上
			// Up and Down both call the same toggle, because there are only two options.
			ChangeButton();
		}

		if(Input.GetKeyDown(KeyCode.DownArrow) && isSubWindow){	//下
			ChangeButton();
		}

		if(Input.GetKeyDown(KeyCode.Z) && isSubWindow){	//決定ボタン
			ZKeyProcess();
		}

		if(Input.GetKeyDown(KeyCode.X) && isSubWindow){	//キャンセルボタン
			XKeyProcess();
		}
	}

	/**
	 * ボタン差し替え処理
	 */
	void ChangeButton()
	{
		SE_CHOICE.audio.Play();

		switch(activeButtonFlag)
		{
			case (int)ActiveButton.INIT:
				activeButtonFlag = (int)ActiveButton.CANCEL;
				SELECT_INIT.SetActive(false);
				SELECT_CANCEL.SetActive(true);
				break;
			case (int)ActiveButton.CANCEL:
				activeButtonFlag = (int)ActiveButton.INIT;
				SELECT_CANCEL.SetActive(false);
				SELECT_INIT.SetActive(true);
				break;
			// A flag outside 0 and 1 falls back to highlighting INIT.
			default:
				activeButtonFlag = (int)ActiveButton.INIT;
				SELECT_CANCEL.SetActive(false);
				SELECT_INIT.SetActive(true);
				break;
		}
	}

	/**
	 * Zボタン時処理
	 */
	void ZKeyProcess()
	{
		//決定を選んでいた場合処理。
		switch(activeButtonFlag)
		{
			case (int)ActiveButton.INIT:
				// The window stays open after the wipe because isSubWindow is not cleared here.
				SE_OK.audio.Play();
				//保存領域（ハイスコア）を初期化します。死んでもやり直せないので注意。
				SaveAndLoad.initHighScoreDataEx();
				// RefreshEXScore rewrites the shown texts with the EX-mode high scores.
				PLAYER_DATA_TEXT.SendMessage("RefreshEXScore");
				break;
			case (int)ActiveButton.CANCEL:
				// Choosing cancel closes the window exactly as X does.
				XKeyProcess();
				break;
			default:
				break;
		}
	}

	/**
	 * Xボタン時処理
	 */
	void XKeyProcess()
	{
		isSubWindow = false;
		// Sends the EX-specific close message, so the scene manager can tell which of the two
		// windows closed.
		SceneManager.SendMessage("CloseSubWindowEX");
	}

	/**
	 * 操作許可メソッド
	 */
	void UnlockOperationAuthority()
	{
		// Every opening resets the highlight to cancel before key input is enabled.
		activeButtonFlag = (int)ActiveButton.CANCEL;
		SELECT_CANCEL.SetActive(true);
		SELECT_INIT.SetActive(false);
		isSubWindow = true;
	}
}
