/*
 * Runs the character portraits for a boss scene that has a defeated boss leaving and a new boss
 * arriving. Start hides all three poses of the four characters and shows the current character's
 * "raku" pose. Depart switches to "su" and slides CHAR_BOSS_LOSE to (97, -400, -8) over 2 seconds.
 * Arrive switches to "odoroki" and slides CHAR_BOSS_SU to (Arrival_X, Arrival_Y, -8) over 0.4
 * seconds. Depart is meant to run before Arrive, because Arrive hides the pose that Depart shows.
 */
using UnityEngine;

/**
 * 立ち絵管理クラス
 * @version 1.00 2013/06/13
 */
public class TatieManager2 : MonoBehaviour
{
	public GameObject CHAR_BOSS_LOSE;
	public GameObject CHAR_BOSS_SU;
	/// <summary>
	/// These are ints and are widened to floats for the iTween target, so the arrival point is
	/// always at whole units.
	/// </summary>
	public int Arrival_X;
	public int Arrival_Y;
	private int currentCharacter;
	private GameObject ACTIVE_CHAR_SU;
	private GameObject ACTIVE_CHAR_ODOROKI;
	private GameObject ACTIVE_CHAR_RAKU;
	private GameObject CHAR_REIMU_SU;
	private GameObject CHAR_REIMU_ODOROKI;
	private GameObject CHAR_REIMU_RAKU;
	private GameObject CHAR_MARISA_SU;
	private GameObject CHAR_MARISA_ODOROKI;
	private GameObject CHAR_MARISA_RAKU;
	private GameObject CHAR_YOUMU_SU;
	private GameObject CHAR_YOUMU_ODOROKI;
	private GameObject CHAR_YOUMU_RAKU;
	private GameObject CHAR_SAKUYA_SU;
	private GameObject CHAR_SAKUYA_ODOROKI;
	private GameObject CHAR_SAKUYA_RAKU;

	/** 初期化処理 */
	private void Start()
	{
		// Every portrait must be active at load, since GameObject.Find does not return inactive
		// objects.
		CHAR_REIMU_SU = GameObject.Find("reimu_su");
		CHAR_REIMU_ODOROKI = GameObject.Find("reimu_odoroki");
		CHAR_REIMU_RAKU = GameObject.Find("reimu_raku");
		CHAR_MARISA_SU = GameObject.Find("marisa_su");
		CHAR_MARISA_ODOROKI = GameObject.Find("marisa_odoroki");
		CHAR_MARISA_RAKU = GameObject.Find("marisa_raku");
		CHAR_YOUMU_SU = GameObject.Find("youmu_su");
		CHAR_YOUMU_ODOROKI = GameObject.Find("youmu_odoroki");
		CHAR_YOUMU_RAKU = GameObject.Find("youmu_raku");
		CHAR_SAKUYA_SU = GameObject.Find("sakuya_su");
		CHAR_SAKUYA_ODOROKI = GameObject.Find("sakuya_odoroki");
		CHAR_SAKUYA_RAKU = GameObject.Find("sakuya_raku");

		CHAR_REIMU_SU.SetActive(false);
		CHAR_REIMU_ODOROKI.SetActive(false);
		CHAR_REIMU_RAKU.SetActive(false);
		CHAR_MARISA_SU.SetActive(false);
		CHAR_MARISA_ODOROKI.SetActive(false);
		CHAR_MARISA_RAKU.SetActive(false);
		CHAR_YOUMU_SU.SetActive(false);
		CHAR_YOUMU_ODOROKI.SetActive(false);
		CHAR_YOUMU_RAKU.SetActive(false);
		CHAR_SAKUYA_SU.SetActive(false);
		CHAR_SAKUYA_ODOROKI.SetActive(false);
		CHAR_SAKUYA_RAKU.SetActive(false);

		currentCharacter = Common.getCurrentCharacter();
		// A character id outside the four cases leaves all three active references null.
		switch(currentCharacter){
		case Common.REIMU:
			ACTIVE_CHAR_SU = CHAR_REIMU_SU;
			ACTIVE_CHAR_ODOROKI = CHAR_REIMU_ODOROKI;
			ACTIVE_CHAR_RAKU = CHAR_REIMU_RAKU;
			break;
		case Common.MARISA:
			ACTIVE_CHAR_SU = CHAR_MARISA_SU;
			ACTIVE_CHAR_ODOROKI = CHAR_MARISA_ODOROKI;
			ACTIVE_CHAR_RAKU = CHAR_MARISA_RAKU;
			break;
		case Common.YOUMU:
			ACTIVE_CHAR_SU = CHAR_YOUMU_SU;
			ACTIVE_CHAR_ODOROKI = CHAR_YOUMU_ODOROKI;
			ACTIVE_CHAR_RAKU = CHAR_YOUMU_RAKU;
			break;
		case Common.SAKUYA:
			ACTIVE_CHAR_SU = CHAR_SAKUYA_SU;
			ACTIVE_CHAR_ODOROKI = CHAR_SAKUYA_ODOROKI;
			ACTIVE_CHAR_RAKU = CHAR_SAKUYA_RAKU;
			break;
		}
		ACTIVE_CHAR_RAKU.SetActive(true);
	}

	/** 退場専用処理(iTween) */
	private void Depart()
	{
		// Depart must run before Arrive: if Arrive runs first, it hides "su" but leaves "raku"
		// shown next to "odoroki".
		ACTIVE_CHAR_RAKU.SetActive(false);
		ACTIVE_CHAR_SU.SetActive(true);
		iTween.MoveTo(CHAR_BOSS_LOSE, new Vector3(97.0f, -400.0f, -8.0f), 2.0f);
	}

	/** 到着専用処理(iTween) */
	private void Arrive()
	{
		ACTIVE_CHAR_SU.SetActive(false);
		ACTIVE_CHAR_ODOROKI.SetActive(true);
		// For example, Arrival_X 97 and Arrival_Y -175 send the boss to (97, -175, -8), which
		// matches TatieManager1 except for the depth.
		iTween.MoveTo(CHAR_BOSS_SU, new Vector3(Arrival_X, Arrival_Y, -8.0f), 0.4f);

	}
}
