/*
 * Shows the ending screen: it fades in from black and loops its music at the shared BGM volume.
 * The first key press of any kind plays the confirm sound and fades out toward sceneName.
 */
using UnityEngine;

public class EndingManager : MonoBehaviour {
	
	//BGM용 AudioSource
	private AudioSource audioSource;
	//씬 전환 중
	private bool isSceneChanging = false;
	//!!!페이드 용 세팅!!!
	public string sceneName;
	public float fadeOutSecond;
	public GameObject SE_OK;

	
	private float waitChangeTime = 5f;

	// Use this for initialization
	void Start () {
		//오디오 초기화
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play();
		SE_OK.audio.volume = CommonParameter.seVolume;
		CameraFade.StartAlphaFade (Color.black, true, 2f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown) {
			if(!isSceneChanging){
				isSceneChanging = true;
				ChangeScene ();
			}
		}
		// If this component is still running five seconds after the press, the scene is loaded
		// directly.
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
