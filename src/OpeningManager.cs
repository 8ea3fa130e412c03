/*
 * Plays the opening: looping music, plus a caption that changes every 300 frames from frame 50 to
 * frame 1550. At frame 1850 the caption is cleared and the black background hidden. At frame 1930,
 * or earlier on any key press, it fades out to sceneName; only the key press plays SE_OK. A
 * 5-second countdown in Update also loads sceneName once the change has begun.
 */
#region using

using UnityEngine;

#endregion using

/// <summary>
/// オープニングのマネージャー
/// </summary>
public class OpeningManager : MonoBehaviour
{

    #region public

    public string sceneName; // シーン名
    public float fadeInSecond; // フェードインの時間
    public float waitSecond; // 待ち時間
    public float fadeOutSecond; // キーを押してからフェードアウトまでの時間

    public GameObject SE_OK;
    public GameObject BLACK_BG;

    public GUIText OpeningText;

    #endregion public


    #region private

    private AudioSource audioSource;

    private bool isSceneChanging = false; // シーン移行フラグ

    /// <summary>
    /// Counts frames, not seconds: it rises by one per Update, so at 60 frames per second frame
    /// 1930 is about 32 seconds in.
    /// </summary>
    int timer;

    float waitChangeTime = 5f;

    #endregion private

    #region Init

    /// <summary>
    /// Start this instance.
    /// </summary>
    // Use this for initialization
    void Start()
    {
        // 参照するオブジェクトはこのスクリプトがアタッチされているオブジェクト
        audioSource = this.gameObject.GetComponent<AudioSource>();

        // あらかじめ各種設定を行っておく
        audioSource.loop = true;
        audioSource.volume = CommonParameter.bgmVolume;

        // 音楽スタート
        audioSource.Play();

        // SEの音量。SEの再生は各メソッドにて処理する
        SE_OK.audio.volume = CommonParameter.seVolume;
    }

    #endregion Init

    #region unityMethod

    /// <summary>
    /// Update this instance.
    /// </summary>
    // Update is called once per frame
    void Update()
    {
        // Exact equality sets each caption on a single frame; it then stays until the next one
        // replaces it.
        if (timer == 50)
        {
            OpeningText.text =  "幻想郷中の綺麗な景色を見回ろうと、\n博麗神社を飛び立った霊夢。";
        }
        if (timer == 350)
        {
            OpeningText.text =  "そんな霊夢の前に突如、\n毛玉の嵐が降りかかった！";
        }
        if (timer == 650)
        {
            OpeningText.text =  "「パァーン！」…と危機一髪、";
        }
        if (timer == 950)
        {
            OpeningText.text =  "霊夢は無意識の内に持って来ていた、\nお札でピンチを切り抜けていた。";
        }
        if (timer == 1250)
        {
            OpeningText.text =  "…あの毛玉達は一体…？";
            
        }
        if (timer == 1550)
        {
            OpeningText.text =  "こうして、\n波乱万丈の幻想郷ツアーは始まったのだった…。";
        }
        if (timer == 1850)
        {
            OpeningText.text =  "";
            BLACK_BG.SetActive(false);
            
        }
        // Skipped when a key press has already started the change.
        if (timer == 1930 && !isSceneChanging)
        {
            isSceneChanging = true;
            ChangeScene();
        }

        //何かのキーが押されたら
        if (Input.anyKeyDown && !isSceneChanging)
        {
            // Setting the flag here stops both the frame-1930 check and later key presses from
            // starting a second fade.
            isSceneChanging = true;
            SE_OK.audio.Play();
            ChangeScene();
        }
        if (isSceneChanging)
        {
            waitChangeTime -= Time.deltaTime;
            if (waitChangeTime <= 0)
            {
                Application.LoadLevel(sceneName);
                waitChangeTime = 5f;
            }
        }
        // Incremented after all checks, so the first Update sees timer at 0.
        timer++;
    }

    #endregion unityMethod

    #region private method

    /// <summary>
    /// シーンの遷移処理
    /// </summary>
    void ChangeScene()
    {
        // シーン遷移を行う
        CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.0f, () =>
            {
                Application.LoadLevel(sceneName);
            });
    }



    #endregion
}
