/*
 * Runs the bad-ending scene. Start plays looping music, hides all three backgrounds, shows the one
 * for the character from Common, and fades in from black. Update polls the SceneInit component on
 * the InitScript object until its scenario ends. After that, Z starts a fade-out whose callback
 * loads sceneName, and a five-second countdown started at the same time loads it too.
 */
using UnityEngine;

// バッドエンディングシーンを進行するスクリプト
public class BadEpilogueExManager : MonoBehaviour
{
	private AudioSource audioSource;
	/// <summary>
	/// Set once by the first Z press after the story ends; it blocks further Z presses and starts
	/// the countdown in Update.
	/// </summary>
	private bool isSceneChanging;
	/// <summary>
	/// Latched true once SceneInit reports the scenario ended; Z does nothing before that.
	/// </summary>
	private bool hasStoryEnded;

	public string sceneName;
	// フェードアウトの時間
	public float fadeOutSecond;

	// 効果音
	public GameObject SE_OK;

	// 背景ゲームオブジェクト
	public GameObject BG_REIMU;
	public GameObject BG_YOUMU;
	public GameObject BG_SAKUYA;

	private int endLogoTimer;

	// InitScriptのGameObject
	private GameObject initScriptObj;
	
	// 選択キャラクター
	private int currentCharacter;

	// エンディングが終わってから何秒後に次のシーンへ行くか
	private float waitChangeTime = 5.0f;
	
	void Start ()
	{
		// BGM再生
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play();

		// SE音量設定
		this.SE_OK.audio.volume = CommonParameter.seVolume;

		// 自分以外のゲームオブジェクトを探す
		this.initScriptObj = GameObject.Find("InitScript");

		// 初期化
		this.BG_REIMU.SetActive(false);
		this.BG_YOUMU.SetActive(false);
		this.BG_SAKUYA.SetActive(false);

		// 選択キャラクター取得
        this.currentCharacter = Common.getCurrentCharacter();
        // REIMU and MARISA both show BG_REIMU. Any other value leaves every background hidden.
        if (this.currentCharacter == Common.REIMU) {
			this.BG_REIMU.SetActive(true);
		}
        else if (this.currentCharacter == Common.MARISA) {
			this.BG_REIMU.SetActive(true);
		}
        else if (this.currentCharacter == Common.YOUMU) {
			this.BG_YOUMU.SetActive(true);
		}
        else if (this.currentCharacter == Common.SAKUYA) {
			this.BG_SAKUYA.SetActive(true);
		}

        // シーン開始
		CameraFade.StartAlphaFade(Color.black, true, 5.0f, 0);
	}
	
	void Update ()
	{
		// 終わったら
		if (this.initScriptObj.GetComponent<SceneInit>().getScenarioEnded() && !this.hasStoryEnded)
		{
			this.hasStoryEnded = true;
		}
		// Zキーが押されたら
		if (Input.GetKeyDown (KeyCode.Z) && this.hasStoryEnded && !this.isSceneChanging)
		{
			this.isSceneChanging = true;
			ChangeScene();
		}

		// もしシーン移行フラグが立っていたら
		if (this.isSceneChanging)
		{
			// Counts down the five seconds started by Z. At 60 frames per second that is about 300
			// frames before LoadLevel runs here, whether or not the fade callback has loaded the
			// scene yet.
			this.waitChangeTime -= Time.deltaTime;
			// 秒数がマイナスになったら強制的に次シーンへ
			if (this.waitChangeTime <= 0)
			{
                Application.LoadLevel(this.sceneName);
				// Resetting to 5 keeps the load from repeating on the following frames.
				this.waitChangeTime = 5.0f;
			}
		}
	}

	// シーンを変更する
	private void ChangeScene()
	{
		// 効果音再生(仮)
		this.SE_OK.audio.Play();
		CameraFade.StartAlphaFade(Color.black, false, this.fadeOutSecond, 0, () => { Application.LoadLevel(this.sceneName); });
	}
}
