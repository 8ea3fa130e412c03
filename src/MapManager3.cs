/*
 * Controls the third-area map scene. A first Z press hides the start marker and guide, sends
 * Depart and AreaMove3, and starts a coroutine. After 3.6 s the coroutine drops a cloud effect and
 * sends Arrive; at 4.0 s it hides the second area object and shows the third one and a new guide.
 * A later press plays the confirm sound and fades into nextSceneName. The isAnimationsMoving,
 * hasMoved and isSceneChanging flags link Update, ZKeyProcess, the coroutine and ChangeNextScene,
 * and Start must finish its lookups before anything is hidden.
 */
using UnityEngine;
using System.Collections;

public class MapManager3: MonoBehaviour {

	private AudioSource audioSource;

	public string nextSceneName;
	
	public float fadeOutSecond = 2.0f;
	
	public GameObject SE_OK;
	
	public GameObject SUB_TATIE;
	
	/// <summary>
	/// Locks out Z presses from the start of the move until the coroutine's last step. In the leave
	/// step it is set and never cleared, so at most one press calls ChangeNextScene.
	/// </summary>
	private bool isAnimationsMoving = false;
	
	private bool isSceneChanging = false;

    /// <summary>
    /// After the move it routes the next accepted press to ChangeNextScene.
    /// </summary>
    private bool hasMoved = false;

	/// <summary>
	/// Timer in seconds, used only once isSceneChanging is true.
	/// </summary>
	private float waitChangeTime = 5.0f;

	// マップ上のキャラクタ
	private GameObject CHAR_MINI_REIMU;
	private GameObject CHAR_MINI_REIMU_FRONT;
	private GameObject CHAR_MINI_MARISA;
	private GameObject CHAR_MINI_MARISA_FRONT;
	private GameObject CHAR_MINI_YOUMU;
	private GameObject CHAR_MINI_YOUMU_FRONT;
	private GameObject CHAR_MINI_SAKUYA;
	private GameObject CHAR_MINI_SAKUYA_FRONT;
	
	private int currentCharacter;
	
	private GameObject ACTIVE_CHAR;
	private GameObject ACTIVE_CHAR_FRONT;

	private GameObject OBJE_AREA2;
	private GameObject OBJE_AREA3;
        
	private GameObject Guide0;
	private GameObject Guide1;

    public GameObject cloudObj = null;
    
    private Vector3 cloudScale = new Vector3();
    private Vector3 cloudPosition = new Vector3();

    // Use this for initialization
    void Start () {
        // エフェクトのサイズを拡大
        cloudScale.x = 50;
        cloudScale.y = 50;
        // The scale goes onto the cloudObj object itself, so later Instantiate copies start at 50
        // by 50.
        cloudObj.transform.localScale = cloudScale;
        cloudPosition.x = -185;
        cloudPosition.y = 0;
        cloudPosition.z = 1;

		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play ();

		SE_OK.audio.volume = CommonParameter.seVolume;

		CameraFade.StartAlphaFade (Color.black, true, 2.0f, 0.0f);
        
        // GameObject.Find cannot see inactive objects, so all lookups happen before the
        // SetActive(false) calls that follow.
        CHAR_MINI_REIMU = GameObject.Find ("char_mini_reimu");
        CHAR_MINI_REIMU_FRONT = GameObject.Find ("char_mini_reimu_front");
        CHAR_MINI_MARISA = GameObject.Find ("char_mini_marisa");
        CHAR_MINI_MARISA_FRONT = GameObject.Find ("char_mini_marisa_front");
        CHAR_MINI_YOUMU = GameObject.Find ("char_mini_youmu");
        CHAR_MINI_YOUMU_FRONT = GameObject.Find ("char_mini_youmu_front");
        CHAR_MINI_SAKUYA = GameObject.Find ("char_mini_sakuya");
        CHAR_MINI_SAKUYA_FRONT = GameObject.Find ("char_mini_sakuya_front");
        
        OBJE_AREA2 = GameObject.Find ("obje_area2");
        OBJE_AREA3 = GameObject.Find ("obje_area3");
        
        Guide0 = GameObject.Find ("map_operation_guide_0");
        Guide1 = GameObject.Find ("map_operation_guide_1");
        
        // The third area stays hidden until the coroutine reveals it in place of the second.
        OBJE_AREA3.SetActive (false);
        Guide1.SetActive (false);

        // 現在のスタートタイル用キャラのみ表示
        CHAR_MINI_REIMU_FRONT.SetActive (false);
        CHAR_MINI_MARISA_FRONT.SetActive (false);
        CHAR_MINI_YOUMU_FRONT.SetActive (false);
        CHAR_MINI_SAKUYA_FRONT.SetActive (false);

        // ACTIVE_CHAR and ACTIVE_CHAR_FRONT are set only for the four listed values; any other
        // value leaves them null, so the SetActive call after the chain throws.
        currentCharacter = Common.getCurrentCharacter();
		if (currentCharacter == (int)Common.characterListEnum.Reimu) {
            ACTIVE_CHAR = CHAR_MINI_REIMU;
            ACTIVE_CHAR_FRONT = CHAR_MINI_REIMU_FRONT;
		} else if (currentCharacter == (int)Common.characterListEnum.Marisa) {
            ACTIVE_CHAR = CHAR_MINI_MARISA;
            ACTIVE_CHAR_FRONT = CHAR_MINI_MARISA_FRONT;
		} else if (currentCharacter == (int)Common.characterListEnum.Youmu) {
            ACTIVE_CHAR = CHAR_MINI_YOUMU;
            ACTIVE_CHAR_FRONT = CHAR_MINI_YOUMU_FRONT;
		} else if (currentCharacter == (int)Common.characterListEnum.Sakuya) {
            ACTIVE_CHAR = CHAR_MINI_SAKUYA;
            ACTIVE_CHAR_FRONT = CHAR_MINI_SAKUYA_FRONT;
		}

        ACTIVE_CHAR_FRONT.SetActive (true);
    }
    
    // Update is called once per frame
    void Update () {
        
        // Because GetKeyDown fires only on the frame the key goes down, holding Z never repeats
        // the action.
        if (Input.GetKeyDown (KeyCode.Z)) {
            ZKeyProcess ();
        }

        // シーン遷移フラグがtrueになったらn秒後にシーン遷移（SE並びにエフェクト再生のマージン）
        if (isSceneChanging) {
            // Runs beside the fade delegate, which also loads nextSceneName; at 30 frames per
            // second, about 150 frames take the timer from 5 to 0.
            waitChangeTime -= Time.deltaTime;
            if (waitChangeTime <= 0) {
                Application.LoadLevel (nextSceneName);
                waitChangeTime = 5;
            }
        }
    }
    
    void ZKeyProcess () {
        // Rejects the press if a move or a scene change has already been started.
        if (!isAnimationsMoving) {
            isAnimationsMoving = true;
        } else {
            return;
        }

        if (!hasMoved) {
            // エリア移動演出
            ACTIVE_CHAR_FRONT.SetActive (false);
            Guide0.SetActive (false);

            // Calls AreaMove3 on ACTIVE_CHAR's components through SendMessage, which by default
            // logs an error when no receiver exists.
            ACTIVE_CHAR.SendMessage ("AreaMove3");

            // Returns right away; the coroutine continues over the next frames with
            // isAnimationsMoving still true.
            StartCoroutine (AreaMoveProduce1 ());
        } else {
            ChangeNextScene ();
        }
    }
    
    IEnumerator AreaMoveProduce1 () {
        // Goes out before the first wait, so it begins with the move.
        SUB_TATIE.SendMessage("Depart");

        yield return new WaitForSeconds(3.6f);

        // Each run adds a new cloud copy at (-185, 0, 1).
        Instantiate(cloudObj, cloudPosition, Quaternion.identity);
        SUB_TATIE.SendMessage ("Arrive");

        yield return new WaitForSeconds(0.4f);
        
        // The second area is hidden in the same frame that the third appears, so the two never
        // show together.
        OBJE_AREA2.SetActive (false);
        OBJE_AREA3.SetActive (true);
        Guide1.SetActive (true);

        // Both flags change without a yield between them, so no press lands in between.
        isAnimationsMoving = false;
        hasMoved = true;
    }
    
    void ChangeNextScene () {
        // A repeated call returns here, so the sound and fade start once.
        if (!isSceneChanging) {
            isSceneChanging = true;
        } else {
            return;
        }
        
        SE_OK.audio.Play ();

        // Passes fadeOutSecond as the fade length and a delegate that loads nextSceneName;
        // Update's timer loads the same scene on its own.
        CameraFade.StartAlphaFade(
            Color.black,
            false,
            fadeOutSecond,
            0.0f,
            delegate(){ Application.LoadLevel(nextSceneName);}
        );
    }
}
