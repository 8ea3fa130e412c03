/*
 * Plays the end credits by creating one prefab per credit entry at fixed frame counts, then moves
 * to sceneName. timer counts Update calls, not seconds, so the schedule follows the frame rate: at
 * 60 frames per second the first gap of 200 frames lasts about 3.3 seconds. The change of scene
 * starts by itself at frame 9300, or earlier when Z is pressed. Both paths set isSceneMoving,
 * which blocks a second trigger and starts a five-second countdown that loads the scene directly.
 */
using UnityEngine;

public class EndCreditsManager : MonoBehaviour {
	
	//BGM용 AudioSource
	private AudioSource audioSource;
	/// <summary>
	/// Played only when the credits are skipped with Z.
	/// </summary>
	public GameObject SE_OK;
	//!!!フェード用の設定!!!
	public string sceneName;
	public float fadeOutSecond;
	//シーン遷移中
	private bool isSceneMoving = false;
	//!!!スクリプト用の設定!!!
	//スタッフ
	public GameObject STAFF;
	/// <summary>
	/// Each entry prefab is created once at its scheduled frame; MEMBER3 is the only one created
	/// twice, at 850 and 1200.
	/// </summary>
	public GameObject GRAFIC;
	public GameObject MEMBER1;
	public GameObject PROGRAM;
	public GameObject MEMBER2;
	public GameObject MEMBER3;
	public GameObject STORY;
	public GameObject SPECIAL_THANKS;
	public GameObject STORYSUPERVISOR;
	public GameObject STORYSUPERVISOR1;
	public GameObject MUSIC;
	public GameObject MUSIC1;
	public GameObject MUSIC2;
	public GameObject MUSIC4;
	public GameObject MUSIC5;
	public GameObject MUSIC6;
	public GameObject MUSIC7;
	public GameObject MUSIC8;
	public GameObject MUSIC9;
	public GameObject MUSIC10;
	public GameObject MUSIC11;
	public GameObject MUSIC12;
	public GameObject MUSIC13;
	public GameObject SOUNDEFFECT;
	public GameObject SOUNDEFFECT1;
	public GameObject SOUNDEFFECT2;
	public GameObject SOUNDEFFECT3;
	public GameObject BACKGROUND_IMAGE;
	public GameObject BG1;
	public GameObject BG2;
	public GameObject BG3;
	public GameObject BG4;
	public GameObject BG5;
	public GameObject BG6;
	public GameObject BG7;
	public GameObject BG8;
	public GameObject BG9;
	public GameObject FONT;
	public GameObject FONT1;
	public GameObject FONT2;
	public GameObject FONT3;
	public GameObject FONT4;
	public GameObject ORIGIN;
	public GameObject OR1;
	public GameObject PRODUCT;
	public GameObject PD1;

	//시간 타이밍
	private int timer;
	/// <summary>
	/// Seconds left before the fallback load once a scene change has begun; it is reset to 5 after
	/// each load call.
	/// </summary>
	private float waitChangeTime = 5f;
	
	//Use this for initialization
	void Start () {
		//오디오 초기화
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play();
		SE_OK.GetComponent<AudioSource>().volume = CommonParameter.seVolume;


		//스크립트용 설정
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		//스크립트 전개 개시
		switch( timer ){
		// Each case matches one exact frame, and every entry appears at (0.5, 0, 0) with no
		// rotation. Gaps are mostly 150 to 200 frames, with longer pauses such as the 300 frames
		// before SPECIAL_THANKS.
		case 0:
			Instantiate (STAFF, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 200:
			Instantiate (GRAFIC, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 350:
			Instantiate (MEMBER1, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 550:
			Instantiate (PROGRAM, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 700:
			Instantiate (MEMBER2, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 850:
			Instantiate (MEMBER3, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 1050:
			Instantiate (STORY, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 1200:
			Instantiate (MEMBER3, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 1500:
			Instantiate (SPECIAL_THANKS, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 1700:
			Instantiate (STORYSUPERVISOR, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 1860:
			Instantiate (STORYSUPERVISOR1, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 2060:
			Instantiate (MUSIC, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 2220:
			Instantiate (MUSIC1, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 2380:
			Instantiate (MUSIC2, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 2540:
			Instantiate (MUSIC4, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 2700:
			Instantiate (MUSIC5, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 2860:
			Instantiate (MUSIC6, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 3020:
			Instantiate (MUSIC7, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 3180:
			Instantiate (MUSIC8, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 3340:
			Instantiate (MUSIC9, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 3500:
			Instantiate (MUSIC10, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 3660:
			Instantiate (MUSIC11, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 3820:
			Instantiate (MUSIC12, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 3980:
			Instantiate (MUSIC13, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 4210:
			Instantiate (SOUNDEFFECT, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 4360:
			Instantiate (SOUNDEFFECT1, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 4510:
			Instantiate (SOUNDEFFECT2, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 4660:
			Instantiate (SOUNDEFFECT3, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 4875:
			Instantiate (BACKGROUND_IMAGE, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 5040:
			Instantiate (BG1, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 5205:
			Instantiate (BG2, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 5370:
			Instantiate (BG3, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 5535:
			Instantiate (BG4, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 5700:
			Instantiate (BG5, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 5865:
			Instantiate (BG6, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 6030:
			Instantiate (BG7, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 6195:
			Instantiate (BG8, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 6360:
			Instantiate (BG9, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 6560:
			Instantiate (FONT, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 6710:
			Instantiate (FONT1, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 6860:
			Instantiate (FONT2, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 7010:
			Instantiate (FONT3, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 7160:
			Instantiate (FONT4, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 7410:
			Instantiate (ORIGIN, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 7560:
			Instantiate (OR1, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 7860:
			Instantiate (PRODUCT, new Vector3(0.5f,0,0), Quaternion.identity);
			break;
		case 8010:
			Instantiate (PD1, new Vector3(0.5f,0,0), Quaternion.identity);
			break;

			
		}


		// Starts the exit by itself well after the last entry at 8010; the flag check stops it
		// from firing if Z already began the change.
		if (timer == 9300 && !isSceneMoving) {
				isSceneMoving = true;
				ChangeScene ();
		}

		
		//스킵
		if (Input.GetKeyDown (KeyCode.Z)) {
			// Once a change is under way, a further Z press returns early, which skips the
			// countdown and the timer increment for that frame.
			if (!isSceneMoving) {
				isSceneMoving = true;
				SE_OK.GetComponent<AudioSource>().Play();
				ChangeScene ();
			} else {
				return;
			}
		}
		
		//씬이동 허가
		if (isSceneMoving) {
			// If this component is still running five seconds after the change began, the scene is
			// loaded directly.
			waitChangeTime -= Time.deltaTime;
			if(waitChangeTime <= 0f){
				Application.LoadLevel (sceneName);	
				waitChangeTime = 5f;
			}
		}


		// Incremented after all checks, so the first Update handles frame 0 and creates STAFF.
		timer ++;
	}
	/// <summary>
	/// Plays no sound itself: the Z branch plays SE_OK first, while the exit at frame 9300 is
	/// silent.
	/// </summary>
	private void ChangeScene()
	{
		//フェードアウトしつつシーン遷移
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.0f, () => { Application.LoadLevel(sceneName); });
	}
}
