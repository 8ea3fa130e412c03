/*
 * Spawns the credit-roll prefabs on a fixed frame schedule, each at y=-270 with no rotation. The
 * frame counter is never reset, so each group appears once, the last at frame 7710, and later
 * frames spawn nothing. Spacing is counted in frames, so its real-time length follows the frame
 * rate.
 */
using UnityEngine;

public class EndCreditsChars : MonoBehaviour {

	public GameObject KEDAMA_W;
	public GameObject KEDAMA_B;

	public GameObject REIMU;
	public GameObject MARISA;
	public GameObject YOUMU;

	public GameObject KEDAMA_P;
	public GameObject KEDAMA_Y;

	public GameObject REMILIA;
	public GameObject BAT;

	public GameObject YUYUKO;
	public GameObject YUREI;

	public GameObject KAGUYA;
	public GameObject USAGI_S;
	public GameObject USAGI_J;

	public GameObject SANAE;
	public GameObject NITORI;
	public GameObject KISUME;

	public GameObject SATORI;
	public GameObject ORIN;

	public GameObject YINBALL;
	public GameObject SAKUYA;

	public GameObject REIMU_C;
	public GameObject MARISA_C;
	public GameObject YOUMU_C;
	public GameObject SAKUYA_C;
	
	private int timer;

	// Use this for initialization
	void Start () {
		// Zeroing the counter here makes case 0 fire on the very first Update.
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Each case matches one exact frame, and the counter rises by one per Update, so no case
		// is skipped or repeated.
		switch(timer)
		{
		case 0:
			Instantiate(KEDAMA_W, new Vector3(-270, -270f, 0), Quaternion.identity);
			Instantiate(KEDAMA_B, new Vector3(280, -270f, 0), Quaternion.identity);
			break;
		case 200:
			Instantiate(REIMU, new Vector3(-150, -270f, 0), Quaternion.identity);
			break;
		case 550:
			Instantiate(MARISA, new Vector3(-150, -270f, 0), Quaternion.identity);
			break;
		case 1050:
			Instantiate(YOUMU, new Vector3(-150, -270f, 0), Quaternion.identity);
			break;
		// Gaps between entries vary, for example 350 frames from 200 to 550 and 500 frames from
		// 550 to 1050.
		case 1500:
			Instantiate(KEDAMA_P, new Vector3(-215, -270f, 0), Quaternion.identity);
			Instantiate(KEDAMA_Y, new Vector3(225, -270f, 0), Quaternion.identity);
			break;
		case 1700:
			Instantiate(SAKUYA, new Vector3(-250, -270f, 0), Quaternion.identity);
			break;
		case 2060:
			Instantiate(REMILIA, new Vector3(-150, -270f, 0), Quaternion.identity);
			break;
		case 2510:
			Instantiate(BAT, new Vector3(200, -270f, 0), Quaternion.identity);
			break;
		case 2960:
			Instantiate(YUYUKO, new Vector3(-200, -270f, 0), Quaternion.identity);
			break;
		case 3410:
			Instantiate(YUREI, new Vector3(220, -270f, 0), Quaternion.identity);
			break;
		case 4210:
			Instantiate(KAGUYA, new Vector3(-210, -270f, 0), Quaternion.identity);
			break;
		case 4360:
			Instantiate(USAGI_S, new Vector3(150, -270f, 0), Quaternion.identity);
			break;
		case 4510:
			Instantiate(USAGI_J, new Vector3(-250, -270f, 0), Quaternion.identity);
			break;
		case 4860:
			Instantiate(SANAE, new Vector3(280, -270f, 0), Quaternion.identity);
			break;
		case 5460:
			Instantiate(NITORI, new Vector3(-185, -270f, 0), Quaternion.identity);
			break;
		case 6060:
			Instantiate(KISUME, new Vector3(220, -270f, 0), Quaternion.identity);
			break;
		case 6560:
			Instantiate(SATORI, new Vector3(-150, -270f, 0), Quaternion.identity);
			break;
		case 7010:
			Instantiate(ORIN, new Vector3(250, -270f, 0), Quaternion.identity);
			break;
		// The same YINBALL prefab is spawned twice, mirrored at x=-160 and x=160.
		case 7410:
			Instantiate(YINBALL, new Vector3(-160, -270f, 0), Quaternion.identity);
			Instantiate(YINBALL, new Vector3(160, -270f, 0), Quaternion.identity);
			break;
		// The final group places four prefabs 100 units apart, from x=-150 to x=150.
		case 7710:
			Instantiate(REIMU_C, new Vector3(-150, -270f, 0), Quaternion.identity);
			Instantiate(MARISA_C, new Vector3(-50, -270f, 0), Quaternion.identity);
			Instantiate(YOUMU_C, new Vector3(50, -270f, 0), Quaternion.identity);
			Instantiate(SAKUYA_C, new Vector3(150, -270f, 0), Quaternion.identity);
			break;
		}

		// The increment comes after the switch, so the Update that starts with timer at 0 is the
		// one that spawns the first pair.
		timer ++;
	}
}
