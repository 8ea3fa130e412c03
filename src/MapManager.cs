/*
 * Runs one map scene in two Z-key steps. The first press starts the chosen character's area move;
 * a fixed four-second sequence then shows a cloud effect, the new area object and a second guide.
 * The next press plays the confirm sound and starts a fade that loads nextSceneName. Start must
 * run first: it looks up the scene objects, hides the ones shown later and picks ACTIVE_CHAR and
 * ACTIVE_CHAR_FRONT. Update, ZKeyProcess, the coroutine and ChangeNextScene share three flags so
 * that presses cannot overlap and no step runs twice.
 */
using UnityEngine;
using System.Collections;

public class MapManager: MonoBehaviour {

    private AudioSource audioSource;

    public string nextSceneName;

    public float fadeOutSecond = 2.0f;

    public GameObject SE_OK;

    public GameObject SUB_TATIE;

    /// <summary>
    /// Set by the first accepted Z press and cleared only at the end of AreaMoveProduce1, so
    /// presses during the move are ignored. In the second step nothing clears it again, so only one
    /// press ever reaches ChangeNextScene.
    /// </summary>
    private bool isAnimationsMoving = false;

    private bool isSceneChanging = false;

    /// <summary>
    /// False until the area move finishes; it decides whether a Z press starts the move or leaves
    /// the scene.
    /// </summary>
    private bool hasMoved = false;

    /// <summary>
    /// Seconds left before Update loads the next scene; it only counts down after isSceneChanging
    /// is set.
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
        // Sets the scale on the cloudObj object itself, so each copy that Instantiate makes later
        // starts at 50 by 50.
        cloudObj.transform.localScale = cloudScale;
        cloudPosition.x = 85;
        cloudPosition.y = 150;
        cloudPosition.z = 1;

        audioSource = gameObject.GetComponent<AudioSource> ();
        audioSource.loop = true;
        audioSource.volume = CommonParameter.bgmVolume;
        audioSource.Play ();

        SE_OK.audio.volume = CommonParameter.seVolume;

        CameraFade.StartAlphaFade (Color.black, true, 2.0f, 0.0f);
        
        // GameObject.Find returns only active objects, so every lookup must come before the
        // SetActive(false) calls below; after them, the hidden objects would be returned as null.
        CHAR_MINI_REIMU = GameObject.Find ("char_mini_reimu");
        CHAR_MINI_REIMU_FRONT = GameObject.Find ("char_mini_reimu_front");
        CHAR_MINI_MARISA = GameObject.Find ("char_mini_marisa");
        CHAR_MINI_MARISA_FRONT = GameObject.Find ("char_mini_marisa_front");
        CHAR_MINI_YOUMU = GameObject.Find ("char_mini_youmu");
        CHAR_MINI_YOUMU_FRONT = GameObject.Find ("char_mini_youmu_front");
        CHAR_MINI_SAKUYA = GameObject.Find ("char_mini_sakuya");
        CHAR_MINI_SAKUYA_FRONT = GameObject.Find ("char_mini_sakuya_front");

        OBJE_AREA1 = GameObject.Find ("obje_area1");

        Guide0 = GameObject.Find ("map_operation_guide_0");
        Guide1 = GameObject.Find ("map_operation_guide_1");

        OBJE_AREA1.SetActive (false);
        Guide1.SetActive (false);

        // 現在のスタートタイル用キャラのみ表示
        CHAR_MINI_REIMU_FRONT.SetActive (false);
        CHAR_MINI_MARISA_FRONT.SetActive (false);
        CHAR_MINI_YOUMU_FRONT.SetActive (false);
        CHAR_MINI_SAKUYA_FRONT.SetActive (false);

        // The value must match one of the four enum cases; for any other value both ACTIVE_CHAR
        // fields stay null and the SetActive call after the chain throws.
        currentCharacter = Common.getCurrentCharacter ();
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

        // GetKeyDown is true only on the frame the key goes down, so holding Z counts as one
        // press.
        if (Input.GetKeyDown (KeyCode.Z)) {
            ZKeyProcess ();
        }

        // シーン遷移フラグがtrueになったらn秒後にシーン遷移（SE並びにエフェクト再生のマージン）
        if (isSceneChanging) {
            // This countdown runs alongside the fade delegate in ChangeNextScene, which also loads
            // nextSceneName. At 60 frames per second, about 300 frames of deltaTime take it from 5
            // to 0.
            waitChangeTime -= Time.deltaTime;
            if (waitChangeTime <= 0) {
                Application.LoadLevel (nextSceneName);
                waitChangeTime = 5;
            }
        }
    }

    void ZKeyProcess () {
        if (!isAnimationsMoving) {
            isAnimationsMoving = true;
        } else {
            return;
        }

        if (!hasMoved) {
            // エリア移動演出
            ACTIVE_CHAR_FRONT.SetActive (false);
            Guide0.SetActive (false);

            // SendMessage calls a method named AreaMove1 on the components of ACTIVE_CHAR; with
            // the default options, Unity logs an error if no component has one.
            ACTIVE_CHAR.SendMessage ("AreaMove1");
            
            // The coroutine runs over later frames, so this method returns at once while
            // isAnimationsMoving stays true.
            StartCoroutine (AreaMoveProduce1 ());
        } else {
            ChangeNextScene ();
        }
    }

    /// <summary>
    /// Fixed timeline, independent of how long the character's own move takes: cloud and Arrive at
    /// 3.6 s, area and guide at 4.0 s.
    /// </summary>
    IEnumerator AreaMoveProduce1 () {

        yield return new WaitForSeconds(3.6f);

        // Places a new cloud copy at (85, 150, 1) each time it runs.
        Instantiate(cloudObj, cloudPosition, Quaternion.identity);
        SUB_TATIE.SendMessage ("Arrive");

        yield return new WaitForSeconds(0.4f);

        OBJE_AREA1.SetActive (true);
        Guide1.SetActive (true);

        // Both flags change in the same frame with no yield between them, so no Z press can see
        // the move as finished before hasMoved is true.
        isAnimationsMoving = false;
        hasMoved = true;
    }
    
    void ChangeNextScene () {
        if (!isSceneChanging) {
            isSceneChanging = true;
        } else {
            return;
        }

        SE_OK.audio.Play ();

        // Passes fadeOutSecond (2 by default) as the fade length, along with a delegate that loads
        // nextSceneName.
        CameraFade.StartAlphaFade(
            Color.black,
            false,
            fadeOutSecond,
            0.0f,
            delegate(){ Application.LoadLevel(nextSceneName);}
        );
    }
}
