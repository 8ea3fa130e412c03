/*
 * Manages the fourth-area map scene. On the first Z press it hides the start marker and first
 * guide, signals Depart and AreaMove4, and runs a timed coroutine. At 3.6 s the coroutine places a
 * cloud effect and signals Arrive; at 4.0 s it replaces the third area object with the fourth and
 * shows the second guide. The press after that plays the confirm sound and fades into
 * nextSceneName. Start does every lookup before any SetActive(false), and three shared flags keep
 * the steps ordered and single.
 */
using UnityEngine;
using System.Collections;

public class MapManager4: MonoBehaviour {

	private AudioSource audioSource;

	public string nextSceneName;
	
	public float fadeOutSecond = 2.0f;
	
	public GameObject SE_OK;
	
	public GameObject SUB_TATIE;
	
	/// <summary>
	/// Blocks new presses from the moment the move starts until the coroutine's final step. Once
	/// the move is done, the leave press sets it for good, so only one press gets through.
	/// </summary>
	private bool isAnimationsMoving = false;
	
	private bool isSceneChanging = false;

    /// <summary>
    /// Chooses between starting the move and leaving the scene on an accepted press.
    /// </summary>
    private bool hasMoved = false;

	/// <summary>
	/// Seconds left before Update itself loads nextSceneName, counted only after isSceneChanging is
	/// set.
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

	private GameObject OBJE_AREA3;
	private GameObject OBJE_AREA4;
        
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
        // Sets the scale on cloudObj directly, so its copies inherit the 50 by 50 size.
        cloudObj.transform.localScale = cloudScale;
        cloudPosition.x = -40;
        cloudPosition.y = -50;
        cloudPosition.z = 1;

		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play ();

		SE_OK.audio.volume = CommonParameter.seVolume;

		CameraFade.StartAlphaFade (Color.black, true, 2.0f, 0.0f);
        
        // All Find calls precede the deactivations, because GameObject.Find cannot see inactive
        // objects and would return null for them.
        CHAR_MINI_REIMU = GameObject.Find ("char_mini_reimu");
        CHAR_MINI_REIMU_FRONT = GameObject.Find ("char_mini_reimu_front");
        CHAR_MINI_MARISA = GameObject.Find ("char_mini_marisa");
        CHAR_MINI_MARISA_FRONT = GameObject.Find ("char_mini_marisa_front");
        CHAR_MINI_YOUMU = GameObject.Find ("char_mini_youmu");
        CHAR_MINI_YOUMU_FRONT = GameObject.Find ("char_mini_youmu_front");
        CHAR_MINI_SAKUYA = GameObject.Find ("char_mini_sakuya");
        CHAR_MINI_SAKUYA_FRONT = GameObject.Find ("char_mini_sakuya_front");
        
        OBJE_AREA3 = GameObject.Find ("obje_area3");
        OBJE_AREA4 = GameObject.Find ("obje_area4");
        
        Guide0 = GameObject.Find ("map_operation_guide_0");
        Guide1 = GameObject.Find ("map_operation_guide_1");
        
        // Only the fourth area starts hidden; the third stays on screen until the coroutine's
        // swap.
        OBJE_AREA4.SetActive (false);
        Guide1.SetActive (false);

        // 現在のスタートタイル用キャラのみ表示
        CHAR_MINI_REIMU_FRONT.SetActive (false);
        CHAR_MINI_MARISA_FRONT.SetActive (false);
        CHAR_MINI_YOUMU_FRONT.SetActive (false);
        CHAR_MINI_SAKUYA_FRONT.SetActive (false);

        // Must be one of the four enum values; otherwise ACTIVE_CHAR_FRONT remains null and the
        // SetActive call after the chain throws.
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
        
        // GetKeyDown reports only the frame the key goes down, so a held key triggers once.
        if (Input.GetKeyDown (KeyCode.Z)) {
            ZKeyProcess ();
        }

        // シーン遷移フラグがtrueになったらn秒後にシーン遷移（SE並びにエフェクト再生のマージン）
        if (isSceneChanging) {
            // Loads the scene independently of the fade delegate; for example, 5 seconds at 60
            // frames per second takes about 300 frames.
            waitChangeTime -= Time.deltaTime;
            if (waitChangeTime <= 0) {
                Application.LoadLevel (nextSceneName);
                waitChangeTime = 5;
            }
        }
    }
    
    void ZKeyProcess () {
        // Any press during the move, or after the leave press, stops here.
        if (!isAnimationsMoving) {
            isAnimationsMoving = true;
        } else {
            return;
        }

        if (!hasMoved) {
            // エリア移動演出
            ACTIVE_CHAR_FRONT.SetActive (false);
            Guide0.SetActive (false);

            // Unity looks for an AreaMove4 method on ACTIVE_CHAR's components and, with default
            // options, logs an error when none exists.
            ACTIVE_CHAR.SendMessage ("AreaMove4");

            // The coroutine runs in later frames, so this method returns while the lock stays set.
            StartCoroutine (AreaMoveProduce1 ());
        } else {
            ChangeNextScene ();
        }
    }
    
    IEnumerator AreaMoveProduce1 () {
        // Sent immediately, before any wait, at the start of the move.
        SUB_TATIE.SendMessage("Depart");

        yield return new WaitForSeconds(3.6f);
        
        // A fresh cloud copy appears at (-40, -50, 1), 3.6 s after the press.
        Instantiate(cloudObj, cloudPosition, Quaternion.identity);
        SUB_TATIE.SendMessage ("Arrive");

        yield return new WaitForSeconds(0.4f);

        // Hides the third area and shows the fourth in one frame, so they are never both visible.
        OBJE_AREA3.SetActive (false);
        OBJE_AREA4.SetActive (true);
        Guide1.SetActive (true);

        // No yield separates these, so the lock and hasMoved change together.
        isAnimationsMoving = false;
        hasMoved = true;
    }
    
    void ChangeNextScene () {
        // Ensures the confirm sound and the fade are started only once.
        if (!isSceneChanging) {
            isSceneChanging = true;
        } else {
            return;
        }
        
        SE_OK.audio.Play ();

        // Gives the fade fadeOutSecond as its length and a delegate that loads nextSceneName; the
        // Update countdown also loads the same scene.
        CameraFade.StartAlphaFade(
            Color.black,
            false,
            fadeOutSecond,
            0.0f,
            delegate(){ Application.LoadLevel(nextSceneName);}
        );
    }
}
