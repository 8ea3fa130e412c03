/*
 * Runs the player data screen. Up and down toggle a two-button menu between initialize and exit.
 * Left and right toggle the high score view between normal and EX. Z on the initialize button
 * opens SUB_WINDOW or SUB_WINDOWEX to match the score view and sets isSubWindow, which makes
 * Update stop at any handled key until a close method clears it. Z on exit, or X at any time
 * outside a sub window, plays SE_NG and fades out to sceneName.
 */
#region using

using UnityEngine;
using LitJson;

#endregion using

/// <summary>
/// プレイヤーデータ画面のマネージャー
/// </summary>
public class PlayerDataManager : MonoBehaviour
{
    #region public
    public string	sceneName;			// 移動先のシーン名
    public float	fadeOutSecond;		// キーを押してからフェードアウトまでの時間

    public GameObject SE_CHOICE;
    public GameObject SE_OK;
    public GameObject SE_NG;

    //TOPBANDの切り替えに使用
    public GameObject TOPBAND_NORMAL;
    public GameObject TOPBAND_EX;
    public GameObject TOPBAND_RIGHTARROW;
    public GameObject TOPBAND_LEFTARROW;
    
    //サブウィンドウ
    public GameObject SUB_WINDOW;
    public GameObject SUB_WINDOWEX;
    
    public GameObject HIGHSCOREVIEWER;

    #endregion public

    #region private
    // 個々のオブジェクトの参照変数
    GameObject INIT_BUTTON;
    GameObject EXIT_BUTTON;

    // ハイスコア切替フラグ
    
    int activeHighScore=(int)ACTIVEHIGHSCORE.NORMAL;

    // フラグ数値
    // 0:初期化 1:終了
    private int activeFlag=(int)ACTIVEBUTTON.EXIT;

    // シーン移行フラグ
    private bool isSceneMoving =  false ;
    
    // サブウィンドウ移行フラグ
    private bool isSubWindow =  false ;
    
    // AudioSource
    private AudioSource audioSource;
    #endregion private
        
    /// <summary>
    /// Counts down only once isSceneMoving is set; reaching zero loads sceneName directly and
    /// resets to 5.
    /// </summary>
    float waitChangeTime = 5f;
    #region Init

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // 参照するオブジェクトはこのスクリプトがアタッチされているオブジェクト
        audioSource =  this.gameObject.GetComponent<AudioSource>();

        // あらかじめ各種設定を行っておく
        audioSource.loop = true;
        audioSource.volume = CommonParameter.bgmVolume;
        audioSource.Play();
        
        SE_OK.audio.volume = CommonParameter.seVolume;
        SE_NG.audio.volume = CommonParameter.seVolume;
        SE_CHOICE.audio.volume = CommonParameter.seVolume;

        // シーン開始時にフェードインを行う
        CameraFade.StartAlphaFade( Color.black,  true, 2.0f, 0.0f);

        // Found before being hidden, since GameObject.Find skips inactive objects.
        INIT_BUTTON = GameObject.Find("button_initialize");
        EXIT_BUTTON = GameObject.Find("button_ext");

        // This matches the starting activeFlag of EXIT, so only the exit button is visible. The
        // score view starts on NORMAL with only the right arrow shown.
        INIT_BUTTON.SetActive(false);
        SUB_WINDOW.SetActive(false);
        SUB_WINDOWEX.SetActive(false);
        TOPBAND_EX.SetActive(false);
        TOPBAND_LEFTARROW.SetActive(false);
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
            // This return leaves Update altogether, so while a sub window is open no later key
            // check runs that frame.
            if(isSubWindow){return;}
            if ( !isSceneMoving )
            {
                ChangeActive();
            }
            else
            {
                return ;
            }
        }

        // 下キーが押されたら
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if(isSubWindow){return;}
            if ( !isSceneMoving )
            {
                // Up and down do the same thing: with only two buttons, ChangeActive simply
                // toggles.
                ChangeActive();
            }
            else
            {
                return ;
            }
        }
        
        
        // 右キーが押されたら
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if(isSubWindow){return;}
            if ( !isSceneMoving )
            {
                // Left and right both toggle the score view, so which arrow is pressed does not
                // matter.
                ChangeScoreView();
            }
            else
            {
                return ;
            }
        }

        // 左キーが押されたら
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if(isSubWindow){return;}
            if ( !isSceneMoving )
            {
                ChangeScoreView();
            }
            else
            {
                return ;
            }
        }

        // Xキーが押された場合のみシーン移行
        if (Input.GetKeyDown(KeyCode.X))
        {
            if(isSubWindow){return;}
            if ( !isSceneMoving )
            {
                // X leaves the screen without looking at activeFlag, unlike Z.
                isSceneMoving = true ;
                ChangeScene();
            }
            else
            {
                return ;
            }
        }
        
        
        // Zキーが押されたら
        if (Input.GetKeyDown(KeyCode.Z))
        {
            if(isSubWindow){return;}
            if ( !isSceneMoving )
            {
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
                // Loads sceneName whether or not the fade callback has already done so.
                Application.LoadLevel(sceneName);
                waitChangeTime = 5f;
            }
        }
}
    #endregion unityMethod

    #region private method
    /// <summary>
    /// 選択ボタンの切り替え
    /// </summary>
    void ChangeActive()
    {
        // 選択ボタンのサウンドエフェクトを再生
        SE_CHOICE.audio.Play();

        // activeFlagの値によってそれぞれの処理を実行する
        switch (activeFlag)
        {
            // INIT is 0 and EXIT is 1, matching the comment on activeFlag; each case hides the
            // shown button and shows the other.
            case (int)ACTIVEBUTTON.INIT: // 初期化を選択中
                this.INIT_BUTTON.SetActive(false);
                this.EXIT_BUTTON.SetActive(true);
                activeFlag = (int)ACTIVEBUTTON.EXIT;
                break;
            case (int)ACTIVEBUTTON.EXIT:// 終了を選択中(初期状態)
                this.EXIT_BUTTON.SetActive(false);
                this.INIT_BUTTON.SetActive(true);
                activeFlag = (int)ACTIVEBUTTON.INIT;
                break;
            // Any other value falls back to the exit button.
            default:
                this.INIT_BUTTON.SetActive(false);
                this.EXIT_BUTTON.SetActive(true);
                activeFlag = (int)ACTIVEBUTTON.EXIT;
                break;
        }

    }
    
    /// <summary>
    /// ハイスコア表示の切り替え
    /// </summary>
    void ChangeScoreView()
    {
        // 選択ボタンのサウンドエフェクトを再生
        SE_CHOICE.audio.Play();

        // activeHighScoreの値によってそれぞれの処理を実行する
        switch (activeHighScore)
        {
            case (int)ACTIVEHIGHSCORE.NORMAL: // 通常を表示中
                // HIGHSCOREVIEWER is told by message name which score set to show. The top band
                // then shows the EX label with only the left arrow.
                HIGHSCOREVIEWER.SendMessage("RefreshEXScore");
                activeHighScore = (int)ACTIVEHIGHSCORE.EX;
                
                TOPBAND_NORMAL.SetActive(false);
                TOPBAND_RIGHTARROW.SetActive(false);
                TOPBAND_EX.SetActive(true);
                TOPBAND_LEFTARROW.SetActive(true);
                break;
                
            case (int)ACTIVEHIGHSCORE.EX:// EXを表示中
                HIGHSCOREVIEWER.SendMessage("RefreshNormalScore");
                activeHighScore = (int)ACTIVEHIGHSCORE.NORMAL;
                
                TOPBAND_NORMAL.SetActive(true);
                TOPBAND_RIGHTARROW.SetActive(true);
                TOPBAND_EX.SetActive(false);
                TOPBAND_LEFTARROW.SetActive(false);
                break;
                
            // Unlike the named cases, this branch switches to EX without changing the top band
            // objects.
            default:
                HIGHSCOREVIEWER.SendMessage("RefreshEXScore");
                activeHighScore = (int)ACTIVEHIGHSCORE.EX;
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
            case (int)ACTIVEBUTTON.INIT:
                // サウンドエフェクトを再生
                SE_OK.audio.Play();
                
                //サブウィンドウフラグをオン
                isSubWindow = true;
                
                //サブウィンドウレイヤーを表示
                if(activeHighScore==(int)ACTIVEHIGHSCORE.NORMAL)
                {
                    // Activated before SendMessage, since Unity does not deliver messages to
                    // inactive objects.
                    SUB_WINDOW.SetActive(true);
                    //サブウィンドウに操作権限を渡す
                    SUB_WINDOW.SendMessage("UnlockOperationAuthority");
                }
                else if(activeHighScore==(int)ACTIVEHIGHSCORE.EX)
                {
                    SUB_WINDOWEX.SetActive(true);
                    //サブウィンドウに操作権限を渡す
                    SUB_WINDOWEX.SendMessage("UnlockOperationAuthority");
                }
                break;

            case (int)ACTIVEBUTTON.EXIT://exit
                if (isSceneMoving)
                {
                    break;
                }
                // Setting the flag here also starts Update's countdown from the next frame.
                isSceneMoving = true;
                ChangeScene();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// シーンの遷移処理
    /// </summary>
    void ChangeScene()
    {
                // サウンドエフェクトを再生
                SE_NG.audio.Play();

        // シーン遷移を行う
        CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.0f, () =>
            {
                // Both X and the exit button reach this callback, and both hear SE_NG, because the
                // sound is played inside ChangeScene.
                Application.LoadLevel(sceneName);
            });
    }
    
    /// <summary>
    /// サブウィンドウを閉じる処理
    /// </summary>
    void CloseSubWindow()
    {
                // サウンドエフェクトを再生
                SE_NG.audio.Play();
                // Clearing isSubWindow lets Update handle keys again; the selection stays on the
                // initialize button.
                isSubWindow = false;
                SUB_WINDOW.SetActive(false);
    }
    
    /// <summary>
    /// サブウィンドウを閉じる処理
    /// </summary>
    void CloseSubWindowEX()
    {
                // サウンドエフェクトを再生
                SE_NG.audio.Play();
                // Same as CloseSubWindow but for the EX window; each close method hides only its
                // own window.
                isSubWindow = false;
                SUB_WINDOWEX.SetActive(false);
    }
    #endregion

    /// <summary>
    /// アクティブボタン判定用Enumイメージ
    /// </summary>
    enum ACTIVEBUTTON { INIT, EXIT }


    /// <summary>
    /// ハイスコア表示切り替えフラグ
    /// </summary>
    enum ACTIVEHIGHSCORE { NORMAL, EX }

}
