/*
 * Runs the options screen: up and down pick one of three rows (BGM volume, SE volume, exit), left
 * and right step the chosen volume between 0 and 10, and X, or Z on the exit row, leaves. Start
 * turns the shared float volumes into integer steps and draws both charts. Each step change goes
 * through ChangeBGMChart or ChangeSEChart, which redraw the chart, set bgmTempVolume or
 * seTempVolume and apply it to the audio sources at once. The edited volumes are copied back to
 * CommonParameter and saved only when the screen is left.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour {

	private AudioSource audioSource;
	public string sceneName_Title;
	public float fadeOutSecond;
	public GameObject SE_CHOICE;
	public GameObject SE_OK;
	public GameObject SE_NG;
	public GUIText BGMVolumeText;
	public GUIText SEVolumeText;
	public GameObject BGM_CHART;
	public GameObject SE_CHART;
	//音量値
	private int bgmVolume;
	private int seVolume;

	private GameObject BGM;
	private GameObject SE;
	private GameObject EXIT;

	/// <summary>
	/// Read from the shared settings when the component is created; holds the 0.0–1.0 volume being
	/// edited until setData copies it back.
	/// </summary>
	private float bgmTempVolume = CommonParameter.bgmVolume;
	private float seTempVolume = CommonParameter.seVolume;

	//シーン遷移中
	private bool isSceneMoving = false;
	/// <summary>
	/// Holds the selected row as an ActiveButton value; the matching button object is the one left
	/// active.
	/// </summary>
	private int activeFlag;
	/// <summary>
	/// Seconds counted down once a scene change starts; if this component is still running at zero,
	/// ChangeScene is called again and the count restarts at 5.
	/// </summary>
	private float waitChangeTime = 5f;

	private enum ActiveButton
	{
		BGM = 0,
		SE = 1,
		EXIT = 2,
	}


	// Use this for initialization
	void Start (){
		activeFlag = (int)ActiveButton.BGM;
		//オーディオ初期化
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.loop = true;
		audioSource.volume = CommonParameter.bgmVolume;
		audioSource.Play();
		SE_OK.audio.volume = CommonParameter.seVolume;
		SE_NG.audio.volume = CommonParameter.seVolume;
		SE_CHOICE.audio.volume = CommonParameter.seVolume;
		// The steps must be worked out before the charts are drawn, because both chart methods
		// read bgmVolume and seVolume.
		SetBgmVolume();
		SetSeVolume(); 
		ChangeBGMChart();
		ChangeSEChart();
		//フェードを作成
		CameraFade.StartAlphaFade(Color.black, true, 2f, 0f);
		// GameObject.Find only returns active objects, so all three buttons are looked up before
		// SE and EXIT are hidden, which leaves BGM as the visible selection.
		BGM = GameObject.Find("title_button_bgm");
		SE = GameObject.Find("title_button_se");
		EXIT = GameObject.Find("title_button_ext");
		SE.SetActive (false);
		EXIT.SetActive (false);
	}

	//Update is called once per frame
	void Update (){

		// After a scene change has begun, up and down return early, which also skips the text
		// refresh and countdown for that frame.
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			if (!isSceneMoving) {
				ChangeActiveUp ();
			} else {
				return;
			}
		}

		if (Input.GetKeyDown (KeyCode.DownArrow)) {
			if (!isSceneMoving) {
				ChangeActiveDown ();
			} else {
				return;
			}
		}

		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			RightKeyProcess ();
		}
		
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			LeftKeyProcess ();
		}
		
		//戻る
		if (Input.GetKeyDown (KeyCode.X)) {
			// The flag is raised before the handler runs, so a second press cannot start another
			// save and fade.
			if (!isSceneMoving) {
				isSceneMoving = true;
				XKeyProcess ();
			} else {
				return;
			}
		}

		//決定
		if (Input.GetKeyDown (KeyCode.Z)) {
			// ZKeyProcess clears the flag again on the BGM and SE rows, so Z leaves the screen
			// only from the exit row.
			if (!isSceneMoving) {
				isSceneMoving = true;
				ZKeyProcess ();
			} else {
				return;
			}
		}



		// The text shows the step times ten, so step 7 reads 70.
		BGMVolumeText.text = (bgmVolume * 10).ToString ();
		SEVolumeText.text = (seVolume * 10).ToString ();

		if (isSceneMoving) {
			waitChangeTime -= Time.deltaTime;
			if(waitChangeTime <= 0f){
				ChangeScene (sceneName_Title);
				waitChangeTime = 5f;
			}
		}


	}

	/// <summary>
	/// Wraps upward: BGM goes to EXIT, SE to BGM and EXIT to SE; a flag outside 0–2 falls to the
	/// default, which selects SE.
	/// </summary>
	private void ChangeActiveUp(){
		SE_CHOICE.audio.Play ();
		switch(activeFlag){
			case (int)ActiveButton.BGM:
				BGM.SetActive (false);
				EXIT.SetActive (true);
				activeFlag = (int)ActiveButton.EXIT;
			break;
			case (int)ActiveButton.SE:
				SE.SetActive (false);
				BGM.SetActive (true);
				activeFlag = (int)ActiveButton.BGM;	
				break;
			case (int)ActiveButton.EXIT:
				EXIT.SetActive (false);
				SE.SetActive (true);
				activeFlag = (int)ActiveButton.SE;
				break;
			default:
				BGM.SetActive (false);
				SE.SetActive (true);
				activeFlag = (int)ActiveButton.SE;
				break;
		}
	}

	/// <summary>
	/// Wraps downward: BGM goes to SE, SE to EXIT and EXIT back to BGM.
	/// </summary>
	private void ChangeActiveDown(){
		SE_CHOICE.audio.Play ();

		switch(activeFlag){
			case (int)ActiveButton.BGM:
				BGM.SetActive (false);
				SE.SetActive (true);
				activeFlag = (int)ActiveButton.SE;
				break;
			case (int)ActiveButton.SE:
				SE.SetActive (false);
				EXIT.SetActive (true);
				activeFlag = (int)ActiveButton.EXIT;
				break;
			case (int)ActiveButton.EXIT:
				EXIT.SetActive (false);
				BGM.SetActive (true);
				activeFlag = (int)ActiveButton.BGM;
				break;
			default:
				BGM.SetActive (false);
				SE.SetActive (true);
				activeFlag = (int)ActiveButton.SE;
				break;
		}
	}

	private void ZKeyProcess(){
			switch (activeFlag) {
				case (int)ActiveButton.BGM:
					isSceneMoving = false;
					break;
				case (int)ActiveButton.SE:
					isSceneMoving = false;
					break;
				case (int)ActiveButton.EXIT:
					CommonParameter.setData(bgmTempVolume, seTempVolume);
					SaveAndLoad.Save ();
					ChangeScene (sceneName_Title);
					break;
				default:
					break;
		}
	}

	/// <summary>
	/// X keeps the edited volumes whichever row is selected.
	/// </summary>
	private void XKeyProcess(){
		CommonParameter.setData(bgmTempVolume, seTempVolume);
		SaveAndLoad.Save ();
		ChangeScene (sceneName_Title);
	}

	/// <summary>
	/// Raises the selected volume by one step, up to 10; EXIT ignores the key. Example: BGM at step
	/// 9 becomes 10, so ChangeBGMChart sets bgmTempVolume to 1.0 and the music plays at that
	/// volume; another press does nothing.
	/// </summary>
	private void RightKeyProcess(){
			switch (activeFlag) {
				case (int)ActiveButton.BGM:
						if (bgmVolume < 10) {
								bgmVolume++;
								ChangeBGMChart ();
						}
						break;
				case (int)ActiveButton.SE:
						if (seVolume < 10) {
								seVolume++;
								ChangeSEChart ();
							// ChangeSEChart has already set the new volume, so this plays the
							// sound at the new level.
							SE_OK.audio.Play();
						}
						break;
				case (int)ActiveButton.EXIT:
					break;
				default:
						if (bgmVolume < 10) {
								bgmVolume++;
								ChangeBGMChart ();
						}
						break;
		}
	}

	/// <summary>
	/// Lowers the selected volume by one step, down to 0.
	/// </summary>
	private void LeftKeyProcess(){
			switch (activeFlag) {
				case (int)ActiveButton.BGM:
						if (bgmVolume > 0) {
								bgmVolume--;
								ChangeBGMChart ();
						} 
						break;
				case (int)ActiveButton.SE:
						if (seVolume > 0) {
								seVolume--;
								ChangeSEChart ();
							SE_OK.audio.Play();
						}
						break;
				case (int)ActiveButton.EXIT:
					break;
				default:
						if (bgmVolume > 0) {
								bgmVolume--;
								ChangeBGMChart ();
						}
						break;
		}
	}


	/// <summary>
	/// Maps bgmVolume to the values sent to BGM_CHART and to bgmTempVolume, which is the step
	/// divided by ten (step 4 gives 0.4). Each case overwrites only some entries of the starting
	/// array; a step outside 0–10 sends that starting array unchanged.
	/// </summary>
	private void ChangeBGMChart(){
		int[] status = new int[4]{30, 0, 0, 0};

		switch (bgmVolume) {
		case 0:
			status [0] = 30;
			status [1] = 29;
			status [2] = 32;
			status [3] = 136;
			bgmTempVolume = 0f;
			break;
		case 1:
			status [0] = 55;
			status [1] = 146;
			status [2] = 7;
			status [3] = 131;
			bgmTempVolume = 0.1f;
			break;
		case 2:
			status [0] = 80;
			status [1] = 228;
			status [3] = 127;
			bgmTempVolume = 0.2f;
			break;
		case 3:
			status [0] = 105;
			status [1] = 229;
			status [3] = 79;
			bgmTempVolume = 0.3f;
			break;
		case 4:
			status [0] = 130;
			status [1] = 243;
			status [2] = 152;
			bgmTempVolume = 0.4f;
			break;
		case 5:
			status [0] = 155;
			status [1] = 255;
			status [2] = 251;
			bgmTempVolume = 0.5f;
			break;
		case 6:
			status [0] = 180;
			status [1] = 143;
			status [2] = 195;
			status [3] = 31;
			bgmTempVolume = 0.6f;
			break;
		case 7:
			status [0] = 205;
			status [2] = 153;
			status [3] = 68;
			bgmTempVolume = 0.7f;
			break;
		case 8:
			status [0] = 230;
			status [2] = 158;
			status [3] = 150;
			bgmTempVolume = 0.8f;
			break;
		case 9:
			status [0] = 255;
			status [2] = 160;
			status [3] = 233;
			bgmTempVolume = 0.9f;
			break;
		case 10:
			status [0] = 280;
			status [1] = 229;
			status [3] = 79;
			bgmTempVolume = 1.0f;
			break;
		default:
			break;
		}

		BGM_CHART.SendMessage("SetMesh", status);
		audioSource.volume = bgmTempVolume;

	}

	/// <summary>
	/// Uses the same table as ChangeBGMChart, but applies the result to all three sound-effect
	/// sources.
	/// </summary>
	private void ChangeSEChart(){
		int[] status = new int[4]{30, 0, 0, 0};
		
		switch (seVolume) {
			case 0:
				status [0] = 30;
				status [1] = 29;
				status [2] = 32;
				status [3] = 136;
					seTempVolume = 0f;
				break;
			case 1:
				status [0] = 55;
				status [1] = 146;
				status [2] = 7;
				status [3] = 131;
					seTempVolume = 0.1f;
				break;
			case 2:
				status [0] = 80;
				status [1] = 228;
				status [3] = 127;
					seTempVolume = 0.2f;
				break;
			case 3:
				status [0] = 105;
				status [1] = 229;
				status [3] = 79;
					seTempVolume = 0.3f;
				break;
			case 4:
				status [0] = 130;
				status [1] = 243;
				status [2] = 152;
					seTempVolume = 0.4f;
				break;
			case 5:
				status [0] = 155;
				status [1] = 255;
				status [2] = 251;
					seTempVolume = 0.5f;
				break;
			case 6:
				status [0] = 180;
				status [1] = 143;
				status [2] = 195;
				status [3] = 31;
					seTempVolume = 0.6f;
				break;
			case 7:
				status [0] = 205;
				status [2] = 153;
				status [3] = 68;
					seTempVolume = 0.7f;
				break;
			case 8:
				status [0] = 230;
				status [2] = 158;
				status [3] = 150;
					seTempVolume = 0.8f;
				break;
			case 9:
				status [0] = 255;
				status [2] = 160;
				status [3] = 233;
					seTempVolume = 0.9f;
				break;
			case 10:
				status [0] = 280;
				status [1] = 229;
				status [3] = 79;
					seTempVolume = 1.0f;
				break;
			default:
				break;
		}

		SE_CHART.SendMessage("SetMesh", status);
		SE_OK.audio.volume = seTempVolume;
		SE_NG.audio.volume = seTempVolume;
		SE_CHOICE.audio.volume = seTempVolume;
	}

	/// <summary>
	/// Matches the stored float against each tenth exactly. If it matches none, bgmVolume stays 0,
	/// and the chart call in Start then sets bgmTempVolume to 0.
	/// </summary>
	private void SetBgmVolume(){
		if (bgmTempVolume == 0f) {
			bgmVolume = 0;
		} else if (bgmTempVolume == 0.1f) {
			bgmVolume = 1;
		} else if (bgmTempVolume == 0.2f) {
			bgmVolume = 2;
		} else if (bgmTempVolume == 0.3f) {
			bgmVolume = 3;
		} else if (bgmTempVolume == 0.4f) {
			bgmVolume = 4;
		} else if (bgmTempVolume == 0.5f) {
			bgmVolume = 5;
		} else if (bgmTempVolume == 0.6f) {
			bgmVolume = 6;
		} else if (bgmTempVolume == 0.7f) {
			bgmVolume = 7;
		} else if (bgmTempVolume == 0.8f) {
			bgmVolume = 8;
		} else if (bgmTempVolume == 0.9f) {
			bgmVolume = 9;
		} else if (bgmTempVolume == 1.0f) {
			bgmVolume = 10;
		}
	}

	private void SetSeVolume(){
		if (seTempVolume == 0f) {
			seVolume = 0;
		} else if (seTempVolume == 0.1f) {
			seVolume = 1;
		} else if (seTempVolume == 0.2f) {
			seVolume = 2;
		} else if (seTempVolume == 0.3f) {
			seVolume = 3;
		} else if (seTempVolume == 0.4f) {
			seVolume = 4;
		} else if (seTempVolume == 0.5f) {
			seVolume = 5;
		} else if (seTempVolume == 0.6f) {
			seVolume = 6;
		} else if (seTempVolume == 0.7f) {
			seVolume = 7;
		} else if (seTempVolume == 0.8f) {
			seVolume = 8;
		} else if (seTempVolume == 0.9f) {
			seVolume = 9;
		} else if (seTempVolume == 1.0f) {
			seVolume = 10;
		}
	}

	/// <summary>
	/// Plays SE_NG, then starts a fade to black, passing a callback that loads the given scene.
	/// </summary>
	private void ChangeScene(string sceneName)
	{
		SE_NG.audio.Play();
		//フェードアウトしつつシーン遷移
		CameraFade.StartAlphaFade(Color.black, false, fadeOutSecond, 0.0f, () => { Application.LoadLevel(sceneName); });
	}

}
