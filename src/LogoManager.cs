/*
 * Requests 60 frames per second and loads the saved settings before any screen reads them. It then
 * fades in and, after waitSecond, starts the fade out to sceneName.
 */
using UnityEngine;

public class LogoManager : MonoBehaviour {

	public string sceneName;
	public float fadeInSecond;
	public float waitSecond;
	public float fadeOutSecond;
	private float waitChangeTime = 5f;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;

		SaveAndLoad.Load ();
		
		CameraFade.StartAlphaFade(Color.black, true, fadeInSecond, 0f);
		Invoke("ChangeScene", waitSecond);
	}
	
	// Update is called once per frame
	void Update () {

		// Apart from the Invoke, loads sceneName directly once five seconds have passed.
		waitChangeTime -= Time.deltaTime;
		if(waitChangeTime <= 0f){
			Application.LoadLevel (sceneName);	
			waitChangeTime = 5f;
		}
	}

	private void ChangeScene()
	{
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.0f, () => { Application.LoadLevel(sceneName); });
	}
}
