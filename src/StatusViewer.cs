/*
 * Debug overlay. While showDebugFlag is on, Update rebuilds StatusText every frame from each
 * character's saved area, score, life and bomb. R, M, Y and S write fixed values into that
 * character's save data with setData and then call SaveAndLoad.Save. Q fades out and loads
 * sceneName, and C toggles the overlay.
 */
using UnityEngine;

// ステータスを画面に表示するスクリプト
public class StatusViewer : MonoBehaviour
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
				"れいむエリア = " + ReimuSaveData.getArea () +
				"\r\nれいむスコア = " + ReimuSaveData.getScore () +
				"\r\nれいむライフ = " + ReimuSaveData.getLife () +
				"\r\nれいむボム = " + ReimuSaveData.getBomb () + 
				"\r\nまりさエリア = " + MarisaSaveData.getArea () +
				"\r\nまりさスコア = " + MarisaSaveData.getScore () +
				"\r\nまりさライフ = " + MarisaSaveData.getLife () +
				"\r\nまりさボム = " + MarisaSaveData.getBomb () + 
				"\r\nみょんエリア = " + YoumuSaveData.getArea () +
				"\r\nみょんスコア = " + YoumuSaveData.getScore () +
				"\r\nみょんライフ = " + YoumuSaveData.getLife () +
				"\r\nみょんボム = " + YoumuSaveData.getBomb () + 
				"\r\nさくやエリア = " + SakuyaSaveData.getArea () +
				"\r\nさくやスコア = " + SakuyaSaveData.getScore () +
				"\r\nさくやライフ = " + SakuyaSaveData.getLife () +
				"\r\nさくやボム = " + SakuyaSaveData.getBomb () +
				"\r\n[チート]れいむ:R まりさ:M みょん:Y さくや：S" +
				"\r\n[チート]エンディング:Q" +
				"\r\n表示ON/OFF:C";
		}
		// The key checks do not depend on showDebugFlag, so they work while the overlay is hidden.
		if (Input.GetKeyDown (KeyCode.R))
		{
			ReimuSaveData.setData(-100, -100, 9, 9, 1);
			SaveAndLoad.Save ();
		}
		if (Input.GetKeyDown (KeyCode.M))
		{
			MarisaSaveData.setData(-100, -100, 9, 9, 1);
			SaveAndLoad.Save ();
		}
		if (Input.GetKeyDown (KeyCode.Y))
		{
			YoumuSaveData.setData(-100, -100, 9, 9, 1);
			SaveAndLoad.Save ();
		}
		if (Input.GetKeyDown (KeyCode.S))
		{
			SakuyaSaveData.setData(-100, -100, 9, 9, 1);
			SaveAndLoad.Save ();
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
