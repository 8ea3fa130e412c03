/*
 * Shows the current character's portrait for a boss scene. Start finds and hides both poses of all
 * four characters, picks the pair for the character returned by Common.getCurrentCharacter, and
 * shows its "su" pose. Arrive swaps to the "odoroki" pose and uses iTween to move the boss
 * portrait to (97, -175, 0) over 0.4 seconds.
 */
using UnityEngine;

/**
 * 立ち絵管理クラス
 * @version 1.00 2013/06/13
 */
public class TatieManager1 : MonoBehaviour
{
	public GameObject CHAR_BOSS_SU;
	private int currentCharacter;
	private GameObject ACTIVE_CHAR_SU;
	private GameObject ACTIVE_CHAR_ODOROKI;
	private GameObject CHAR_REIMU_SU;
	private GameObject CHAR_REIMU_ODOROKI;
	private GameObject CHAR_MARISA_SU;
	private GameObject CHAR_MARISA_ODOROKI;
	private GameObject CHAR_YOUMU_SU;
	private GameObject CHAR_YOUMU_ODOROKI;
	private GameObject CHAR_SAKUYA_SU;
	private GameObject CHAR_SAKUYA_ODOROKI;

	/** 初期化処理 */
	private void Start()
	{
		// Find only returns active objects, so every portrait must be active at scene load.
		// Otherwise the SetActive calls below would fail on a null reference.
		CHAR_REIMU_SU = GameObject.Find("reimu_su");
		CHAR_REIMU_ODOROKI = GameObject.Find("reimu_odoroki");
		CHAR_MARISA_SU = GameObject.Find("marisa_su");
		CHAR_MARISA_ODOROKI = GameObject.Find("marisa_odoroki");
		CHAR_YOUMU_SU = GameObject.Find("youmu_su");
		CHAR_YOUMU_ODOROKI = GameObject.Find("youmu_odoroki");
		CHAR_SAKUYA_SU = GameObject.Find("sakuya_su");
		CHAR_SAKUYA_ODOROKI = GameObject.Find("sakuya_odoroki");

		CHAR_REIMU_SU.SetActive(false);
		CHAR_REIMU_ODOROKI.SetActive(false);
		CHAR_MARISA_SU.SetActive(false);
		CHAR_MARISA_ODOROKI.SetActive(false);
		CHAR_YOUMU_SU.SetActive(false);
		CHAR_YOUMU_ODOROKI.SetActive(false);
		CHAR_SAKUYA_SU.SetActive(false);
		CHAR_SAKUYA_ODOROKI.SetActive(false);

		currentCharacter = Common.getCurrentCharacter();
		// The id must be one of the four cases; otherwise both active references stay null.
		switch(currentCharacter){
		case Common.REIMU:
			ACTIVE_CHAR_SU = CHAR_REIMU_SU;
			ACTIVE_CHAR_ODOROKI = CHAR_REIMU_ODOROKI;
			break;
		case Common.MARISA:
			ACTIVE_CHAR_SU = CHAR_MARISA_SU;
			ACTIVE_CHAR_ODOROKI = CHAR_MARISA_ODOROKI;
			break;
		case Common.YOUMU:
			ACTIVE_CHAR_SU = CHAR_YOUMU_SU;
			ACTIVE_CHAR_ODOROKI = CHAR_YOUMU_ODOROKI;
			break;
		case Common.SAKUYA:
			ACTIVE_CHAR_SU = CHAR_SAKUYA_SU;
			ACTIVE_CHAR_ODOROKI = CHAR_SAKUYA_ODOROKI;
			break;
		}
		ACTIVE_CHAR_SU.SetActive(true);
	}

	/** 到着専用処理(iTween) */
	private void Arrive()
	{
		ACTIVE_CHAR_SU.SetActive(false);
		ACTIVE_CHAR_ODOROKI.SetActive(true);
		// The portrait swap happens at once, while the boss portrait takes 0.4 seconds to reach
		// its point.
		iTween.MoveTo(CHAR_BOSS_SU, new Vector3(97.0f, -175.0f, 0.0f), 0.4f);
	}

}
