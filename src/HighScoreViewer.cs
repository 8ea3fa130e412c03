/*
 * Shows one high score per character in four GUIText fields, each tinted with a fixed colour.
 * Start fills them with the normal-mode scores and sets the colours. RefreshNormalScore and
 * RefreshEXScore only rewrite the texts. The confirmation windows reach these private methods by
 * name through SendMessage after wiping scores.
 */
using UnityEngine;

/**
 * ハイスコア表示クラス
 * @version 1.00 2013/07/15
 */
public class HighScoreViewer : MonoBehaviour
{
	public GUIText ReimuScoreText;
	public GUIText MarisaScoreText;
	public GUIText YoumuScoreText;
	public GUIText SakuyaScoreText;
	private int totalScore;
	/// <summary>
	/// The four tints are RGBA values from 0 to 1, all fully opaque. They are applied only in
	/// Start, so a refresh keeps them.
	/// </summary>
	private Color reimuC = new Color(1.0f, 0.15f, 0.08f, 1.0f);
	private Color marisaC = new Color(0.96f, 1.0f, 0.0f, 1.0f);
	private Color youmuC = new Color(0.01f, 0.58f, 0.0f, 1.0f);
	private Color sakuyaC = new Color(0.12f, 0.0f, 1.0f, 1.0f);

	/** 初期化処理 */
	private void Start()
	{
		ReimuScoreText.text = "" + ReimuSaveData.getHighscore();
		MarisaScoreText.text = "" + MarisaSaveData.getHighscore();
		YoumuScoreText.text = "" + YoumuSaveData.getHighscore();
		SakuyaScoreText.text = "" + SakuyaSaveData.getHighscore();

		ReimuScoreText.color = reimuC;
		MarisaScoreText.color = marisaC;
		YoumuScoreText.color = youmuC;
		SakuyaScoreText.color = sakuyaC;
	}

	/**
	 * ハイスコアを再読み込みし、通常モードの時のテキストを更新。
	 */
	private void RefreshNormalScore()
	{
		// Re-reads the saved normal-mode scores, so a wipe just made by the confirmation window
		// appears right away.
		ReimuScoreText.text = "" + ReimuSaveData.getHighscore();
		MarisaScoreText.text = "" + MarisaSaveData.getHighscore();
		YoumuScoreText.text = "" + YoumuSaveData.getHighscore();
		SakuyaScoreText.text = "" + SakuyaSaveData.getHighscore();
	}

	/**
	 * ハイスコアを再読み込みし、EXモードの時のテキストを更新。
	 */
	private void RefreshEXScore()
	{
		// Uses the Ex getters, so the same four fields switch to showing EX-mode scores.
		ReimuScoreText.text = "" + ReimuSaveData.getHighscoreEx();
		MarisaScoreText.text = "" + MarisaSaveData.getHighscoreEx();
		YoumuScoreText.text = "" + YoumuSaveData.getHighscoreEx();
		SakuyaScoreText.text = "" + SakuyaSaveData.getHighscoreEx();
	}
}
