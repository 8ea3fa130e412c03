/*
 * Shows the results screen with looping music after a fade-in. On the first Z press it plays SE_OK
 * and fades out to sceneName. Once isSceneChanging is set, later Z presses are ignored, and a
 * 5-second countdown in Update loads sceneName on its own.
 */
#region using

using UnityEngine;

#endregion using

/// <summary>
/// リザルトのマネージャー
/// </summary>
public class ResultsManager : MonoBehaviour {

    #region public
    public string	sceneName;			// 移動先のシーン名
    public float	fadeOutSecond;		// キーを押してからフェードアウトまでの時間
    public GameObject SE_OK;
    
    #endregion public
    
    #region private

    // AudioSource
    private AudioSource audioSource;
    
    #endregion private
    
    #region Init
    /// <summary>
    /// Start this instance.
    /// </summary>
    // Use this for initialization
	void Start () {

        // 参照するオブジェクトはこのスクリプトがアタッチされているオブジェクト
        audioSource = this.gameObject.GetComponent<AudioSource>();

        // あらかじめ各種設定を行っておく
        audioSource.loop = true;
        audioSource.volume =  CommonParameter.bgmVolume ;
        audioSource.Play();

        SE_OK.audio.volume = CommonParameter.seVolume;

        // シーン開始時にフェードインを行う
        CameraFade.StartAlphaFade( Color.black,  true, 2.0f, 0.0f);
    }
    #endregion Init
    
    #region unityMethod
    /// <summary>
    /// Update this instance.
    /// </summary>
    // Update is called once per frame
	void Update () {
        
        if(Input.GetKeyDown(KeyCode.Z) && !isSceneChanging)
        {
            // Set before ChangeScene so a Z press on a later frame cannot start a second fade.
            isSceneChanging=true;
            ChangeScene();
        }
        if(isSceneChanging)
        {
            waitChangeTime -= Time.deltaTime;
            if(waitChangeTime <=  0 )
            {
                Application.LoadLevel(sceneName);
                waitChangeTime = 5f;
            }
        }
	}
    
    /// <summary>
    /// At 60 frames per second the countdown takes about 300 frames; it is reset to 5 after
    /// loading.
    /// </summary>
    float waitChangeTime = 5f;
    
    private bool isSceneChanging=false;
    #endregion unityMethod
    
    #region private method
    
    /// <summary>
    /// シーンの遷移処理
    /// </summary>
    void ChangeScene()
    {
                // SEの再生
                SE_OK.audio.Play();
                
        // シーン遷移を行う
        CameraFade.StartAlphaFade( Color.black,  false, fadeOutSecond, 0.0f, () => {
            // Runs as the fade callback; the countdown in Update covers the same load.
            Application.LoadLevel(sceneName);
        });
    }
    #endregion 
    
}
