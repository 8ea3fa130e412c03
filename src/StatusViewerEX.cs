/*
 * Debug overlay for the Ex save slots. While showDebugFlag is on, Update rebuilds StatusText every
 * frame from each character's Ex area, score, life and bomb. R, M, Y and S write fixed values into
 * that character's Ex data with setDataEx and then call SaveAndLoad.SaveEx. Q fades out and loads
 * sceneName, and C toggles the overlay.
 */
using UnityEngine;

// ステータスを画面に表示するスクリプト
public class StatusViewerEX : MonoBehaviour
{
	// ステータス表示用GUIText
	public GUIText StatusText;

	// リザルトシーンに飛ぶ用
	public string sceneName;
	// フェードアウトの時間
	public float fadeOutSecond;

	// デバッグデータを表示するかどうか
	private bool showDebugFlag = true;

	void Start ()
	{
		return;
	}
	
	void Update ()
	{
		if (showDebugFlag)
		{
			this.StatusText.text = 
				"れいむエリア = " + ReimuSaveData.getAreaEx () +
				"\r\nれいむスコア = " + ReimuSaveData.getScoreEx () +
				"\r\nれいむライフ = " + ReimuSaveData.getLifeEx () +
				"\r\nれいむボム = " + ReimuSaveData.getBombEx () + 
				"\r\nまりさエリア = " + MarisaSaveData.getAreaEx () +
				"\r\nまりさスコア = " + MarisaSaveData.getScoreEx () +
				"\r\nまりさライフ = " + MarisaSaveData.getLifeEx () +
				"\r\nまりさボム = " + MarisaSaveData.getBombEx () + 
				"\r\nみょんエリア = " + YoumuSaveData.getAreaEx () +
				"\r\nみょんスコア = " + YoumuSaveData.getScoreEx () +
				"\r\nみょんライフ = " + YoumuSaveData.getLifeEx () +
				"\r\nみょんボム = " + YoumuSaveData.getBombEx () + 
				"\r\nさくやエリア = " + SakuyaSaveData.getAreaEx () +
				"\r\nさくやスコア = " + SakuyaSaveData.getScoreEx () +
				"\r\nさくやライフ = " + SakuyaSaveData.getLifeEx () +
				"\r\nさくやボム = " + SakuyaSaveData.getBombEx () +
				"\r\n[チート]れいむ:R まりさ:M みょん:Y さくや：S" +
				"\r\n[チート]エンディング:Q" +
				"\r\n表示ON/OFF:C";
		}
		// The key checks do not depend on showDebugFlag, so they work while the overlay is hidden.
		if (Input.GetKeyDown (KeyCode.R))
		{
			ReimuSaveData.setDataEx(6, -100, 9, 9, 1);
			SaveAndLoad.SaveEx ();
		}
		if (Input.GetKeyDown (KeyCode.M))
		{
			MarisaSaveData.setDataEx(6, -100, 9, 9, 1);
			SaveAndLoad.SaveEx ();
		}
		if (Input.GetKeyDown (KeyCode.Y))
		{
			YoumuSaveData.setDataEx(6, -100, 9, 9, 1);
			SaveAndLoad.SaveEx ();
		}
		if (Input.GetKeyDown (KeyCode.S))
		{
			SakuyaSaveData.setDataEx(6, -100, 9, 9, 1);
			SaveAndLoad.SaveEx ();
		}
		if (Input.GetKeyDown (KeyCode.Q))
		{
			CameraFade.StartAlphaFade(Color.black, false, this.fadeOutSecond, 0, () => { Application.LoadLevel(this.sceneName); });
		}
		if (Input.GetKeyDown (KeyCode.C))
		{
			if (showDebugFlag)
			{
				showDebugFlag = false;
				// Update stops rewriting the text once the flag is off, so it is cleared here;
				// otherwise the last values would stay on screen.
				this.StatusText.text = "";
			}
			else
			{
				showDebugFlag = true;
			}
		}
	}
}
