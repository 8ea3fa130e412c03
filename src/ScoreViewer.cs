/*
 * Builds the result screen once in Start. It hides all character images and shows the images for
 * the current character. It computes the total as the score plus lives times LifeMagnification
 * plus bombs times BombMagnification. If that total is higher than the character's saved high
 * score, it stores the total and shows the high-score banner. Finally it calls that character's
 * SaveAndLoad.init*SaveData method and shows the total.
 */
using UnityEngine;

/**
 * スコア画面のテキスト収集・表示クラス
 * @version 1.00 2013/04/15
 */
public class ScoreViewer : MonoBehaviour
{
	public GUIText ScoreText;
	public GUIText LifeNum;
	public GUIText LifeScore;
	public GUIText BombNum;
	public GUIText BombScore;
	public GUIText TotalScore;
	public int LifeMagnification;
	public int BombMagnification;
	private int currentCharacter;
	private int totalScore;
	private GameObject BustUpReimu;
	private GameObject BustUpMarisa;
	private GameObject BustUpYoumu;
	private GameObject BustUpSakuya;
	private GameObject MiniReimu;
	private GameObject MiniMarisa;
	private GameObject MiniYoumu;
	private GameObject MiniSakuya;
	private GameObject HighScoreUpdate;

	/** 初期化処理 */
	private void Start()
	{
		// GameObject.Find returns only active objects, so these must be active when the scene
		// starts. After the deactivation below, a second lookup would not find them.
		BustUpReimu = GameObject.Find("char_reimu_on");
		BustUpMarisa = GameObject.Find("char_marisa_on");
		BustUpYoumu = GameObject.Find("char_myon_on");
		BustUpSakuya = GameObject.Find("char_sakuya_on");
		MiniReimu = GameObject.Find("Mini_Clear_Reimu");
		MiniMarisa = GameObject.Find("Mini_Clear_Marisa");
		MiniYoumu = GameObject.Find("Mini_Clear_Youmu");
		MiniSakuya = GameObject.Find("Mini_Clear_Sakuya");
		HighScoreUpdate = GameObject.Find("HighScoreUpdate");
		BustUpReimu.SetActive(false);
		BustUpMarisa.SetActive(false);
		BustUpYoumu.SetActive(false);
		BustUpSakuya.SetActive(false);
		MiniReimu.SetActive(false);
		MiniMarisa.SetActive(false);
		MiniYoumu.SetActive(false);
		MiniSakuya.SetActive(false);
		HighScoreUpdate.SetActive(false);

		currentCharacter = Common.getCurrentCharacter();

		//スコア表示のテキスト反映
		ScoreText.text = "" + CommonControl.getScore();
		LifeNum.text = "" + CommonControl.getLife();
		LifeScore.text = "" + (CommonControl.getLife() * LifeMagnification);
		BombNum.text = "" + CommonControl.getBomb();
		BombScore.text = "" + (CommonControl.getBomb() * BombMagnification);
		// For example, a score of 100000 with 2 lives, LifeMagnification 10000, 1 bomb and
		// BombMagnification 5000 gives 100000 + 20000 + 5000 = 125000.
		totalScore = CommonControl.getScore() + (CommonControl.getLife() * LifeMagnification) + (CommonControl.getBomb() * BombMagnification);

		//画像表示
		if(currentCharacter == Common.REIMU){
			BustUpReimu.SetActive(true);
			MiniReimu.SetActive(true);
			// Strictly greater, so a total that only ties the saved high score neither saves it
			// nor shows the banner.
			if(totalScore > ReimuSaveData.getHighscore()){
				ReimuSaveData.setData(-100, -100, -100, -100, totalScore);
				HighScoreUpdate.SetActive(true);
			}
			// Runs whether or not the record was beaten.
			SaveAndLoad.initReimuSaveData();
		}else if(currentCharacter == Common.MARISA){
			BustUpMarisa.SetActive(true);
			MiniMarisa.SetActive(true);
			if(totalScore > MarisaSaveData.getHighscore()){
				MarisaSaveData.setData(-100, -100, -100, -100, totalScore);
				HighScoreUpdate.SetActive(true);
			}
			SaveAndLoad.initMarisaSaveData();
		}else if(currentCharacter == Common.YOUMU){
			BustUpYoumu.SetActive(true);
			MiniYoumu.SetActive(true);
			if(totalScore > YoumuSaveData.getHighscore()){
				YoumuSaveData.setData(-100, -100, -100, -100, totalScore);
				HighScoreUpdate.SetActive(true);
			}
			SaveAndLoad.initYoumuSaveData();
		}else if(currentCharacter == Common.SAKUYA){
			BustUpSakuya.SetActive(true);
			MiniSakuya.SetActive(true);
			if(totalScore > SakuyaSaveData.getHighscore()){
				SakuyaSaveData.setData(-100, -100, -100, -100, totalScore);
				HighScoreUpdate.SetActive(true);
			}
			SaveAndLoad.initSakuyaSaveData();
		}
		// An id matching none of the four characters leaves every image hidden and saves nothing,
		// but the total is still shown.
		TotalScore.text = "" + totalScore;
	}
}
