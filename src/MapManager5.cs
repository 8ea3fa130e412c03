/*
 * Runs one map scene: a fade-in with looping music, then the current character's front-facing mini
 * sprite waits for Z. The first Z hides that sprite and the first guide, sends AreaMove5 to the
 * character's mini object, and starts a coroutine that swaps the area4 objects for area5 after 4
 * seconds. A later Z plays the OK sound and fades out to nextSceneName. The flags
 * isAnimationsMoving, hasMoved and isSceneChanging decide what each Z press does. Update also runs
 * a 5-second countdown that loads the scene by itself once a change has begun.
 */
#region using

using UnityEngine;
using System.Collections;

#endregion using

public class MapManager5 : MonoBehaviour
{

    #region public

    public string	nextSceneName;
    public float	fadeOutSecond;		// キーを押してからフェードアウトまでの時間
    public GameObject SE_OK;
    public GameObject SUB_TATIE;
    public GameObject cloudObj;

    #endregion public

    #region const

    /// <summary>
    /// Counts down in Update only while isSceneChanging is set; at 60 frames per second deltaTime
    /// is about 0.0167, so it reaches zero after roughly 300 frames.
    /// </summary>
    float waitChangeTime = 5f;
    #endregion const



    #region private

    // AudioSource
    private AudioSource audioSource;

    // アニメーションシーン移行フラグ
    private bool isAnimationsMoving =  false ;

    // シーン移行フラグ
    private bool isSceneChanging =  false ;

    // 登場フラグ
    private bool hasMoved =  false ;



    GameObject CHAR_MINI_REIMU;
    GameObject CHAR_MINI_REIMU_FRONT;
    GameObject CHAR_MINI_MARISA;
    GameObject CHAR_MINI_MARISA_FRONT;
    GameObject CHAR_MINI_YOUMU;
    GameObject CHAR_MINI_YOUMU_FRONT;
    GameObject CHAR_MINI_SAKUYA;
    GameObject CHAR_MINI_SAKUYA_FRONT;
    GameObject OBJE_AREA4;
    GameObject OBJE_AREA5;
    GameObject Guide0;
    GameObject Guide1;
    
    int currentCharacter;
    GameObject ACTIVE_CHAR;
    GameObject ACTIVE_CHAR_FRONT;
    
    Vector3 cloudScale;
    Vector3 cloudPosition;
    #endregion private

    #region Init
    
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        this.cloudScale.x = 50.0f;
        this.cloudScale.y = 50.0f;
        // The z of cloudScale keeps its default 0. The scale is set on cloudObj before any
        // Instantiate, so the copies made in AreaMoveProduce1 take it.
        cloudObj.transform.localScale = this.cloudScale;
        
        this.cloudPosition.x = 80;
        this.cloudPosition.y =  8;
        this.cloudPosition.z =  1;
        
        // 参照するオブジェクトはこのスクリプトがアタッチされているオブジェクト
        audioSource =  this.gameObject.GetComponent<AudioSource>();

        // あらかじめ各種設定を行っておく
        audioSource.loop = true;
        audioSource.volume = CommonParameter.bgmVolume;
        audioSource.Play();
        
        SE_OK.audio.volume = CommonParameter.seVolume;
        
        
        // シーン開始時にフェードインを行う
        CameraFade.StartAlphaFade( Color.black,  true, 2.0f, 0.0f);
        
        // These lookups must run before the SetActive(false) calls below, because GameObject.Find
        // only returns active objects.
        CHAR_MINI_REIMU = GameObject.Find("char_mini_reimu");
        CHAR_MINI_REIMU_FRONT = GameObject.Find("char_mini_reimu_front");
        CHAR_MINI_MARISA = GameObject.Find("char_mini_marisa");
        CHAR_MINI_MARISA_FRONT = GameObject.Find("char_mini_marisa_front");
        CHAR_MINI_YOUMU = GameObject.Find("char_mini_youmu");
        CHAR_MINI_YOUMU_FRONT = GameObject.Find("char_mini_youmu_front");
        CHAR_MINI_SAKUYA = GameObject.Find("char_mini_sakuya");
        CHAR_MINI_SAKUYA_FRONT = GameObject.Find("char_mini_sakuya_front");
        OBJE_AREA4 = GameObject.Find("obje_area4");
        OBJE_AREA5 = GameObject.Find("obje_area5");
        Guide0 = GameObject.Find("map_operation_guide_0");
        Guide1 = GameObject.Find("map_operation_guide_1");
        
        OBJE_AREA5.SetActive(false);
        Guide1.SetActive(false);
        CHAR_MINI_REIMU_FRONT.SetActive(false);
        CHAR_MINI_MARISA_FRONT.SetActive(false);
        CHAR_MINI_YOUMU_FRONT.SetActive(false);
        CHAR_MINI_SAKUYA_FRONT.SetActive(false);
        
        // If this returns none of the four values, ACTIVE_CHAR and ACTIVE_CHAR_FRONT stay null and
        // the SetActive call below throws.
        currentCharacter =  Common.getCurrentCharacter();
        
        if (currentCharacter == Common.REIMU) 
        {
            ACTIVE_CHAR = CHAR_MINI_REIMU;
            ACTIVE_CHAR_FRONT = CHAR_MINI_REIMU_FRONT;
        }
        else if (currentCharacter == Common.MARISA) 
        {
            ACTIVE_CHAR = CHAR_MINI_MARISA;
            ACTIVE_CHAR_FRONT = CHAR_MINI_MARISA_FRONT;
        }
        else if (currentCharacter == Common.YOUMU) 
        {
            ACTIVE_CHAR = CHAR_MINI_YOUMU;
            ACTIVE_CHAR_FRONT = CHAR_MINI_YOUMU_FRONT;
        }
        else if (currentCharacter == Common.SAKUYA) 
        {
            ACTIVE_CHAR = CHAR_MINI_SAKUYA;
            ACTIVE_CHAR_FRONT = CHAR_MINI_SAKUYA_FRONT;
        }
        
        // Only the current character's front sprite ends up visible; all four were hidden just
        // above.
        ACTIVE_CHAR_FRONT.SetActive(true);
    }
    
    #endregion Init

    #region unityMethod

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // The key press is handled before the timer check, so the press that starts a scene change
        // also ticks the timer in the same frame.
        if(Input.GetKeyDown(KeyCode.Z))
        {
            ZKeyProcess();
        }
        
        if ( isSceneChanging )
        {
            waitChangeTime -= Time.deltaTime;
            if(waitChangeTime <=  0 )
            {
                // Loads the scene whether or not the fade callback from ChangeNextScene has done
                // so. The reset to 5 means it fires again after another 5 seconds if this object
                // is still running.
                Application.LoadLevel(nextSceneName);
                waitChangeTime = 5f;
            }
        }
    }

    #endregion unityMethod

    #region private method

    private void ZKeyProcess()
    {
        // isAnimationsMoving works as a lock. It is cleared only at the end of AreaMoveProduce1,
        // so Z presses during the 4-second move are ignored. Once the scene change starts it stays
        // set, so any later press returns here.
        if ( !isAnimationsMoving )
        {
            isAnimationsMoving = true ;
        }
        else
        {
            return ;
        }
        
        if ( !hasMoved  )
        {
            ACTIVE_CHAR_FRONT.SetActive(false);
            Guide0.SetActive(false);
            ACTIVE_CHAR.SendMessage("AreaMove5");
            StartCoroutine(this.AreaMoveProduce1());

        }
        else
        {
            ChangeNextScene();
        }
        
    }

    /// <summary>
    /// エリア移動時処理
    /// </summary>
    IEnumerator AreaMoveProduce1()
    {
        // 途中で雲を召喚してやる
        SUB_TATIE.SendMessage("Depart");
        // The cloud appears 3.6 seconds after departure, and the areas swap 0.4 seconds after
        // that, 4.0 seconds in all.
        yield return new WaitForSeconds(3.6f);
        
        Instantiate( this.cloudObj, this.cloudPosition, Quaternion.identity );
        SUB_TATIE.SendMessage("Arrive");
        yield return new WaitForSeconds(0.4f);
        
        OBJE_AREA4.SetActive(false);
        OBJE_AREA5.SetActive(true);
        Guide1.SetActive(true);
        // Releasing the lock and setting hasMoved sends the next Z press to ChangeNextScene
        // instead of another move.
        isAnimationsMoving = false;
        hasMoved = true;
        
        
    }

    /// <summary>
    /// シーンの遷移処理
    /// </summary>
    void ChangeNextScene()
    {
        
        // 多重起動防止
        if ( !isSceneChanging )
        {
            isSceneChanging = true ;
        }
        else
        {
            return ;
        }
        
        SE_OK.audio.Play();
        // シーン遷移を行う
        CameraFade.StartAlphaFade( Color.black,  false, fadeOutSecond, 0.0f, () => {
            // The callback passed to CameraFade loads nextSceneName; the countdown in Update
            // covers the same load.
            Application.LoadLevel(nextSceneName);
        });
    }
    
    #endregion
}
