/*
 * Runs the title menu of five options (start, extra, player data, config, end); only the selected
 * option's object is shown, and up and down move the selection. Extra joins the cycle only when
 * isClear, which Start sets when the four characters' high scores sum above zero. Z plays SE_OK
 * and fades to the selected option's scene; for end it plays SE_NG, starts a fade and quits. After
 * Z, arrows and Z are ignored, and every 5 seconds Update runs the selected action again.
 */
#region using

using UnityEngine;

#endregion using

/// <summary>
/// タイトル画面のマネージャー
/// </summary>
public class TitleManager : MonoBehaviour
{

    #region public
    public string	sceneName_CharacterSelect;			// 移動先のシーン名
    public string	sceneName_CharacterSelectEX;			// 移動先のシーン名
    public string	sceneName_PlyaerData;	            // 移動先のシーン名
    public string	sceneName_Config;	                // 移動先のシーン名
    public float	fadeOutSecond;		// キーを押してからフェードアウトまでの時間

    public GameObject SE_CHOICE;
    public GameObject SE_OK;
    public GameObject SE_NG;
    #endregion public

    #region private
    // 個々のオブジェクトの参照変数
    private GameObject START;
    private GameObject EXTRA;
    private GameObject PLAYERDATA;
    private GameObject CONFIG;
    private GameObject END;

    /// <summary>
    /// Both are found by name in Start; which one stays active shows whether extra is unlocked.
    /// </summary>
    private GameObject LockKey_EX;
    private GameObject UnLockKey_EX;
    // AudioSource
    private AudioSource audioSource;
    //EXキャラの登場を判定する
    private bool isClear;
    
    // フラグ数値
    // 0:ゲームスタート 1:プレイヤーデータ 2:コンフィグ 3:終了 4:エクストラ
    private int activeFlag=(int)ActiveButton.START;

    // シーン移行フラグ
    private bool isSceneMoving = false;



    #endregion private


    //シーン移動がロックされないタイマー
    float waitChangeTime = 5f;

    #region Init

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // 参照するオブジェクトはこのスクリプトがアタッチされているオブジェクト
        audioSource = this.gameObject.GetComponent<AudioSource>();

        // あらかじめ各種設定を行っておく
        audioSource.loop = true;
        audioSource.volume = CommonParameter.bgmVolume;
        audioSource.Play();
        
        SE_OK.audio.volume = CommonParameter.seVolume;
        SE_NG.audio.volume = CommonParameter.seVolume;
        SE_CHOICE.audio.volume = CommonParameter.seVolume;

        // シーン開始時にフェードインを行う
        CameraFade.StartAlphaFade(Color.black, true, 2.0f, 0.0f);

        // Looked up before any SetActive(false) below, because GameObject.Find does not return
        // inactive objects.
        START = GameObject.Find("title_button_start");
        EXTRA = GameObject.Find("title_button_extra");
        PLAYERDATA = GameObject.Find("title_button_playerdata");
        CONFIG = GameObject.Find("title_button_config");
        END = GameObject.Find("title_button_end");

        LockKey_EX = GameObject.Find("LockKey_EX");
        // Looked up under the object name EXTRA, separate from the title_button_extra object held
        // in the EXTRA field.
        UnLockKey_EX = GameObject.Find("EXTRA");


        //スコアの合計が0よりおおきければUnlock
        if (ReimuSaveData.getHighscore() + MarisaSaveData.getHighscore() + YoumuSaveData.getHighscore() + SakuyaSaveData.getHighscore() > 0)
        {
            //クリアしていたら
            isClear = true;
            // Example: scores of 0, 120, 0 and 0 sum to 120, so isClear is true and the lock is
            // hidden; all zeros hide the unlock object instead.
            LockKey_EX.SetActive(false);
        }
        else
        {
            UnLockKey_EX.SetActive(false);
        }
        // Only START stays visible, matching the initial activeFlag.
        PLAYERDATA.SetActive(false);
        EXTRA.SetActive(false);
        CONFIG.SetActive(false);
        END.SetActive(false);

    }
    #endregion Init

    #region unityMethod

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // 上キーが押されたら
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // This return skips the rest of Update, including the countdown, for that frame.
            if ( !isSceneMoving )
            {
                ChangeActiveUp();
            }
            else
            {
                return ;
            }
        }

        // 下キーが押されたら
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if ( !isSceneMoving )
            {
                ChangeActiveDown();
            }
            else
            {
                return ;
            }
        }

        // Zキーが押された場合のみシーン移行
        if (Input.GetKeyDown(KeyCode.Z))
        {
            if ( !isSceneMoving )
            {
                // Setting the flag first means the countdown below starts on this same frame.
                isSceneMoving = true ;
                ZKeyProcess();
            }
            else
            {
                return ;
            }
        }
        
        if ( isSceneMoving )
        {
            waitChangeTime -= Time.deltaTime;
            if(waitChangeTime <=  0 )
            {
                // Each time the countdown runs out it calls ZKeyProcess again for the same
                // selection, replaying its sound and its fade or quit, then restarts the 5
                // seconds.
                ZKeyProcess();
                waitChangeTime = 5f;
            }
        }
    }

    #endregion unityMethod

    #region private method
    /// <summary>
    /// 選択ボタンの切り替え(上方向)
    /// </summary>
    void ChangeActiveUp()
    {
        // 選択ボタンのサウンドエフェクトを再生
        SE_CHOICE.audio.Play();

        // activeFlagの値によってそれぞれの処理を実行する
        switch (activeFlag)
        {
            // Moving up wraps START, END, CONFIG, PLAYERDATA, then EXTRA when isClear, then back
            // to START.
            case (int)ActiveButton.START:
                START.SetActive(false);
                END.SetActive(true);
                activeFlag = (int)ActiveButton.END;
                break;

            case (int)ActiveButton.EXTRA:
                EXTRA.SetActive(false);
                START.SetActive(true);
                activeFlag = (int)ActiveButton.START;
                break;

            case (int)ActiveButton.PLAYERDATA:
                PLAYERDATA.SetActive(false);
                // Without isClear, EXTRA is skipped and the selection goes straight back to START.
                if ( this.isClear )
                {
                    EXTRA.SetActive(true);
                    activeFlag = (int)ActiveButton.EXTRA;
                }
                else
                {
                    START.SetActive(true);
                    activeFlag = (int)ActiveButton.START;
                }
                break;

            case (int)ActiveButton.CONFIG:
                CONFIG.SetActive(false);
                    PLAYERDATA.SetActive(true);
                    activeFlag = (int)ActiveButton.PLAYERDATA;
                break;

            case (int)ActiveButton.END:
                END.SetActive(false);
                CONFIG.SetActive(true);
                activeFlag = (int)ActiveButton.CONFIG;
                break;

            // Any other value moves to CONFIG, hiding only START.
            default: 
                START.SetActive(false);
                CONFIG.SetActive(true);
                activeFlag = (int)ActiveButton.CONFIG;
                break;
        }
    }

    /// <summary>
    /// 選択ボタンの切り替え(下方向)
    /// </summary>
    void ChangeActiveDown()
    {
        // 選択ボタンのサウンドエフェクトを再生
        SE_CHOICE.audio.Play();

        // activeFlagの値によってそれぞれの処理を実行する
        switch (activeFlag)
        {
            // Moving down is the reverse cycle: START, then EXTRA when isClear or else PLAYERDATA,
            // then CONFIG, END and back to START.
            case (int)ActiveButton.START:
                START.SetActive(false);
                if( this.isClear )
                {
                    EXTRA.SetActive(true);
                    activeFlag = (int)ActiveButton.EXTRA;
                }
                else
                {
                    PLAYERDATA.SetActive(true);
                    activeFlag = (int)ActiveButton.PLAYERDATA;
                }
                break;

            case (int)ActiveButton.EXTRA:
                EXTRA.SetActive(false);
                PLAYERDATA.SetActive(true);
                activeFlag = (int)ActiveButton.PLAYERDATA;
                break;

            case (int)ActiveButton.PLAYERDATA:
                PLAYERDATA.SetActive(false);
                CONFIG.SetActive(true);
                activeFlag = (int)ActiveButton.CONFIG;
                break;

            case (int)ActiveButton.CONFIG:
                CONFIG.SetActive(false);
                END.SetActive(true);
                activeFlag = (int)ActiveButton.END;
                break;

            case (int)ActiveButton.END:
                END.SetActive(false);
                START.SetActive(true);
                activeFlag = (int)ActiveButton.START;
                break;

            // Any other value moves to PLAYERDATA, hiding only START.
            default:
                START.SetActive(false);
                PLAYERDATA.SetActive(true);
                activeFlag = (int)ActiveButton.PLAYERDATA;
                break;

        }

    }

    /// <summary>
    /// Zキー押下時の処理
    /// </summary>
    void ZKeyProcess()
    {
        // activeFlagの値によってそれぞれの処理を実行する
        switch (activeFlag)
        {
            // Enum order is START 0, PLAYERDATA 1, CONFIG 2, END 3, EXTRA 4, so EXTRA has the last
            // value even though it sits second in the cycle.
            case (int)ActiveButton.START:
                ChangeScene(sceneName_CharacterSelect);
                break;
                
            case (int)ActiveButton.EXTRA:
                ChangeScene(sceneName_CharacterSelectEX);
                break;

            case (int)ActiveButton.PLAYERDATA:
                ChangeScene(sceneName_PlyaerData);
                break;

            case (int)ActiveButton.CONFIG:
                ChangeScene(sceneName_Config);
                break;

            case (int)ActiveButton.END:
                // GameEnd starts the fade and calls Application.Quit in the same call without
                // waiting for the fade; in the editor Quit has no effect.
                GameEnd();
                break;
            // Any other value starts the normal character select.
            default:
                ChangeScene(sceneName_CharacterSelect);
                break;
        }
    }

    // シーンの遷移処理
    void ChangeScene(string sceneName)
    {
                // サウンドエフェクトを再生
                SE_OK.audio.Play();

        // シーン遷移を行う
        CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.0f, () =>
            {
                // sceneName is the parameter captured by the lambda, so each call loads the scene
                // it was given.
                Application.LoadLevel(sceneName);
            });
    }


    /// <summary>
    /// ゲーム終了メソッド
    /// </summary>
    void GameEnd()
    {
                // サウンドエフェクトを再生
                SE_NG.audio.Play();

        // シーン遷移を行う(フェードアウトのみ行い、シーンは移行しない
        CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.0f);

        // 終了する
        Application.Quit();
    }
    #endregion private method
    
    /// <summary>
    /// アクティブボタン判定用Enumイメージ
    /// </summary>
    enum ActiveButton { START, PLAYERDATA, CONFIG, END, EXTRA}

}
