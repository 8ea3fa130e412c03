/*
 * Drives the map scene for the second area in two Z-key steps. The first press sends Depart and
 * the character's AreaMove2 and hides the start marker and the first guide. Four seconds later it
 * swaps the first area object for the second and shows the next guide. The following press plays
 * the confirm sound and fades into nextSceneName. Start has to look up every object before hiding
 * any, and the three flags shared by Update, ZKeyProcess, the coroutine and ChangeNextScene keep
 * each step from running twice or overlapping.
 */
using UnityEngine;
using System.Collections;

public class MapManager2: MonoBehaviour {

	private AudioSource audioSource;

	public string nextSceneName;
	
	public float fadeOutSecond = 2.0f;
	
	public GameObject SE_OK;
	
	public GameObject SUB_TATIE;
	
	/// <summary>
	/// True from the first accepted press until the coroutine ends; after the move, the press that
	/// calls ChangeNextScene sets it again and nothing resets it.
	/// </summary>
	private bool isAnimationsMoving = false;
	
	private bool isSceneChanging = false;

    /// <summary>
    /// Switches the meaning of a Z press from "start the move" to "leave the scene".
    /// </summary>
    private bool hasMoved = false;

	/// <summary>
	/// Counts down by deltaTime only after isSceneChanging is set, then loads nextSceneName when it
	/// reaches 0.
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

	private GameObject OBJE_AREA1;
	private GameObject OBJE_AREA2;
        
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
        // Changes the scale on cloudObj itself, so every copy instantiated later starts at 50 by
        // 50.
        cloudObj.transform.localScale = cloudScale;
        cloudPosition.x = -280;
        cloudPosition.y = 153;
        cloudPosition.z = 1;

		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play ();

		SE_OK.audio.volume = CommonParameter.seVolume;

		CameraFade.StartAlphaFade (Color.black, true, 2.0f, 0.0f);
        
        // These Find calls must run while the objects are still active, because GameObject.Find
        // skips inactive ones; the SetActive(false) calls therefore come after all of them.
        CHAR_MINI_REIMU = GameObject.Find ("char_mini_reimu");
        CHAR_MINI_REIMU_FRONT = GameObject.Find ("char_mini_reimu_front");
        CHAR_MINI_MARISA = GameObject.Find ("char_mini_marisa");
        CHAR_MINI_MARISA_FRONT = GameObject.Find ("char_mini_marisa_front");
        CHAR_MINI_YOUMU = GameObject.Find ("char_mini_youmu");
        CHAR_MINI_YOUMU_FRONT = GameObject.Find ("char_mini_youmu_front");
        CHAR_MINI_SAKUYA = GameObject.Find ("char_mini_sakuya");
        CHAR_MINI_SAKUYA_FRONT = GameObject.Find ("char_mini_sakuya_front");

        OBJE_AREA1 = GameObject.Find ("obje_area1");
        OBJE_AREA2 = GameObject.Find ("obje_area2");

        Guide0 = GameObject.Find ("map_operation_guide_0");
        Guide1 = GameObject.Find ("map_operation_guide_1");
        
        // Only the second area is hidden here; the first stays visible until the coroutine swaps
        // them.
        OBJE_AREA2.SetActive (false);
        Guide1.SetActive (false);

        // 現在のスタートタイル用キャラのみ表示
        CHAR_MINI_REIMU_FRONT.SetActive (false);
        CHAR_MINI_MARISA_FRONT.SetActive (false);
        CHAR_MINI_YOUMU_FRONT.SetActive (false);
        CHAR_MINI_SAKUYA_FRONT.SetActive (false);

        // Any value outside the four cases leaves ACTIVE_CHAR_FRONT null, and the SetActive call
        // below then throws.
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
        
        // A held key counts once, because GetKeyDown is true only on the frame the key goes down.
        if (Input.GetKeyDown (KeyCode.Z)) {
            ZKeyProcess ();
        }

        // シーン遷移フラグがtrueになったらn秒後にシーン遷移（SE並びにエフェクト再生のマージン）
        if (isSceneChanging) {
            // A second path to the same scene load as the fade delegate; for example, with
            // deltaTime near 0.0167 it reaches zero after about 300 frames.
            waitChangeTime -= Time.deltaTime;
            if (waitChangeTime <= 0) {
                Application.LoadLevel (nextSceneName);
                waitChangeTime = 5;
            }
        }
    }
    
    void ZKeyProcess () {
        // Every press while the move runs, and every press after the first one in the second step,
        // returns here.
        if (!isAnimationsMoving) {
            isAnimationsMoving = true;
        } else {
            return;
        }

        if (!hasMoved) {
            // エリア移動演出
            ACTIVE_CHAR_FRONT.SetActive (false);
            Guide0.SetActive (false);

            // The message calls an AreaMove2 method on ACTIVE_CHAR's components; Unity logs an
            // error if none defines it.
            ACTIVE_CHAR.SendMessage ("AreaMove2");

            StartCoroutine (AreaMoveProduce1 ());
        } else {
            ChangeNextScene ();
        }
    }

    IEnumerator AreaMoveProduce1 () {
        // Sent at once, before the first wait, so it lines up with the start of the character's
        // move.
        SUB_TATIE.SendMessage("Depart");

        yield return new WaitForSeconds(3.6f);
        
        // The cloud copy appears at (-280, 153, 1) at the 3.6 s mark, together with the Arrive
        // message.
        Instantiate(cloudObj, cloudPosition, Quaternion.identity);
        SUB_TATIE.SendMessage ("Arrive");

        yield return new WaitForSeconds(0.4f);

        // Hiding the first area and showing the second in the same frame means both are never
        // visible together.
        OBJE_AREA1.SetActive (false);
        OBJE_AREA2.SetActive (true);
        Guide1.SetActive (true);

        // No yield between these two lines, so a press can never see the move as finished while
        // hasMoved is still false.
        isAnimationsMoving = false;
        hasMoved = true;
    }
    
    void ChangeNextScene () {
        // Guards the confirm sound and fade so they start only once.
        if (!isSceneChanging) {
            isSceneChanging = true;
        } else {
            return;
        }
        
        SE_OK.audio.Play ();

        // Uses fadeOutSecond as the fade length and hands over a delegate that loads
        // nextSceneName; the Update countdown loads the same scene separately.
        CameraFade.StartAlphaFade(
            Color.black,
            false,
            fadeOutSecond,
            0.0f,
            delegate(){ Application.LoadLevel(nextSceneName);}
        );
    }
}
