/*
 * Runs one stage scene as a per-frame state machine: Update checks a set of boolean phase flags
 * (start scenario, boss cut-in sequence, start countdown, play, game over, clear, time-up, next
 * spell card, boss-area clear, end scenarios) and calls the matching method, and most of these
 * methods count down their own timer field and then flip flags to hand control to the next phase.
 * The stage kind is read once in init from the loaded scene name, and that kind decides the cut-in
 * counts, the end scenario and the next scene. During play it polls static request flags on
 * CommonControl to play sounds and spawn cut-ins, and it keeps the HUD texts current. Static
 * fields such as moveEnemy, isSuper, canSuper, canShot, skipScenario and the spell index are
 * shared with other scripts and survive scene reloads.
 */
using UnityEngine;
using System.Collections;

public class StageControl : MonoBehaviour {

	private const float  WAIT_SECOND = 2.0f;
	/// <summary>
	/// Seconds to wait after game over is chosen on the continue screen before the Title scene
	/// loads; it is copied into selectedGameOverTime.
	/// </summary>
	private const float  GAMEOVER_SE_TIME = 5.0f;
	/// <summary>
	/// Delay after losing a life, with lives still left, before the same scene is reloaded.
	/// </summary>
	private const float  LOSE_SE_TIME	= 0.5f;
	/// <summary>
	/// Length of the second, third and fourth steps of the boss cut-in sequence;
	/// WAIT_CUTIN_TIME_FIRST times the first step, whose end spawns the spell card.
	/// </summary>
	private const float  WAIT_CUTIN_TIME = 1.0f;
	private const float  WAIT_BOSS_START_TIME = 5.0f;
	private const float  WAIT_CUTIN_TIME_FIRST = 2.0f;
	/// <summary>
	/// Delay between a thunder strike's sound and visuals and the hit objects spawned on the
	/// enemies.
	/// </summary>
	private const float  THUNDER_WAIT = 0.5f;

	/// <summary>
	/// BGM, general sound-effect and countdown sources; init takes them from this object's
	/// AudioSource components by position: the first, the second-last and the last.
	/// </summary>
	private AudioSource audioSource;
	private AudioSource audioSourceSe;
	private AudioSource audioSourceCountDownSe;
	
	public AudioClip playingBgm;
	public AudioClip gameoverBgm;
	/// <summary>
	/// Indexed by the current character value, so that value must be 0 to 3; Youmu's super mode
	/// plays youmuBombSe instead.
	/// </summary>
	public AudioClip[] shotSe = new AudioClip[4];
	public AudioClip pangSe;
	public AudioClip loseSe;
	public AudioClip powerUpSe;
	public AudioClip thunderSe;
	public AudioClip maspaSe;
	public AudioClip youmuBombSe;
	public AudioClip winSe;
	public AudioClip spellSe;
	public AudioClip cloudSe;
	public AudioClip extendSe;
	public AudioClip countDownSe;
	public AudioClip sukimaSe;
	public AudioClip bakuhatsuSe;
	public AudioClip daijaSe;
	public AudioClip mokouShotSe;
	public AudioClip sukimaChenSe;
	
	GameObject comboObj;
	GameObject pausableObj;
	public GameObject thunderObj;
	public GameObject thunderHitObj;
	private GameObject kedamaRasenObj;
	
	/// <summary>
	/// Static so other scripts read it directly: it is false until a boss area starts play, and
	/// false again while the bosses are repositioned between spell cards.
	/// </summary>
	public static bool moveEnemy;
	/// <summary>
	/// Only cleared in this class; while true it raises the BGM pitch to 1.2 and drains superTime,
	/// and for Sakuya it also freezes the stage timer and holds back Iku and thunder requests.
	/// </summary>
	public static bool isSuper;
	
	/// <summary>
	/// Super-mode length in seconds per character, indexed by the character value; it is reloaded
	/// into superTime whenever super ends or a spell card is cleared.
	/// </summary>
	private float[] MAX_SUPER_TIME = new float[]{10.0f,3.0f,10.0f,3.0f};
	/// <summary>
	/// Static so it survives the reload after a life is lost on a stage whose name ends in 5;
	/// scenarioStartPlaying then skips the start scenario once and clears the flag.
	/// </summary>
	static private bool skipScenario;
	
	/// <summary>
	/// Remaining stage seconds, set in the Inspector; defTime keeps the starting value so each new
	/// boss spell card gets a fresh timer.
	/// </summary>
	public float time;
	private float defTime;
	
	/// <summary>
	/// A negative value means no thunder hit is pending; a thunder request sets it to THUNDER_WAIT
	/// and playing counts it down.
	/// </summary>
	private float thunderWait = -1.0f;
	private float superTime;
	/// <summary>
	/// These phase timers count down by Time.deltaTime and mostly reset only on a scene reload;
	/// initNextSpell refills the cut-in timers, and waitPreScenarioTime is reset after the start
	/// scenario.
	/// </summary>
	private float waitClearTime = 3.0f;
	private float waitStartTime = 4.0f;
	/// <summary>
	/// Fallback delay before Update loads nextScene itself, alongside the fade callback set up in
	/// ChangeScene.
	/// </summary>
	private float waitChangeTime = 7.0f;
	private float selectedGameOverTime = GAMEOVER_SE_TIME;
	private float loseTime = LOSE_SE_TIME;
	private float gameoverWaitTime = 2f;
	private float waitTimeUpTime = 3.0f;
	private float waitCutInTime = WAIT_CUTIN_TIME_FIRST;
	private float waitCutInTimeSecond = WAIT_CUTIN_TIME;
	private float waitCutInTimeThird = WAIT_CUTIN_TIME;
	private float waitCutInTimeForth = WAIT_CUTIN_TIME;
	private float waitCutInTimeFifth = 4.0f;
	private float waitCountDownSeCount = 1.0f;
	private float waitPreScenarioTime = 3.0f;
	private float waitCutInTimeEx3 = 2.0f;
	
	private string nextScene = string.Empty;
	
	private int countDownSePlayCount = 0;
	
	/// <summary>
	/// Phase flags polled by Update; several may be set at once, and every set one runs each frame
	/// in Update's fixed order.
	/// </summary>
	private bool isGameStarting = true;
	private bool isPlaying = false;
	private bool isGameovered = false;
	private bool isGameCleared = false;
	private bool selectedContinue = true;
	private bool clearOneTimeEnded;
	private bool isSceneChanging;
	private bool isStartScenario = false;
	private bool isEndScenario = false;
	private bool isEnd1Scenario = false;
	private bool isEnd2Scenario =false;
	private bool continueOneTimeEnded = false;
	/// <summary>
	/// Set when Z is pressed on the continue screen, so the choice is acted on from the next frame
	/// and further input is ignored.
	/// </summary>
	private bool pressedReturnKey = false;
	private bool isTimeUp = false;
	private bool timeUpOneTimeEnded = false;
	private bool isSceneChangingSecond = false;
	private bool isBossArea = false;
	private bool isBossStarting = false;
	private bool isNextSpell = false;
	/// <summary>
	/// Each of these flags makes its cut-in step's one-off actions run on a single frame while that
	/// step's timer keeps counting.
	/// </summary>
	private bool cutInOneTimeEnded = false;
	private bool cutInOneTimeEndedSecond = false;
	private bool cutInOneTimeEndedThird = false;
	private bool cutInOneTimeEndedForth = false;
	private bool cutInOneTimeEndedFifth = false;
	private bool isBossAreaCleared = false;
	
	private bool ex3specainit = false;
	private bool ex5specainit = false;
	
	private bool isSakuyaPauser;
	
	/// <summary>
	/// Static gates for other scripts: they are cleared while the bosses move between spell cards
	/// or after the boss area, and set again when play starts.
	/// </summary>
	public static bool canSuper = true;
	public static bool canShot = true;
	
	/// <summary>
	/// Indexed by the character value; gameclear spawns the matching entry at the player's
	/// position.
	/// </summary>
	public GameObject[] playerClearObj = new GameObject[4];
	/// <summary>
	/// Filled in init from objects named cutInPicts1, cutInPicts2 and so on for its whole length;
	/// the entry for the current spell index is shown during the last cut-in step.
	/// </summary>
	public GameObject[] cutInAfterObj = new GameObject[3];
	
	private GameObject playerObject;
	private GameObject otherObject1;
	private GameObject otherObject2;
	private GameObject gameStartObj;
	private GameObject[] allEnemyObject;
	private GameObject shotMiddleObj;
	private GameObject shotHighObj;
	private GameObject shotSuperObj;
	private GameObject continueObj;
	private GameObject starObj;
	private GameObject gameoverObj;
	private GameObject gameClearObj;
	private GameObject timeUpObj;
	private GameObject pangAllObj;
	private GameObject bossObj;
	private GameObject keineObj;
	/// <summary>
	/// Sized from the scene name in init and filled from objects named CutIn1 and so on, only in
	/// boss areas; indexed by nowBossSpellCardNum when a spell card begins.
	/// </summary>
	private GameObject[] cutInObj;
	
	public GameObject bossOjamaObj_R;
	public GameObject bossOjamaObj_L;
	
	public GameObject cloudObj;
	
	private GameObject pauseObj;
	
	public GameObject orinObj;
	public GameObject ikuThunder;
	private GameObject nowCutin;
	
	public GameObject marisaSpeca;
	public GameObject reimuSpeca;
	public GameObject sakuyaSpeca;
	public GameObject youmuSpeca;
	
	public GameObject prefScenarioStartObj;
	public GameObject prefScenarioEndObj;
	public GameObject prefScenarioEnd1Obj;
	public GameObject prefScenarioEnd2Obj;
	
	private GameObject scenarioStartObj;
	private GameObject initScriptStartObj;
	private GameObject scenarioEndObj;
	private GameObject initScriptEndObj;
	private GameObject scenarioEnd1Obj;
	private GameObject initScriptEnd1Obj;
	private GameObject scenarioEnd2Obj;
	private GameObject initScriptEnd2Obj;
	
	private GameObject textsObj;
	
	public GUIText timeGuiText;
	public GUIText lifeGuiText;
	public GUIText bombGuiText;
	public GUIText scoreGuiText;
	public GUIText waitTimeGuiText;
	public GUIText areaStartGuiText;
	public GUIText areaClearGuiText;
	public GUIText stageGuiText;
	/// <summary>
	/// Countdown text for each spell card, matched to cutInAfterObj by the same index.
	/// </summary>
	public GUIText[] waitCutInTimeGuiText = new GUIText[3];
	
	/// <summary>
	/// The number of entries sets how many spell cards the stage has; the stage or boss area clears
	/// once the spell index reaches this length.
	/// </summary>
	public GameObject[] bossSpellCard;
	/// <summary>
	/// Static index of the current spell card; init resets it to 0 only for boss and EX stages, and
	/// it advances each time the clear condition in playing is met.
	/// </summary>
	static private int nowBossSpellCardNum;
	
	private GameObject player;
	private GameObject[] enemy;

	/// <summary>
	/// Continue count copied from CommonControl in init and passed to the EX save data.
	/// </summary>
	public int isContinue;
	
	private bool isEx;
	private bool isEx1;
	private bool isEx2;
	private bool isEx3;
	private bool isEx52;
	private bool isEx61;
	private bool isEx62;
	private bool playEndScenario;
	
	private int nowCharacter;
	
	/// <summary>
	/// Tracks the Escape pause toggle; while it is true playing returns at once, so the timer, the
	/// super drain and the request polling all stop.
	/// </summary>
	private bool isPauser;
	
	private bool bossClearOneTimeEnded;
	private float bossFadeWaitTime = 3f;

	/// <summary>
	/// pausableObj becomes the parent of most effects this class spawns, and its Pausable component
	/// is told about objects spawned during Sakuya's super.
	/// </summary>
	private void Start () {
		CameraFade.StartAlphaFade( Color.black, true, 2f, 0f );
		pausableObj = GameObject.Find("PausableObject");
		init();
	}
	
	private void init () {
		// The stage kind comes from the scene name: a name starting with EX sets isEx, and an EX
		// name ending in 1 or 2 also sets isEx1 or isEx2, so EX5-2 sets isEx, isEx2 and isEx52.
		if (Application.loadedLevelName.StartsWith("EX")){
			isEx = true;
			if (Application.loadedLevelName.EndsWith("1")){
				isEx1 = true;
			}
			else if (Application.loadedLevelName.EndsWith("2")){
				isEx2 = true;
			}
		}
		if (Application.loadedLevelName.StartsWith("EX3")){
			isEx3 = true;
		}
		if (Application.loadedLevelName.StartsWith("EX5-2")){
			isEx52 = true;
		}
		if (Application.loadedLevelName.StartsWith("EX6-1")){
			isEx61 = true;
			// The spiral object is hidden here and shown again at the third step of the boss
			// cut-in sequence.
			kedamaRasenObj = GameObject.Find("Kedama_rasen1");
			kedamaRasenObj.SetActive(false);
		}
		if (Application.loadedLevelName.StartsWith("EX6-2")){
			isEx62 = true;
		}
		
		// Names ending in 5 and all EX stages are boss areas: they skip the normal start countdown
		// and begin with the start scenario, then the boss cut-in sequence from spell card 0.
		if (Application.loadedLevelName.EndsWith("5") || isEx){
			isBossArea = true;
			isBossStarting = false;
			isGameStarting = false;
			isStartScenario = true;
			nowBossSpellCardNum = 0;
		}else{
			// Ordinary stages clear the static skip flag, so it cannot carry over into a later
			// boss area.
			skipScenario = false;
		}
		
		// Cut-in slots per stage are 5 for 5-5, 2 for EX3 and EX5-2 (slot 1 is their mid-stage
		// spell cut-in), 1 for other EX stages and 3 otherwise; the count must cover every spell
		// index used with cutInObj.
		if (Application.loadedLevelName == "5-5"){
			cutInObj = new GameObject[5];
		}else if (isEx3 || isEx52){
			cutInObj = new GameObject[2];
		}else if (isEx){
			cutInObj = new GameObject[1];
		}else{
			cutInObj = new GameObject[3];
		}
		
		
		nowCharacter = Common.getCurrentCharacter();
		
		timeGuiText.text = time.ToString("f0");
		
		// Life can be negative, since the game-over check is getLife() < 0, so the HUD shows 0 in
		// that case.
		if (CommonControl.getLife() < 0){
			lifeGuiText.text = "0";
		}else{
			lifeGuiText.text = CommonControl.getLife().ToString();
		}
		bombGuiText.text = CommonControl.getBomb().ToString();
		scoreGuiText.text = CommonControl.getScore().ToString();
		isContinue = CommonControl.getContinue();
		
		//combo
		comboObj = GameObject.Find("combo");
		
		// Each area text is a fixed prefix followed by the scene name.
		areaStartGuiText.text = "エリア " + Application.loadedLevelName;
		areaClearGuiText.text = "エリア " + Application.loadedLevelName;
		stageGuiText.text = Application.loadedLevelName;
		
		// Keeps only the chosen character's back-view object as playerObject and hides the other
		// three character objects; the default case uses the Reimu setup.
		switch (nowCharacter){
		case Common.REIMU:
			playerObject = GameObject.Find("Reimu_Back");
			otherObject1 = GameObject.Find("Marisa");
			otherObject1.SetActive(false);
			otherObject2 = GameObject.Find("Youmu");
			otherObject2.SetActive(false);
			otherObject2 = GameObject.Find("Sakuya");
			otherObject2.SetActive(false);
			superTime = MAX_SUPER_TIME[nowCharacter];
			break;
		case Common.MARISA:
			playerObject = GameObject.Find("Marisa_Back");
			otherObject1 = GameObject.Find("Reimu");
			otherObject1.SetActive(false);
			otherObject2 = GameObject.Find("Youmu");
			otherObject2.SetActive(false);
			otherObject2 = GameObject.Find("Sakuya");
			otherObject2.SetActive(false);
			superTime = MAX_SUPER_TIME[nowCharacter];
			break;
		case Common.YOUMU:
			playerObject = GameObject.Find("Youmu_Back");
			otherObject1 = GameObject.Find("Reimu");
			otherObject1.SetActive(false);
			otherObject2 = GameObject.Find("Marisa");
			otherObject2.SetActive(false);
			otherObject2 = GameObject.Find("Sakuya");
			otherObject2.SetActive(false);
			superTime = MAX_SUPER_TIME[nowCharacter];
			break;
		case Common.SAKUYA:
			playerObject = GameObject.Find("Sakuya_Back");
			otherObject1 = GameObject.Find("Reimu");
			otherObject1.SetActive(false);
			otherObject2 = GameObject.Find("Marisa");
			otherObject2.SetActive(false);
			otherObject2 = GameObject.Find("Youmu");
			otherObject2.SetActive(false);
			superTime = MAX_SUPER_TIME[nowCharacter];
			break;
		default:
			playerObject = GameObject.Find("Reimu_Back");
			otherObject1 = GameObject.Find("Marisa");
			otherObject1.SetActive(false);
			otherObject2 = GameObject.Find("Youmu");
			otherObject2.SetActive(false);
			otherObject2 = GameObject.Find("Sakuya");
			otherObject2.SetActive(false);
			superTime = MAX_SUPER_TIME[nowCharacter];
			break;
		}
		
		gameStartObj = GameObject.Find("gameStartPicts");
		pauseObj = GameObject.Find("PausePicts");
		pauseObj.SetActive(false);
		
		starObj = GameObject.Find("star");
		continueObj = GameObject.Find("continuePicts");
		continueObj.SetActive(false);
		gameoverObj = GameObject.Find("gameoverPicts");
		gameoverObj.SetActive(false);
		gameClearObj = GameObject.Find("gameClearPicts");
		gameClearObj.SetActive(false);
		timeUpObj = GameObject.Find("timeUpPicts");
		timeUpObj.SetActive(false);
		pangAllObj = GameObject.Find("pangallkedama");
		if (pangAllObj != null)
			pangAllObj.SetActive(false);
		
		// Each cutInPicts object is deactivated right after its lookup, so all of them must exist
		// in the scene; pangAllObj is the only lookup here that is checked for absence.
		for (int i = 0;i < cutInAfterObj.Length;i++){
			cutInAfterObj[i] = GameObject.Find("cutInPicts" + (i+1));
			cutInAfterObj[i].SetActive(false);
		}
		if (isBossArea){
			bossObj = GameObject.Find("Boss");
			for (int i = 0;i < cutInObj.Length;i++){
				cutInObj[i] = GameObject.Find("CutIn" + (i+1)); 
				cutInObj[i].SetActive(false);
			}
		}
		// keineObj is looked up only for EX3 second turns; the EX3 code in playing and in EX3Speca
		// uses keineObj when isEx2 is set and bossObj otherwise.
		if (isEx3 && isEx2){
			keineObj = GameObject.Find("Keine");
		}
		defTime = time;
		
		//全ての敵を動きを止める
		allEnemyObject = GameObject.FindGameObjectsWithTag("Enemy");
		// In ordinary stages the enemies stay kinematic until gameStarting releases them; boss
		// areas use the moveEnemy flag instead.
		for (int i = 0;i < allEnemyObject.Length;i++){
			allEnemyObject[i].rigidbody2D.isKinematic = true;
		}
		// The player's Character script stays off until the start countdown ends.
		playerObject.GetComponent<Character>().enabled = false;
		
		
		// Roles go by position: the first source loops the BGM, the second-last plays effects, and
		// the last plays the countdown beep, which gets its own pitch change; with fewer than
		// three sources the roles share one source.
		AudioSource[] sources = gameObject.GetComponents<AudioSource>();
		audioSource = sources[0];
		audioSource.clip = playingBgm;
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play();
		
		audioSourceSe = sources[sources.Length-2];
		audioSourceSe.volume = CommonParameter.seVolume;
		
		audioSourceCountDownSe = sources[sources.Length -1];
		audioSourceCountDownSe.volume = CommonParameter.seVolume;
		
		// Clears sound requests left in the static CommonControl flags from an earlier scene, so
		// none of them plays on the first frame of play.
		CommonControl.doPlayPangSe = false;
		CommonControl.doPlayShotSe = false;
		CommonControl.doPlayLoseSe = false;
		CommonControl.doPlayPowerUpSe = false;
		CommonControl.doPlayMaspaSe = false;
		CommonControl.doPlayThunderSe = false;
		CommonControl.doPlaySukimaSe = false;
		CommonControl.doPlayBakuhatsuSe = false;
		CommonControl.doPlayDaijaSe = false;
		CommonControl.doPlayMokouShotSe = false;
		CommonControl.doPlaySukimaChenSe = false;
		
		moveEnemy = false;
		isSuper = false;
		
		shotMiddleObj = GameObject.Find("MIDDLE");
		shotHighObj = GameObject.Find("HIGH");
		shotSuperObj = GameObject.Find("SUPER");
		
		// Sets the shot-level objects from the carried-over power before play starts.
		changePower();
		
		textsObj = GameObject.Find("Texts");
	}
	
	private void Update () {
		
		// Escape toggles pause only during play; visible HUD texts are dimmed to alpha 0.1 and
		// restored to 1, while texts at alpha 0 stay hidden.
		if (isPlaying && Input.GetKeyDown(KeyCode.Escape)){
			if (isPauser){
				foreach(Transform child in textsObj.transform){
					if (child.GetComponent<GUIText>().color.a > 0){
						child.GetComponent<GUIText>().color = new Color(child.GetComponent<GUIText>().color.r, child.GetComponent<GUIText>().color.g,child.GetComponent<GUIText>().color.b,1.0f);
					}
				}
				pauseObj.SetActive(false);
				Pauser.Resume();
				
			}else{
				foreach(Transform child in textsObj.transform){
					if (child.GetComponent<GUIText>().color.a > 0){
						child.GetComponent<GUIText>().color = new Color(child.GetComponent<GUIText>().color.r, child.GetComponent<GUIText>().color.g,child.GetComponent<GUIText>().color.b,0.1f);
					}
				}
				pauseObj.SetActive(true);
				Pauser.Pause();
			}
			
			isPauser = !isPauser;
		}
		
		scoreGuiText.text = CommonControl.getScore().ToString();
		
		//1up鳴らしてくれないから
		if (CommonControl.doPlayExtendSe){
			CommonControl.doPlayExtendSe = false;
			playExtendSe();
		}
		
		// Once ChangeScene is called, all phase handling stops; after waitChangeTime (7 s) Update
		// loads nextScene itself, and isSceneChangingSecond limits that to one call.
		if (isSceneChanging){
			waitChangeTime -= Time.deltaTime;
			if(waitChangeTime <= 0 && !isSceneChangingSecond){
				Application.LoadLevel(nextScene);
				isSceneChangingSecond = true;
			}
		}else{
		
			// Each scenario prefab is instantiated inactive on the first frame its flag is set,
			// and the matching method activates it after the pre-scenario wait.
			if (isStartScenario){
				if (scenarioStartObj == null && prefScenarioStartObj != null){
					scenarioStartObj = (GameObject)Instantiate(prefScenarioStartObj, new Vector2(0.0f,0.0f), Quaternion.identity);
					scenarioStartObj.SetActive(false);
				}
				scenarioStartPlaying();
			}
			if (isEndScenario){
				if (scenarioEndObj == null && prefScenarioEndObj != null){
					scenarioEndObj = (GameObject)Instantiate(prefScenarioEndObj, new Vector2(0.0f,0.0f), Quaternion.identity);
					scenarioEndObj.SetActive(false);
				}
				scenarioEndPlaying();
			}
			if (isEnd1Scenario){
				if (scenarioEnd1Obj == null && prefScenarioEnd1Obj != null){
					scenarioEnd1Obj = (GameObject)Instantiate(prefScenarioEnd1Obj, new Vector2(0.0f,0.0f), Quaternion.identity);
					scenarioEnd1Obj.SetActive(false);
				}
				scenarioEnd1Playing();
			}
			if (isEnd2Scenario){
				if (scenarioEnd2Obj == null && prefScenarioEnd2Obj != null){
					scenarioEnd2Obj = (GameObject)Instantiate(prefScenarioEnd2Obj, new Vector2(0.0f,0.0f), Quaternion.identity);
					scenarioEnd2Obj.SetActive(false);
				}
				scenarioEnd2Playing();
			}
			
			// Order matters here: bossAreaStarting sets isGameStarting when its sequence ends, so
			// gameStarting runs in the same frame and, with its wait forced to 0, starts play at
			// once.
			if (isBossStarting){
				bossAreaStarting();
			}
			if (isGameStarting){
				gameStarting();
			}
			if (isPlaying){
				playing();
			}
			if (isGameovered){
				gameover();
			}
			if (isGameCleared){
				gameclear();
			}
			if (isTimeUp){
				timeUp();
			}
			if (isNextSpell){
				nextSpell();
			}
			if (isBossAreaCleared){
				bossAreaClear();
			}
		}
	}
	
	/// <summary>
	/// Two paths load the scene: the fade's completion callback and the Update fallback after
	/// waitChangeTime; Update skips all phase methods while isSceneChanging is true.
	/// </summary>
	private void ChangeScene(string sceneName){
		isSceneChanging = true;
		nextScene = sceneName;
		CameraFade.StartAlphaFade( Color.black, false, 2f, 0f, () => {
			Application.LoadLevel(nextScene);
		});
	}
	
	/// <summary>
	/// Called each frame while isPlaying is set: it advances the timer, handles the EX countdown
	/// and mid-stage cut-ins, checks for death, time-up and clear, then serves the sound and cut-in
	/// requests that other scripts raise through CommonControl flags.
	/// </summary>
	private void playing(){
	
		if (isPauser){
			return;
		}
		
		// While Sakuya is in super mode, the stage timer is frozen.
		if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
		}else{
			time -= Time.deltaTime;
		}
		
		// In EX stages the beep window opens once the shown seconds reach 10; waitCountDownSeCount
		// starts at 1, so the first beep plays one second later and then every second while time
		// stays above 0.
		if (isEx && Mathf.Floor(time) <= 10 && time > 0){
			waitCountDownSeCount -= Time.deltaTime;
			if (waitCountDownSeCount <= 0){
				// During Sakuya's super the counter is not reset, so the held beep plays on the
				// first frame after super ends.
				if (!(Common.getCurrentCharacter() == Common.SAKUYA && isSuper)){
					playCountDownSe();
					waitCountDownSeCount = 1.0f;
				}
			}
		}
		
		//EX3吸血cutIn
		if (isEx3 && Mathf.Floor(time) <= 40 && !ex3specainit){
			// Fires once when the EX3 timer drops to 40 shown seconds; ex3specainit stops it from
			// restarting and also starts the 2-second wait before Keine's sprite changes again.
			StartCoroutine("EX3Speca");
			ex3specainit = true;
		}
		// The same waitCutInTimeEx3 timer serves both turns: the first turn changes the sprite on
		// bossObj and the second on keineObj.
		if (ex3specainit && waitCutInTimeEx3 > 0.0f && isEx1){
			waitCutInTimeEx3 -= Time.deltaTime;
			if (waitCutInTimeEx3 <= 0){
				bossObj.GetComponent<Keine>().changeKimoSprite();
			}
		}
		if (ex3specainit && waitCutInTimeEx3 > 0.0f && isEx2){
			waitCutInTimeEx3 -= Time.deltaTime;
			if (waitCutInTimeEx3 <= 0){
				keineObj.GetComponent<Keine>().changeKimoSprite();
			}
		}
		
		//EX5-2吸血cutIn
		if (isEx52 && Mathf.Floor(time) <= 40 && !ex5specainit){
			// EX5-2 shows its second cut-in at 40 seconds as EX3 does, but afterwards it only
			// counts the shared timer down.
			StartCoroutine("EX5Speca");
			ex5specainit = true;
		}
		if (ex5specainit && waitCutInTimeEx3 > 0.0f && isEx2){
			waitCutInTimeEx3 -= Time.deltaTime;
		
		}
		
		//EX2は時間に泡
		if (time <= 0 && isEx2){
			// pangAllObj was hidden in init if it was found; EX second turns show it once time has
			// run out.
			pangAllObj.SetActive(true);
		}
		
		//時間差待ち
		if (thunderWait >= 0){
		
			// thunderWait counts down from THUNDER_WAIT; at zero it returns to -1, and a hit
			// object with alpha 0 is spawned at every enemy present at that moment.
			thunderWait -= Time.deltaTime;
			if (thunderWait <= 0){
			
				thunderWait = -1;
			
				GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag("Enemy");
				
				
				for (int i = 0; i < enemyObjs.Length;i++){
					GameObject obj = (GameObject)Instantiate(thunderHitObj, enemyObjs[i].transform.position, Quaternion.identity);
					obj.transform.parent = pausableObj.transform;
					obj.GetComponent<SpriteRenderer>().color = new Color(obj.GetComponent<SpriteRenderer>().color.r,obj.GetComponent<SpriteRenderer>().color.g,obj.GetComponent<SpriteRenderer>().color.b,0);
					if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
						pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(obj);
					}
				}
				
			}
		}
		
		// The shown time stops at 0, but the value itself can go negative, and the time-up and EX
		// checks below rely on that.
		if (Mathf.Floor(time) >= 0){
			timeGuiText.text = Mathf.Floor(time).ToString("f0");
		}
		scoreGuiText.text = CommonControl.getScore().ToString();
		
		// Death is detected when no object tagged Player remains: a life is taken, a bomb is given
		// if none are left, and gameover then chooses between a retry and the continue screen.
		int playerCnt = GameObject.FindGameObjectsWithTag("Player").Length;
		if (playerCnt <= 0){
		
			CommonControl.lifeDecrement();
			if (CommonControl.getBomb() <= 0){ 
				CommonControl.bombIncrement();
			}
			isGameovered = true;
			isPlaying = false;
			isSuper = false;
			
			audioSource.pitch = 1.0f;
			
			changePower();
			
		}
		
		//時間切れ
		if (time <= 0 && !isEx){
			CommonControl.lifeDecrement();
			if (CommonControl.getBomb() <= 0){
				CommonControl.bombIncrement();
			}
			isTimeUp = true;
			isPlaying = false;
			isSuper = false;
			audioSource.pitch = 1.0f;
			changePower();
			
			comboObj.GetComponent<Combo>().resetCombo();
			
			//1up鳴らしてくれないから
			if (CommonControl.doPlayExtendSe){
				CommonControl.doPlayExtendSe = false;
				playExtendSe();
			}
		}
		
		int enemyCnt = GameObject.FindGameObjectsWithTag("Enemy").Length;
		// The clear test depends on the stage kind: ordinary stages clear when no enemies remain,
		// EX first turns when time runs out, and EX second turns only when both hold.
		if ((enemyCnt <= 0 && !isEx) || (time <= 0 && isEx1) || (enemyCnt <= 0 && time <= 0 && isEx2)){
		
			if (isEx1){
				// lastThunder strikes every remaining enemy and kills them after THUNDER_WAIT.
				StartCoroutine("lastThunder");
			}
			isSuper = false;
			superTime = MAX_SUPER_TIME[nowCharacter];
			audioSource.pitch = 1.0f;
			changePower();
			GameObject butterflyObj = GameObject.Find("butterfly(Clone)");
			if (butterflyObj != null){
				Destroy(butterflyObj);
			}
			GameObject kaeruObj = GameObject.Find("Sanae_Shot(Clone)");
			if (kaeruObj != null){
				Destroy(kaeruObj);
			}
			if (!isEx){
				// The time bonus is whole seconds times 1000: 37.6 s left gives 37 × 1000 = 37000
				// points.
				CommonControl.scorePlus((int)(Mathf.Floor(time) * 1000));
			}
			
			//1up鳴らしてくれないから
			if (CommonControl.doPlayExtendSe){
				CommonControl.doPlayExtendSe = false;
				playExtendSe();
			}
			if (Application.loadedLevelName == "2-5" || Application.loadedLevelName =="4-5"){
				bossObj.GetComponent<Yuyuko>().doMove(false);
			}
			// The spell index advances before the check, so with three spell cards the third clear
			// makes it 3, equal to the length, and the stage or boss area ends.
			nowBossSpellCardNum += 1;
			if (bossSpellCard.Length <= nowBossSpellCardNum){
				if (isBossArea){
					// Boss areas go through bossAreaClear first, and it sets isGameCleared after
					// the boss fade.
					isBossAreaCleared = true;
					GameObject orinObj = GameObject.Find("orin(Clone)");
					if (orinObj != null){
						Destroy(orinObj);
					}
					GameObject daijaObj = GameObject.Find("daija");
					if (daijaObj != null){
						Destroy(daijaObj);
					}
					GameObject[] leavateinObjs = GameObject.FindGameObjectsWithTag("Leavatein");
					for (int i = 0;i < leavateinObjs.Length;i++){
						Destroy(leavateinObjs[i]);
					}
				}else{
					isGameCleared = true;
				}
				comboObj.GetComponent<Combo>().resetCombo();
				
				//1up鳴らしてくれないから
				if (CommonControl.doPlayExtendSe){
					CommonControl.doPlayExtendSe = false;
					playExtendSe();
				}
				
				GameObject[] shotAllObj = GameObject.FindGameObjectsWithTag("shot");
				for (int i = 0;i < shotAllObj.Length;i++){
					Destroy(shotAllObj[i]);
				}
				shotAllObj = GameObject.FindGameObjectsWithTag("Maspa");
				for (int i = 0;i < shotAllObj.Length;i++){
					Destroy(shotAllObj[i]);
				}
				isPlaying = false;
			}else{
				// The next spell card gets a fresh timer; in 4-5 the second spell card adds three
				// more lengths, so a 60-second defTime becomes 240.
				time = defTime;
				if (Application.loadedLevelName == "4-5" && nowBossSpellCardNum == 1){
					time += defTime*3;
				}
				// nextSpell moves the bosses into place, then hands over to bossAreaStarting for
				// the new spell index.
				isNextSpell = true;
				isPlaying = false;
				GameObject[] shotAllObj = GameObject.FindGameObjectsWithTag("shot");
				for (int i = 0;i < shotAllObj.Length;i++){
					Destroy(shotAllObj[i]);
				}
				shotAllObj = GameObject.FindGameObjectsWithTag("Maspa");
				for (int i = 0;i < shotAllObj.Length;i++){
					Destroy(shotAllObj[i]);
				}
				GameObject[] rengaAllObj = GameObject.FindGameObjectsWithTag("Renga");
				for (int i = 0;i < rengaAllObj.Length;i++){
					// Only Renga-tagged objects whose names contain Bamboo or Kanketsusen are
					// removed; other Renga objects stay.
					if (rengaAllObj[i].name.IndexOf("Bamboo") != -1 || rengaAllObj[i].name.IndexOf("Kanketsusen") != -1){
						Destroy(rengaAllObj[i]);
					}
				}
				GameObject tempObj = GameObject.Find("Bamboo(Clone)");
				if (tempObj != null){
					Destroy(tempObj);
				}
				tempObj = GameObject.Find("Kanketsusen(Clone)");
				if (tempObj != null){
					Destroy(tempObj);
				}
				tempObj = GameObject.Find("orin(Clone)");
				if (tempObj != null){
					Destroy(tempObj);
				}
			}
		}
		
		// Sound requests from other scripts: each flag is cleared before its sound plays, so every
		// request sounds once.
		if (CommonControl.doPlayPangSe){
			CommonControl.doPlayPangSe = false;
			playPangSe();
		}
		if (CommonControl.doPlayShotSe){
			CommonControl.doPlayShotSe = false;
			playShotSe();
		}
		if (CommonControl.doPlayLoseSe){
			CommonControl.doPlayLoseSe = false;
			playLoseSe();
		}
		if (CommonControl.doPlayPowerUpSe){
			CommonControl.doPlayPowerUpSe = false;
			playPowerUpSe();
		}
		
		//IKU-CUT-IN
		if (CommonControl.doIkuCutin) {
			// During Sakuya's super the request flag stays set, so the Iku cut-in is created on
			// the first playing frame after super ends.
			if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
			}else{
				// Only one cut-in exists at a time; a new request destroys the current one first.
				if (nowCutin != null){
					Destroy(nowCutin);
				}
				nowCutin = (GameObject)Instantiate(ikuThunder, new Vector2(0.0f,0.0f), Quaternion.identity);
				nowCutin.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(nowCutin);
				}
				
				CommonControl.doIkuCutin = false;
			}
		}
		
		if (CommonControl.doPlayThunderSe){
		
			// Like the Iku cut-in, a thunder request waits out Sakuya's super with its flag still
			// set.
			if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper) {
			}else{
				thunderWait = THUNDER_WAIT;
				
				CommonControl.doPlayThunderSe = false;
				playThunderSe();
				
				//制御用
				int thunderCnt = GameObject.FindGameObjectsWithTag("Thunder").Length;
				
				GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag("Enemy");
				int targetCnt = enemyObjs.Length;
				//50以上はやめとこか
				if (targetCnt + thunderCnt >= 50){
					targetCnt = 50 - thunderCnt;
				}
				for (int i = 0; i < targetCnt;i++){
					GameObject obj = (GameObject)Instantiate(thunderObj, new Vector2(enemyObjs[i].transform.position.x, enemyObjs[i].transform.position.y + 1.0f), Quaternion.identity);
					// Each thunder is parented to its enemy, so it moves with it.
					obj.transform.parent = enemyObjs[i].transform;
					if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
						pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(obj);
					}
				}
			}
		}
		
		if (CommonControl.doReimuCutin){
			if (nowCutin != null){
				Destroy(nowCutin);
			}
			nowCutin = (GameObject)Instantiate(reimuSpeca, new Vector2(0.0f,0.0f), Quaternion.identity);
			nowCutin.transform.parent = pausableObj.transform;
			if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
				pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(nowCutin);
			}
			
			CommonControl.doReimuCutin = false;
		}
		if (CommonControl.doMarisaCutin){
			if (nowCutin != null){
				Destroy(nowCutin);
			}
			nowCutin = (GameObject)Instantiate(marisaSpeca, new Vector2(0.0f,0.0f), Quaternion.identity);
			nowCutin.transform.parent = pausableObj.transform;
			if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
				pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(nowCutin);
			}
			
			CommonControl.doMarisaCutin = false;
		}
		if (CommonControl.doYoumuCutin){
			if (nowCutin != null){
				Destroy(nowCutin);
			}
			nowCutin = (GameObject)Instantiate(youmuSpeca, new Vector2(0.0f,0.0f), Quaternion.identity);
			nowCutin.transform.parent = pausableObj.transform;
			if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
				pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(nowCutin);
			}
			
			CommonControl.doYoumuCutin = false;
		}
		if (CommonControl.doSakuyaCutin){
			if (nowCutin != null){
				Destroy(nowCutin);
			}
			// Unlike the other cut-ins, Sakuya's is not parented to pausableObj.
			nowCutin = (GameObject)Instantiate(sakuyaSpeca, new Vector2(0.0f,0.0f), Quaternion.identity);
			
			CommonControl.doSakuyaCutin = false;
		}
		
		if (CommonControl.doPlayMaspaSe){
			CommonControl.doPlayMaspaSe = false;
			playMaspaSe();
		}
		
		if (CommonControl.doPlaySukimaSe){
			CommonControl.doPlaySukimaSe = false;
			playSukimaSe();
		}
		
		if (CommonControl.doPlayBakuhatsuSe){
			CommonControl.doPlayBakuhatsuSe = false;
			playBakuhatsuSe();
		}
		
		if (CommonControl.doPlayDaijaSe){
			CommonControl.doPlayDaijaSe = false;
			playDaijaSe();
		}
		
		if (CommonControl.doPlayMokouShotSe){
			CommonControl.doPlayMokouShotSe = false;
			playMokouShotSe();
		}
		if (CommonControl.doPlaySukimaChenSe){
			CommonControl.doPlaySukimaChenSe = false;
			playSukimaChenSe();
		}
		if (CommonControl.getLife() < 0){
			lifeGuiText.text = "0";
		}else{
			lifeGuiText.text = CommonControl.getLife().ToString();
		}
		bombGuiText.text = CommonControl.getBomb().ToString();
		// This is the only changePower call that runs while isSuper is still true, so superTime
		// drains once per playing frame.
		changePower();
	}
	
	/// <summary>
	/// Counts down waitStartTime (4 s) for ordinary stages, while boss and EX stages force it to 0
	/// so play starts on the first call; when it ends, enemies are released and player control,
	/// shooting and super are enabled.
	/// </summary>
	private void gameStarting(){
		
		if (isEx || Application.loadedLevelName.EndsWith("5")){
			waitStartTime = 0.0f;
		}
		
		if (waitStartTime <= 0){
			gameStartObj.SetActive(false);
			if (isBossArea){
				moveEnemy = true;
				if (Application.loadedLevelName.StartsWith("2-5") || Application.loadedLevelName.StartsWith("4-5")){
					bossObj.GetComponent<Yuyuko>().doMove(true);
				}
			}else{
				for (int i = 0;i < allEnemyObject.Length;i++){
					allEnemyObject[i].rigidbody2D.isKinematic = false;
				}
			}
			playerObject.GetComponent<Character>().enabled = true;
			isGameStarting = false;
			isPlaying = true;
			canSuper = true;
			canShot = true;
		}else{
			waitStartTime -= Time.deltaTime;
			// The text shows the rounded value: 3.4 shows 3 and 0.4 shows Start, while values
			// above 3.5 round to 4 and show nothing new.
			if (waitStartTime.ToString("f0") == "0"){
				waitTimeGuiText.text = "Start";
			}else if (int.Parse(waitStartTime.ToString("f0")) <= 3){
				waitTimeGuiText.text = waitStartTime.ToString("f0");
			}
		}
		
	}
	
	/// <summary>
	/// Runs the cut-in sequence before each boss spell card as chained timers: spell cut-in and
	/// boss attack sprite (2 s), then cloud sound and spell card spawn (1 s), normal sprite (1 s),
	/// boss shown with extras (1 s), and finally the cutInAfter picture with a 4-second countdown
	/// before play resumes. Each later timer counts only once the one before it has reached 0.
	/// </summary>
	private void bossAreaStarting(){
		
		// Keeps the normal start countdown from running alongside this sequence.
		isGameStarting = false;
		
		if (isEx || Application.loadedLevelName.EndsWith("5")){
			waitStartTime = 0.0f;
		}
		
		if (waitStartTime <= 0){
		
			if (!cutInOneTimeEnded){
				gameStartObj.SetActive(false);
				if (Application.loadedLevelName.StartsWith("2-5") || Application.loadedLevelName.StartsWith("4-5")){
					bossObj.GetComponent<Yuyuko>().changeAttackSprite();
				}else if (Application.loadedLevelName.StartsWith("3-5") || Application.loadedLevelName.StartsWith("5-5")){
					bossObj.GetComponent<Kaguya>().changeAttackSprite();
				}else {
					bossObj.SetActive(false);
				}
				// cutInObj must have an entry for every spell index this stage reaches.
				cutInObj[nowBossSpellCardNum].SetActive(true);
				cutInOneTimeEnded = true;
				audioSourceSe.PlayOneShot(spellSe, CommonParameter.seVolume);
			}
			waitCutInTime -= Time.deltaTime;
			
			if (waitCutInTime <= 0){
			
				if (!cutInOneTimeEndedSecond){
					audioSourceSe.PlayOneShot(cloudSe, CommonParameter.seVolume);
					
					// The spell card prefab for the current index is spawned under pausableObj,
					// and in 5-5 an extra object is spawned with it.
					GameObject obj = (GameObject)Instantiate(bossSpellCard[nowBossSpellCardNum], new Vector2(0.0f,0.0f), Quaternion.identity);
					obj.transform.parent = pausableObj.transform;
					if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
						pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(obj);
					}
					cutInOneTimeEndedSecond = true;
					
					//娘々
					if (Application.loadedLevelName == "5-5"){
						obj = (GameObject)Instantiate(orinObj, new Vector2(0.0f,0.0f), Quaternion.identity);
						obj.transform.parent = pausableObj.transform;
						if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
							pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(obj);
						}
					}
				}
				waitCutInTimeSecond -= Time.deltaTime;
			}
			if (waitCutInTimeSecond <= 0){
			
				if (!cutInOneTimeEndedThird){
					if (isEx61){
						kedamaRasenObj.SetActive(true);
					}
					cutInOneTimeEndedThird = true;
					if (Application.loadedLevelName.StartsWith("2-5") || Application.loadedLevelName.StartsWith("4-5")){
						bossObj.GetComponent<Yuyuko>().changeNormalSprite();
					}else if (Application.loadedLevelName.StartsWith("3-5") || Application.loadedLevelName.StartsWith("5-5")){
						bossObj.GetComponent<Kaguya>().changeNormalSprite();
					}
				}
				waitCutInTimeThird -= Time.deltaTime;
			}
			if (waitCutInTimeThird <= 0){
				if (!cutInOneTimeEndedForth){
					bossObj.SetActive(true);
					// In 1-5 the boss is activated, its position is used to spawn the extras (the
					// right-hand one only from the third spell card on), and then it is hidden
					// again.
					if (Application.loadedLevelName == "1-5"){
						GameObject obj = (GameObject)Instantiate(bossOjamaObj_L, bossObj.transform.position, Quaternion.identity);
						obj.transform.parent = pausableObj.transform;
						if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
							pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(obj);
						}
						if (nowBossSpellCardNum >= 2){
							obj = (GameObject)Instantiate(bossOjamaObj_R, bossObj.transform.position, Quaternion.identity);
							obj.transform.parent = pausableObj.transform;
							if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
								pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(obj);
							}
						}
						bossObj.SetActive(false);
					}
					cutInOneTimeEndedForth = true;
				}
				
				// Once the fourth step has begun, EX1-2 slides the boss toward (-2.1, 1.7) at 0.03
				// units per frame.
				if (Application.loadedLevelName == "EX1-2" && cutInOneTimeEndedForth){
					bossObj.transform.position = Vector2.MoveTowards(bossObj.transform.position,new Vector2(-2.1f, 1.7f),0.03f);
				}
				
				waitCutInTimeForth -= Time.deltaTime;
			}
			
			//EX6-2は永琳生存
			if (cutInOneTimeEndedForth && isEx62){
				if (bossObj.transform.localScale.x <= 3f){
					bossObj.transform.localScale = new Vector2(bossObj.transform.localScale.x + 0.1f , bossObj.transform.localScale.y + 0.1f);
				}
				bossObj.transform.position = Vector2.MoveTowards(bossObj.transform.position, new Vector2(0.0f,8.0f), 0.1f);
				GameObject tempObj = GameObject.Find("MissingPower(Clone)");
				tempObj.transform.position = Vector2.MoveTowards(tempObj.transform.position, new Vector2(0.0f,5.0f), 0.1f);
				
			}
			
			if (waitCutInTimeForth <= 1.0f && Application.loadedLevelName == "EX1-2"){
				bossObj.GetComponent<bossFadeOut>().doFade();
			}
			
			if (waitCutInTimeForth <= 0){
				
				if (!cutInOneTimeEndedFifth){
					cutInAfterObj[nowBossSpellCardNum].SetActive(true);
					cutInOneTimeEndedFifth = true;
				}
				waitCutInTimeFifth -= Time.deltaTime;
				
				// Uses the same rounding as the start countdown: the 4-second wait shows nothing
				// at first, then 3, 2, 1 and Start.
				if (waitCutInTimeFifth.ToString("f0") == "0"){
					waitCutInTimeGuiText[nowBossSpellCardNum].text = "Start";
				}else if (int.Parse(waitCutInTimeFifth.ToString("f0")) <= 3){
					waitCutInTimeGuiText[nowBossSpellCardNum].text = waitCutInTimeFifth.ToString("f0");
				}
			}
			
			// At the end of the sequence the picture is hidden, the game-start phase takes over,
			// and the cut-in timers and one-shot flags are refilled for the next spell card.
			if (waitCutInTimeFifth <= 0){
				cutInAfterObj[nowBossSpellCardNum].SetActive(false);
				isGameStarting = true;
				isBossStarting = false;
				initNextSpell();
			}
		}else{
			waitStartTime -= Time.deltaTime;
			if (waitStartTime.ToString("f0") == "0"){
				waitTimeGuiText.text = "Start";
			}else if (int.Parse(waitStartTime.ToString("f0")) <= 3){
				waitTimeGuiText.text = waitStartTime.ToString("f0");
			}
		}
		
	}
	
	/// <summary>
	/// Restores the cut-in timers and one-shot flags to their field initialisers; bossAreaStarting
	/// needs this before every spell card, because nothing else resets them.
	/// </summary>
	private void initNextSpell(){
	
		waitCutInTime = WAIT_CUTIN_TIME_FIRST;
		waitCutInTimeSecond = WAIT_CUTIN_TIME;
		waitCutInTimeThird = WAIT_CUTIN_TIME;
		waitCutInTimeForth = WAIT_CUTIN_TIME;
		waitCutInTimeFifth = 4.0f;
		
		cutInOneTimeEnded = false;
		cutInOneTimeEndedSecond = false;
		cutInOneTimeEndedThird = false;
		cutInOneTimeEndedForth = false;
		cutInOneTimeEndedFifth = false;
	
	}
	
	/// <summary>
	/// Reached after a death, or after time-up with no lives left: a life below 0 shows the
	/// continue screen; otherwise the scene reloads after LOSE_SE_TIME, and a reload of a boss area
	/// skips its start scenario.
	/// </summary>
	private void gameover () {
		if (CommonControl.getLife() < 0){
			if (!continueOneTimeEnded){
				continueObj.SetActive(true);
				starObj.SetActive(false);
				continueOneTimeEnded = true;
			}else{
				// The selection opens after gameoverWaitTime (2 s): left and right move the star
				// marker 4 units between the two choices, and Z confirms.
				if (gameoverWaitTime > 0){
					gameoverWaitTime -= Time.deltaTime;
				}else{
					starObj.SetActive(true);
					
					if (!pressedReturnKey){
						if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)){
							if (selectedContinue){
								selectedContinue = false;
								starObj.transform.position = new Vector2(starObj.transform.position.x + 4,starObj.transform.position.y);
							}
						}else if (Input.GetKey(KeyCode.LeftArrow)  || Input.GetKey(KeyCode.A)){
							if (!selectedContinue){
								selectedContinue = true;
								starObj.transform.position = new Vector2(starObj.transform.position.x - 4,starObj.transform.position.y);
							}
						}else if (Input.GetKey(KeyCode.Z)){
							
							pressedReturnKey = true;
							
							// Choosing game over swaps in the game-over picture and plays
							// gameoverBgm once; the Title scene loads GAMEOVER_SE_TIME later.
							if (!selectedContinue){
								continueObj.SetActive(false);
								gameoverObj.SetActive(true);
								audioSource.clip = gameoverBgm;
								audioSource.loop = false;
								audioSource.Play();
							}
						}
					}else{
						if (selectedContinue){
							// Continue restarts from the first area: EX4-2 leads to EX4-1 (first
							// three characters) and 3-4 leads to 3-1 (first character), and EX
							// runs also set the continue flag.
							if (isEx){
								CommonControl.setContinue(true);
								ChangeScene(Application.loadedLevelName.Substring(0,3) + "-1");
							}else{
								ChangeScene(Application.loadedLevelName.Substring(0,1) + "-1");
							}
							CommonControl.paramInit();
						}else{
							selectedGameOverTime -= Time.deltaTime;
							if (selectedGameOverTime <= 0){
								ChangeScene("Title");
								CommonControl.paramInit();
								CommonControl.setContinue(false);
							}
						}
					}
				}
			}
		}else{
			loseTime -= Time.deltaTime;
			if (loseTime <= 0){
				CommonControl.initPower();
				if ( Application.loadedLevelName.EndsWith("5")){
					skipScenario = true;
				}
				ChangeScene(Application.loadedLevelName);
			}
		}
	}
	
	/// <summary>
	/// Runs its setup once on the first call, then waits waitClearTime (3 s) and, unless an end
	/// scenario is still running, picks and loads the next scene; boss areas may also save progress
	/// here.
	/// </summary>
	private void gameclear () {
		if (!clearOneTimeEnded){
		
			skipScenario = false;
		
			GameObject clearObj = (GameObject)Instantiate(playerClearObj[nowCharacter], playerObject.transform.position, Quaternion.identity);
			clearObj.transform.parent = pausableObj.transform;
			playerObject.SetActive(false);
		
			gameClearObj.SetActive(true);
			CommonControl.initPower();
			clearOneTimeEnded = true;
			
			// The end scenario is chosen here: EX5-2 plays End2 after any continue and End1
			// otherwise, EX6-2 plays none, and other EX second turns and names ending in 5 play
			// the regular end scenario.
			if (isEx2 || Application.loadedLevelName.EndsWith("5")) {
				if (isEx52) {
					if (CommonControl.getContinue() >= 1){
						isEnd2Scenario = true;
					}else{
						isEnd1Scenario = true;
					}
				}else if (!isEx62){
					isEndScenario = true;
				}
			}
		}
		if (waitClearTime <= 0){
			if(!isEndScenario && !isEnd1Scenario && !isEnd2Scenario){
				string stage = string.Empty;
				// turn is the last character of the name, and stage is the digit after EX or else
				// the first character: 3-2 gives stage 3 and turn 2 and leads to 3-3, while EX4-1
				// leads to EX4-2.
				string turn = Application.loadedLevelName.Substring((Application.loadedLevelName.Length-1),1);
				if (isEx){
					stage = Application.loadedLevelName.Substring(2,1);
				}else{
					stage = Application.loadedLevelName.Substring(0,1);
				}
				
				string s = string.Empty;
				if (Application.loadedLevelName == "5-5"){
					s = "EndCredits";
				}else if (Application.loadedLevelName == "EX6-2"){
					s = "EpilogueEx";
				}else if (Application.loadedLevelName == "EX5-2" && CommonControl.getContinue() != 0){
					s = "BadEpilogueEx";
				}else {
					// Clearing a boss area leads to a map scene, so 3-5 leads to Map3-4, and
					// stores stage + 1 with the score, life and bomb in the current character's
					// save data.
					if (Application.loadedLevelName.EndsWith("5")){
						s = "Map" + int.Parse(stage).ToString() + "-" + (int.Parse(stage) + 1).ToString();
						//save
						if (nowCharacter == Common.REIMU){
							ReimuSaveData.setData(int.Parse(stage) + 1, CommonControl.getScore(), CommonControl.getLife(), CommonControl.getBomb(), -100);
						}else if (nowCharacter == Common.MARISA){
							MarisaSaveData.setData(int.Parse(stage) + 1, CommonControl.getScore(), CommonControl.getLife(), CommonControl.getBomb(), -100);
						}else if (nowCharacter == Common.YOUMU){
							YoumuSaveData.setData(int.Parse(stage) + 1, CommonControl.getScore(), CommonControl.getLife(), CommonControl.getBomb(), -100);
						}else if (nowCharacter == Common.SAKUYA){
							SakuyaSaveData.setData(int.Parse(stage) + 1, CommonControl.getScore(), CommonControl.getLife(), CommonControl.getBomb(), -100);
						}
						SaveAndLoad.Save();
						
					}else if (Application.loadedLevelName.EndsWith("2") && isEx){
						s = "MapEX" + int.Parse(stage).ToString() + "-" + (int.Parse(stage) + 1).ToString();
						//save
						if (nowCharacter == Common.REIMU){
							ReimuSaveData.setDataEx(int.Parse(stage) + 1, CommonControl.getScore(), CommonControl.getLife(), CommonControl.getBomb(), -100, isContinue);
						}else if (nowCharacter == Common.MARISA){
							MarisaSaveData.setDataEx(int.Parse(stage) + 1, CommonControl.getScore(), CommonControl.getLife(), CommonControl.getBomb(), -100, isContinue);
						}else if (nowCharacter == Common.YOUMU){
							YoumuSaveData.setDataEx(int.Parse(stage) + 1, CommonControl.getScore(), CommonControl.getLife(), CommonControl.getBomb(), -100, isContinue);
						}else if (nowCharacter == Common.SAKUYA){
							SakuyaSaveData.setDataEx(int.Parse(stage) + 1, CommonControl.getScore(), CommonControl.getLife(), CommonControl.getBomb(), -100, isContinue);
						}
						SaveAndLoad.SaveEx();
					}else if (isEx){
						s = "EX" + stage + "-" + (int.Parse(turn) + 1).ToString();
					}else{
						s = stage + "-" + (int.Parse(turn) + 1).ToString();
					}
				}
				
				ChangeScene(s);
			}
		}else{
			waitClearTime -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Runs after the last spell card: it disables shooting and super and moves every Boss-tagged
	/// object toward (0, 2.5) at 0.05 units per frame; once all of them sit exactly there it starts
	/// the boss fade, and 3 seconds later it hands over to gameclear.
	/// </summary>
	private void bossAreaClear(){
	
		canSuper = false;
		canShot = false;
		bool allStop = true;
		
		GameObject[] allBoss = GameObject.FindGameObjectsWithTag("Boss");
		for (int i = 0;i < allBoss.Length;i++){
			if (Application.loadedLevelName == "1-5"){
				allBoss[i].rigidbody2D.isKinematic = true;
			}else if (Application.loadedLevelName == "2-5" || Application.loadedLevelName =="4-5"){
				bossObj.GetComponent<Yuyuko>().doMove(false);
			}
			allBoss[i].transform.position = Vector2.MoveTowards(allBoss[i].transform.position,new Vector2(0f, 2.5f),0.05f);
		}
		
		for (int i = 0; i < allBoss.Length;i++){
			// The exact comparison works because MoveTowards lands exactly on the target once it
			// is within one step.
			if (allBoss[i].transform.position.x == 0f){
				if (allBoss[i].transform.position.y == 2.5f){
					continue;
				}
			}
			allStop = false;
		}
		
		if (allStop){
		
			if (!bossClearOneTimeEnded){
				// In 1-5 a cloud appears where the bosses met, all Boss-tagged objects are hidden,
				// and bossObj alone is shown so it can fade out.
				if (Application.loadedLevelName == "1-5"){
					GameObject cloudObject = (GameObject)Instantiate(cloudObj, new Vector2(0f, 2.5f), Quaternion.identity);
					cloudObject.transform.parent = pausableObj.transform;
					if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
						pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(cloudObject);
					}
					
					for (int i = 0;i < allBoss.Length;i++){
						allBoss[i].SetActive(false);
					}
					bossObj.SetActive(true);
				}
				bossClearOneTimeEnded = true;
				bossObj.GetComponent<bossFadeOut>().doFade();
			}
			
			bossFadeWaitTime -= Time.deltaTime;
			if (bossFadeWaitTime <= 0){
				isBossAreaCleared = false;
				isGameCleared = true;
			}
		}
	}
	
	/// <summary>
	/// Shows the time-up picture and hides the player once; after waitTimeUpTime (3 s) it reloads
	/// the scene, or passes to gameover if the life taken in playing left it below 0.
	/// </summary>
	private void timeUp(){
		waitTimeUpTime -= Time.deltaTime;
		if (!timeUpOneTimeEnded){
			timeUpObj.SetActive(true);
			CommonControl.initPower();
			timeUpOneTimeEnded = true;
			playerObject.SetActive(false);
		}	
		if (waitTimeUpTime <= 0){
			if (CommonControl.getLife() < 0){
				isGameovered = true;
				isTimeUp = false;
				timeUpObj.SetActive(false);
			}else{
				CommonControl.initPower();
				ChangeScene(Application.loadedLevelName);
			}
		}
	}
	
	/// <summary>
	/// Moves the bosses toward the start point for the next spell card each frame, with a target
	/// set by the already advanced index: y 1.2 in 2-5 from index 2 and in 5-5 at index 2, y 1.6 in
	/// 5-5 at index 3, and y 2.5 otherwise. Once all bosses have arrived, the cut-in sequence
	/// starts.
	/// </summary>
	private void nextSpell(){
		
		canSuper = false;
		canShot = false;
		
		bool allStop = true;
		
		GameObject[] allBoss = GameObject.FindGameObjectsWithTag("Boss");
		for (int i = 0;i < allBoss.Length;i++){
			if (Application.loadedLevelName == "1-5"){
				allBoss[i].rigidbody2D.isKinematic = true;
			}
			if ((nowBossSpellCardNum >= 2 && Application.loadedLevelName == "2-5") || (nowBossSpellCardNum == 2 && Application.loadedLevelName =="5-5")){
				allBoss[i].transform.position = Vector2.MoveTowards(allBoss[i].transform.position,new Vector2(0f, 1.2f),0.05f);
			}else if (nowBossSpellCardNum == 3 && Application.loadedLevelName =="5-5"){
				allBoss[i].transform.position = Vector2.MoveTowards(allBoss[i].transform.position,new Vector2(0f, 1.6f),0.05f);
			}else{
				allBoss[i].transform.position = Vector2.MoveTowards(allBoss[i].transform.position,new Vector2(0f, 2.5f),0.05f);
			}
		}
		
		for (int i = 0; i < allBoss.Length;i++){
			if ((nowBossSpellCardNum >= 2 && Application.loadedLevelName == "2-5") || (nowBossSpellCardNum == 2 && Application.loadedLevelName =="5-5")){
				if (allBoss[i].transform.position.x != 0f || allBoss[i].transform.position.y != 1.2f){
					allStop = false;
				}
			}else if (nowBossSpellCardNum == 3 && Application.loadedLevelName =="5-5"){
				if (allBoss[i].transform.position.x != 0f || allBoss[i].transform.position.y != 1.6f){
					allStop = false;
				}
			}else{
				if (allBoss[i].transform.position.x == 0f){
					if (allBoss[i].transform.position.y == 2.5f){
						continue;
					}
				}
				allStop = false;
			}
		}
		
		if (allStop){
			if (Application.loadedLevelName == "1-5"){
				GameObject cloudObject = (GameObject)Instantiate(cloudObj, new Vector2(0f, 2.5f), Quaternion.identity);
				cloudObject.transform.parent = pausableObj.transform;
				if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(cloudObject);
				}
				bossObj.SetActive(true);
				for (int i = 0;i < allBoss.Length;i++){
					allBoss[i].SetActive(false);
				}
			}
			isNextSpell = false;
			isBossStarting = true;
			moveEnemy = false;
		}
	}
	
	private void playPangSe(){
		audioSourceSe.PlayOneShot(pangSe, CommonParameter.seVolume);
	}
	
	private void playShotSe(){
		// Youmu's super replaces the normal shot sound.
		if (nowCharacter == Common.YOUMU && isSuper){
			audioSourceSe.PlayOneShot(youmuBombSe, CommonParameter.seVolume);
		}else{
			audioSourceSe.PlayOneShot(shotSe[nowCharacter], CommonParameter.seVolume);
		}
	}
	
	private void playLoseSe(){
		audioSourceSe.PlayOneShot(loseSe, CommonParameter.seVolume);
	}
	
	private void playExtendSe(){
		audioSourceSe.PlayOneShot(extendSe, CommonParameter.seVolume);
	}
	
	private void playPowerUpSe(){
		audioSourceSe.PlayOneShot(powerUpSe, CommonParameter.seVolume);
	}
	
	private void playThunderSe(){
		audioSourceSe.PlayOneShot(thunderSe, CommonParameter.seVolume);
	}
	
	private void playMaspaSe(){
		audioSourceSe.PlayOneShot(maspaSe, CommonParameter.seVolume);
	}
	
	/// <summary>
	/// The pitch rises to 1.2 from the seventh beep on and stays there, since nothing in this class
	/// lowers it.
	/// </summary>
	private void playCountDownSe(){
		if (countDownSePlayCount >= 6){
			audioSourceCountDownSe.pitch = 1.2f;
		}
		audioSourceCountDownSe.PlayOneShot(countDownSe, CommonParameter.seVolume);
		countDownSePlayCount++;
	}
	
	private void playSukimaSe(){
		audioSourceSe.PlayOneShot(sukimaSe, CommonParameter.seVolume);
	}
	
	private void playBakuhatsuSe(){
		audioSourceSe.PlayOneShot(bakuhatsuSe, CommonParameter.seVolume);
	}
	
	private void playDaijaSe(){
		audioSourceSe.PlayOneShot(daijaSe, CommonParameter.seVolume);
	}
	
	private void playMokouShotSe(){
		audioSourceSe.PlayOneShot(mokouShotSe, CommonParameter.seVolume);
	}
	
	private void playSukimaChenSe(){
		audioSourceSe.PlayOneShot(sukimaChenSe, CommonParameter.seVolume);
	}
	
	
	/// <summary>
	/// While super is on, it shows the super shot object, drains superTime and raises the BGM
	/// pitch; when time runs out, super ends, and for Sakuya the time stop is lifted. Otherwise the
	/// shot objects follow power: 1 or less shows none, 2 shows middle, and 3 or more shows middle
	/// and high.
	/// </summary>
	private void changePower(){
	
		if (isSuper){
			shotSuperObj.SetActive(true);
			
			superTime -= Time.deltaTime;
			
			audioSource.pitch = 1.2f;
			
			if (superTime <= 0){
				isSuper = false;
				superTime = MAX_SUPER_TIME[nowCharacter];
				audioSource.pitch = 1.0f;
				
				//サクヤ
				if (Common.getCurrentCharacter() == Common.SAKUYA){
					// When Sakuya's super ends, the time-stop pause is lifted.
					isSakuyaPauser = false;
							SakuyaPauser.Resume();
				}
			}
		}else{
			if (CommonControl.getPower() <= 1){
				shotMiddleObj.SetActive(false);
				shotHighObj.SetActive(false);
				shotSuperObj.SetActive(false);
			}else if (CommonControl.getPower() == 2){
				shotMiddleObj.SetActive(true);
				shotHighObj.SetActive(false);
				shotSuperObj.SetActive(false);
			}else if (CommonControl.getPower() >= 3){
				shotMiddleObj.SetActive(true);
				shotHighObj.SetActive(true);
				shotSuperObj.SetActive(false);
			}
		}
		
	}
	
	/// <summary>
	/// Static so other scripts can read the spell index without a reference to this component.
	/// </summary>
	static public int getNowSpellCardNum(){
		return nowBossSpellCardNum;
	}
	
	public bool getPlaying(){
		return isPlaying;
	}
	
	public bool isExStage(){
		bool rtn = false;
		
		if (isEx){
			rtn = true;
		}
		return rtn;
	}
	
	public float getTime(){
		return time;
	}
	
	public void setPause(bool b){
		// The pause screen is never shown during Sakuya's super, whatever value is passed
		// in.
		if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
			pauseObj.SetActive(false);
		}else{
			pauseObj.SetActive(b);
		}
	}
	
	/// <summary>
	/// Coroutine for EX first turns: it strikes all enemies at once without the 50 cap used in
	/// playing, then after the wait kills those whose names contain kedama or kaeru through their
	/// components' kill methods.
	/// </summary>
	IEnumerator lastThunder(){
		playThunderSe();
	
		GameObject[] allEnemyObject = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0;i < allEnemyObject.Length;i++){
			GameObject obj = (GameObject)Instantiate(thunderObj, new Vector2(allEnemyObject[i].transform.position.x, allEnemyObject[i].transform.position.y + 1.0f), Quaternion.identity);
			obj.transform.parent = allEnemyObject[i].transform;
			if (Common.getCurrentCharacter() == Common.SAKUYA && isSuper){
				pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(obj);
			}
		}
		
		// The kills follow the thunder visuals after THUNDER_WAIT.
		yield return new WaitForSeconds(THUNDER_WAIT);
		
		allEnemyObject = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0;i < allEnemyObject.Length;i++){
			//1UPの為の処理
			if (allEnemyObject[i].name.IndexOf("kedama") != -1){
				allEnemyObject[i].GetComponent<kedama>().kill();
			}
			if (allEnemyObject[i].name.IndexOf("kaeru") != -1){
				allEnemyObject[i].GetComponent<usagi>().kill();
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Mid-stage EX3 spell: it switches Keine's sprite and shows cut-in slot 1, which init sized
	/// for EX3.
	/// </summary>
	IEnumerator EX3Speca(){
		if (isEx2){
			keineObj.GetComponent<Keine>().changeKimoSpellSprite();
		}else{
			bossObj.GetComponent<Keine>().changeKimoSpellSprite();
		}
		cutInObj[1].SetActive(true);
		audioSourceSe.PlayOneShot(spellSe, CommonParameter.seVolume);
		yield return null;
	}
	
	IEnumerator EX5Speca(){
		cutInObj[1].SetActive(true);
		audioSourceSe.PlayOneShot(spellSe, CommonParameter.seVolume);
		yield return null;
	}
	
	IEnumerator IkuThunder(){
		cutInObj[1].SetActive(true);
		audioSourceSe.PlayOneShot(spellSe, CommonParameter.seVolume);
		yield return null;
	}
	
	/// <summary>
	/// Waits waitPreScenarioTime (3 s), then plays the start scenario, or skips it when
	/// skipScenario is set. It hides the start picture and HUD texts, activates the scenario and
	/// polls the SceneInit on its InitScript child each frame until the scenario reports that it
	/// has ended. It then destroys the scenario and the ui-tagged objects and starts the boss
	/// sequence.
	/// </summary>
	private void scenarioStartPlaying(){
		if (waitPreScenarioTime <= 0){
			
			//スキップ用
			if (skipScenario){
				// The skip path also resets the shared wait to 3 s, so the end scenarios wait the
				// full time later.
				waitPreScenarioTime = 3.0f;
				isStartScenario = false;
				isBossStarting = true;
				skipScenario = false;
				return;
			}
			
			gameStartObj.SetActive(false);
			textsObj.SetActive(false);
			
			if (scenarioStartObj != null) {
				scenarioStartObj.SetActive(true);
				initScriptStartObj = scenarioStartObj.transform.FindChild("InitScript").gameObject;
				
				if (initScriptStartObj != null && initScriptStartObj.GetComponent<SceneInit>().getScenarioEnded()){
					isStartScenario = false;
					isBossStarting = true;
					Destroy(scenarioStartObj);
					GameObject[] uiObj = GameObject.FindGameObjectsWithTag("ui");
					for (int i = 0;i < uiObj.Length;i++){
						uiObj[i].SetActive(false);
						Destroy(uiObj[i]);
					}
					waitPreScenarioTime = 3.0f;
					textsObj.SetActive(true);
				}
			}else{
				// Without a prefab, the boss sequence starts right away and the ui objects are
				// only hidden.
				isStartScenario = false;
				isBossStarting = true;
				GameObject[] uiObj = GameObject.FindGameObjectsWithTag("ui");
				for (int i = 0;i < uiObj.Length;i++){
					uiObj[i].SetActive(false);
				}
				textsObj.SetActive(true);
			}
		}else{
			waitPreScenarioTime -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Follows the start-scenario pattern for the clear scene: after the wait it shows the end
	/// scenario and, once that reports it has ended, clears isEndScenario so gameclear can load the
	/// next scene.
	/// </summary>
	private void scenarioEndPlaying(){
		if (waitPreScenarioTime <= 0){
			
			gameClearObj.SetActive(false);
			textsObj.SetActive(false);
			
			if (scenarioEndObj != null) {
				scenarioEndObj.SetActive(true);
				initScriptEndObj = scenarioEndObj.transform.FindChild("InitScript").gameObject;
				
				if (initScriptEndObj != null && initScriptEndObj.GetComponent<SceneInit>().getScenarioEnded()){
					isEndScenario = false;
					Destroy(scenarioEndObj);
					GameObject[] uiObj = GameObject.FindGameObjectsWithTag("ui");
					for (int i = 0;i < uiObj.Length;i++){
						uiObj[i].SetActive(false);
						Destroy(uiObj[i]);
					}
					textsObj.SetActive(true);
				}
			}else{
				isEndScenario = false;
				GameObject[] uiObj = GameObject.FindGameObjectsWithTag("ui");
				for (int i = 0;i < uiObj.Length;i++){
					uiObj[i].SetActive(false);
				}
				textsObj.SetActive(true);
			}
		}else{
			waitPreScenarioTime -= Time.deltaTime;
		}
	}
	/// <summary>
	/// Variant for the EX5-2 ending when no continue was used.
	/// </summary>
	private void scenarioEnd1Playing(){
		if (waitPreScenarioTime <= 0){
			
			gameClearObj.SetActive(false);
			textsObj.SetActive(false);
			
			if (scenarioEnd1Obj != null) {
				scenarioEnd1Obj.SetActive(true);
				initScriptEnd1Obj = scenarioEnd1Obj.transform.FindChild("InitScript").gameObject;
				
				if (initScriptEnd1Obj != null && initScriptEnd1Obj.GetComponent<SceneInit>().getScenarioEnded()){
					isEnd1Scenario = false;
					Destroy(scenarioEnd1Obj);
					GameObject[] uiObj = GameObject.FindGameObjectsWithTag("ui");
					for (int i = 0;i < uiObj.Length;i++){
						uiObj[i].SetActive(false);
						Destroy(uiObj[i]);
					}
					textsObj.SetActive(true);
				}
			}else{
				isEnd1Scenario = false;
				GameObject[] uiObj = GameObject.FindGameObjectsWithTag("ui");
				for (int i = 0;i < uiObj.Length;i++){
					uiObj[i].SetActive(false);
				}
				textsObj.SetActive(true);
			}
		}else{
			waitPreScenarioTime -= Time.deltaTime;
		}
	}
	/// <summary>
	/// Variant for the EX5-2 ending after a continue; when it finishes it destroys the ui objects
	/// without deactivating them first.
	/// </summary>
	private void scenarioEnd2Playing(){
		if (waitPreScenarioTime <= 0){
			
			gameClearObj.SetActive(false);
			textsObj.SetActive(false);
			
			if (scenarioEnd2Obj != null) {
				scenarioEnd2Obj.SetActive(true);
				initScriptEnd2Obj = scenarioEnd2Obj.transform.FindChild("InitScript").gameObject;
				
				if (initScriptEnd2Obj != null && initScriptEnd2Obj.GetComponent<SceneInit>().getScenarioEnded()){
					isEnd2Scenario = false;
					Destroy(scenarioEnd2Obj);
					GameObject[] uiObj = GameObject.FindGameObjectsWithTag("ui");
					for (int i = 0;i < uiObj.Length;i++){
						Destroy(uiObj[i]);
					}
					textsObj.SetActive(true);
				}
			}else{
				isEnd2Scenario = false;
				GameObject[] uiObj = GameObject.FindGameObjectsWithTag("ui");
				for (int i = 0;i < uiObj.Length;i++){
					uiObj[i].SetActive(false);
				}
				textsObj.SetActive(true);
			}
		}else{
			waitPreScenarioTime -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Only stored here; changePower clears it when Sakuya's super ends.
	/// </summary>
	public void setSakuyaPauser(bool b){
		isSakuyaPauser = b;
	}
	
	public bool getSakuyaPauser(){
		return isSakuyaPauser;
	}
	
	/// <summary>
	/// Lets other scripts set the pause state; Update's Escape toggle flips the same flag.
	/// </summary>
	public void setPauser(bool b){
		isPauser = b;
	}
	
	public bool getPauser(){
		return isPauser;
	}
	
}
