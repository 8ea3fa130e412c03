/*
 * Builds the results screen once, in Start. It finds and hides the portrait, mini-image and
 * high-score objects, fills the GUIText fields with score, life and bomb values from
 * CommonControl, and sums them into totalScore. For the character from Common.getCurrentCharacter,
 * it shows that character's images. If the total beats the saved Ex high score, it writes the
 * total with setDataEx and shows the banner. The matching SaveAndLoad.init…SaveDataEx call runs in
 * both cases.
 */
using UnityEngine;

public class ScoreViewerEX : MonoBehaviour {
    // ライフ残機のスコアでの倍率
    public int LifeMagnification;
    // ボム数のスコアでの倍率
    public int BombMagnification;


    // 最終スコア表示用GUIText
    public GUIText ScoreText;
    // ライフ数表示用GUIText
    public GUIText LifeNum;
    // ライフのスコア表示用GUIText
    public GUIText LifeScore;
    // ボム数表示用GUIText
    public GUIText BombNum;
    // ボムのスコア表示用GUIText
    public GUIText BombScore;
    // 総合スコア表示用GUIText
    public GUIText TotalScore;
    
    // 現在選択キャラクター
    private int currentCharacter;
    
    // 総合スコア計算用
    private int totalScore;
    
    // リザルト画面用
    // バストアップ
    private GameObject BustUpReimu;
    private GameObject BustUpMarisa;
    private GameObject BustUpYoumu;
    private GameObject BustUpSakuya;
    // Mini立ち絵
    private GameObject MiniReimu;
    private GameObject MiniMarisa;
    private GameObject MiniYoumu;
    private GameObject MiniSakuya;
    // ハイスコア更新時画像
    private GameObject HighScoreUpdate;
    
    void Start() {
        // Epilogue画像初期化
        // バストアップ
        this.BustUpReimu  = GameObject.Find ("char_reimu_on") ;
        this.BustUpMarisa = GameObject.Find ("char_marisa_on") ;
        this.BustUpYoumu  = GameObject.Find ("char_myon_on") ;
        this.BustUpSakuya = GameObject.Find ("char_sakuya_on") ;
        // Miniイメージ
        this.MiniReimu  = GameObject.Find ("Mini_Clear_Reimu") ;
        this.MiniMarisa = GameObject.Find ("Mini_Clear_Marisa") ;
        this.MiniYoumu  = GameObject.Find ("Mini_Clear_Youmu") ;
        this.MiniSakuya = GameObject.Find ("Mini_Clear_Sakuya") ;
        // ハイスコア更新時画像
        this.HighScoreUpdate = GameObject.Find ("HighScoreUpdate") ;
        
        // すべてfalseにしておく
        this.BustUpReimu.SetActive(false) ;
        this.BustUpMarisa.SetActive(false) ;
        this.BustUpYoumu.SetActive(false) ;
        this.BustUpSakuya.SetActive(false) ;
        this.MiniReimu.SetActive(false) ;
        this.MiniMarisa.SetActive(false) ;
        this.MiniYoumu.SetActive(false) ;
        this.MiniSakuya.SetActive(false) ;
        this.HighScoreUpdate.SetActive(false) ;
        
        // 選択キャラクター取得
        this.currentCharacter = Common.getCurrentCharacter();

		// Concatenating with "" turns each int into its decimal text.
		this.ScoreText.text = "" +  CommonControl.getScore();
		this.LifeNum.text   = "" +  CommonControl.getLife();
		this.LifeScore.text = "" +  CommonControl.getLife() * this.LifeMagnification;
		this.BombNum.text   = "" +  CommonControl.getBomb();
		this.BombScore.text = "" +  CommonControl.getBomb() * this.BombMagnification;
		
		// For example, score 120000, 2 lives at 5000 and 3 bombs at 1000 give 120000 + 10000 +
		// 3000 = 133000.
		this.totalScore = 
			CommonControl.getScore() +
			CommonControl.getLife() * this.LifeMagnification +
			CommonControl.getBomb() * this.BombMagnification;
		
		// 選択キャラクターとHighScoreの判定
        // れいむHighScore判定
        if (this.currentCharacter == Common.REIMU) {
            // 立ち絵表示
            this.BustUpReimu.SetActive(true) ;
            // Mini立ち絵表示
            this.MiniReimu.SetActive(true) ;
            // The comparison is strict, so equalling the stored high score neither saves nor shows
            // the banner. Only the fifth setDataEx argument comes from this run; the first four
            // are fixed at -100.
            if (this.totalScore > ReimuSaveData.getHighscoreEx()) {
                ReimuSaveData.setDataEx (-100, -100, -100, -100, this.totalScore);
                // ハイスコア更新表示ON
                this.HighScoreUpdate.SetActive(true) ;
            }
            SaveAndLoad.initReimuSaveDataEx ();
        // まりさHighScore判定
        } else if (this.currentCharacter == Common.MARISA) {
            // 立ち絵表示
            this.BustUpMarisa.SetActive(true);
            // Mini立ち絵表示
            this.MiniMarisa.SetActive(true) ;
            if (this.totalScore > MarisaSaveData.getHighscoreEx()) {
                MarisaSaveData.setDataEx (-100, -100, -100, -100, this.totalScore);
                // ハイスコア更新表示ON
                this.HighScoreUpdate.SetActive(true) ;
            }
            SaveAndLoad.initMarisaSaveDataEx ();
        // みょんHighScore判定
        } else if (this.currentCharacter == Common.YOUMU) {
            // 立ち絵表示
            this.BustUpYoumu.SetActive(true);
            // Mini立ち絵表示
            this.MiniYoumu.SetActive(true) ;
            if (this.totalScore > YoumuSaveData.getHighscoreEx()) {
                YoumuSaveData.setDataEx (-100, -100, -100, -100, this.totalScore);
                // ハイスコア更新表示ON
                this.HighScoreUpdate.SetActive(true) ;
            }
            SaveAndLoad.initYoumuSaveDataEx ();
        // さくやHighScore判定
        } else if (this.currentCharacter == Common.SAKUYA) {
            // 立ち絵表示
            this.BustUpSakuya.SetActive(true);
            // Mini立ち絵表示
            this.MiniSakuya.SetActive(true) ;
            if (this.totalScore > SakuyaSaveData.getHighscoreEx()) {
                SakuyaSaveData.setDataEx (-100, -100, -100, -100, this.totalScore);
                // ハイスコア更新表示ON
                this.HighScoreUpdate.SetActive(true) ;
            }
            SaveAndLoad.initSakuyaSaveDataEx ();
        }

		// This runs after the branch. For a character value matching none of the four, no image
		// appears and nothing is saved, but the total is still displayed.
		this.TotalScore.text = "" + this.totalScore;
    }
}
