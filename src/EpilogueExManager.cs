/*
 * Waits until the SceneInit component on InitScript reports that the scenario has ended, then
 * sends LogoMove to the sub logo and hides the scenario name object. Z fades out toward sceneName,
 * with a five-second fallback load.
 */
using UnityEngine;

public class EpilogueExManager : MonoBehaviour {

	private AudioSource audioSource;
	private bool isSceneChanging = false;
	private bool hasStoryEnded = false;
	private bool hasEndLogoMoved = false;
	public string sceneName;
	public float fadeOutSecond;
	public GameObject SE_OK;
	public GameObject SUB_LOGO;
	public GameObject SENARIO_NONAME;

	private int endLogoTimer = 0;

	private GameObject initScriptObj;

	private float waitChangeTime = 5f;

	// Use this for initialization
	void Start () {
		//오디오 초기화
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play();
		SE_OK.audio.volume = CommonParameter.seVolume;
		initScriptObj = GameObject.Find ("InitScript");
		CameraFade.StartAlphaFade(Color.black, true, 5f, 0f);
	}
	
	// Update is called once per frame
	void Update () {

		// hasStoryEnded makes this block run only once.
		if (initScriptObj.GetComponent<SceneInit> ().getScenarioEnded () && !hasStoryEnded) {
			hasStoryEnded = true;
			SUB_LOGO.SendMessage ("LogoMove");
			SENARIO_NONAME.SetActive(false);
		}
	
		if (hasStoryEnded) {
			endLogoTimer ++;
			// Z is accepted only once more than 400 frames have passed since the story ended.
			if(endLogoTimer > 400){
				hasEndLogoMoved = true;
			}
		}


		
		//씬이동
		if (Input.GetKeyDown (KeyCode.Z) && hasEndLogoMoved && !isSceneChanging) {
			isSceneChanging = true;
			ChangeScene ();
		}
		
		
		if (isSceneChanging) {
			waitChangeTime -= Time.deltaTime;
			if(waitChangeTime <= 0f){
				Application.LoadLevel (sceneName);	
				waitChangeTime = 5f;
			}
		}
	}

	private void ChangeScene(){
		SE_OK.audio.Play ();
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0, () => { Application.LoadLevel(sceneName); });	
	}
}
