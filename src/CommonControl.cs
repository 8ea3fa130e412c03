/*
 * Holds run-wide player state in static fields: lives, bombs, score, continue flag and shot power,
 * plus one-shot flags that request sound effects and cut-ins. Other scripts read and change these
 * through the static getters and setters, and scorePlus also grants extra lives when the score
 * crosses thresholds. paramInit restores the defaults for life, bomb, score and power.
 */
using UnityEngine;

public class CommonControl : MonoBehaviour {
	private const int DEF_LIFE = 3;
    private const int DEF_BOMB = 1;
	private const int DEF_SCORE = 0;
	private const int DEF_ISCONTINUE = 0;
    private const int DEF_POWER = 1;

    private const int SHOT_MAX = 3;
    private const int SHOT_MIN = 1;

    private static int lifeNum = DEF_LIFE;
    private static int bombNum = DEF_BOMB;
	private static int score = DEF_SCORE;
	private static int  iscontinue= DEF_ISCONTINUE;
    private static int shotPower = DEF_POWER;
    /// <summary>
    /// Request flags raised by gameplay code, such as doPlayPangSe from usagi hits and
    /// doPlayExtendSe from scorePlus; no method in this class resets them.
    /// </summary>
    public static bool doPlayPangSe;
    public static bool doPlayShotSe;
    public static bool doPlayLoseSe;
    public static bool doPlayPowerUpSe;
    public static bool doPlayMaspaSe;
    public static bool doPlayExtendSe;
    public static bool doPlayThunderSe;
    public static bool doPlaySukimaSe;
    public static bool doIkuCutin;
    public static bool doReimuCutin;
    public static bool doMarisaCutin;
    public static bool doYoumuCutin;
    public static bool doSakuyaCutin;
    public static bool doPlayBakuhatsuSe;
    public static bool doPlayDaijaSe;
    public static bool doPlayMokouShotSe;
    public static bool doPlaySukimaChenSe;

    // Use this for initialization
	void Start () {

	}

    // Update is called once per frame
    void Update () {
	}

	#region Life管理関連

    /// <summary>
    /// ライフ取得
    /// </summary>
    public static int getLife() {
        return lifeNum;
    }

    /// <summary>
    /// ライフ設定
    /// </summary>
    public static void setLife(int life) {
        lifeNum = life;
    }

    /// <summary>
    /// ライフを１ふやす
    /// </summary>
    public static void lifeIncrement() {

        //リミットなし


        lifeNum++;
    }

    /// <summary>
    /// ライフを１へらす
    /// </summary>
    public static void lifeDecrement() {
        // Unlike bombDecrement, lives are not floored at zero here.
        lifeNum--;

    }

	#endregion

	#region Bomb管理関連

    /// <summary>
    /// ボム取得
    /// </summary>
    public static int getBomb() {
        return bombNum;
    }

	/// <summary>
	/// ボム設定
	/// </summary>
	public static void setBomb(int bomb) {
		bombNum = bomb;
	}

	/// <summary>
	/// ボムを１ふやす
	/// </summary>
	public static void bombIncrement() {

		//リミットなし


		bombNum++;
	}

	/// <summary>
	/// ボムを１へらす
	/// </summary>
	public static void bombDecrement() {
		// Keeps bombs at zero or above; a call at zero does nothing.
		if (bombNum > 0){
			bombNum--;
		}
	}

	#endregion

	#region Score管理関連

	/// <summary>
	/// スコア取得
	/// </summary>
	public static int getScore() {
		return score;
	}

	/// <summary>
	/// スコア設定
	/// </summary>
	public static void setScore(int nowScore) {
		score = nowScore;
	}

	#endregion

    #region Iscontinue管理関連
    
    /// <summary>
    /// コンティニュー取得
    /// </summary>
    public static int getContinue() {
        return iscontinue;
    }

    /// <summary>
    /// Iscontinue設定
    /// </summary>
    public static void setContinue(bool nowContinue) {
        // Stored as 1 or 0 rather than bool, and paramInit leaves it unchanged.
        if (nowContinue){
            iscontinue = 1;
        }else{
            iscontinue = 0;
        }
    }

    #endregion

	#region Score増減(汎用処理)

	public static void scorePlus(int plusScore)  {
		//最大得点は2,147,483,647。
		//int型の最大値・最小値は、-2,147,483,648～2,147,483,647です。
		
		long before = score;
		// The sum is taken in long, so adding near int.MaxValue cannot wrap before the cap below.
		long after = before + plusScore;
		// The else-if chain grants at most one life per call: at 1, 2 and 4 million, then at each
		// multiple of 8 million. For example, 7,990,000 plus 20,000 gives floors of 0 and 1, so an
		// extend fires.
		if (before < 1000000 && after >= 1000000){
			doPlayExtendSe = true;
			lifeIncrement ();
		} else if (before < 2000000 && after >= 2000000){
			doPlayExtendSe = true;
			lifeIncrement ();
		} else if (before < 4000000 && after >= 4000000){
			doPlayExtendSe = true;
			lifeIncrement ();
		} else if (Mathf.Floor (before / 8000000) < Mathf.Floor (after / 8000000)){
			doPlayExtendSe = true;
			lifeIncrement ();
		}
		
		// Clamps at int.MaxValue; otherwise after is below the max, so the int add cannot
		// overflow.
		if (after >= int.MaxValue){
			score = int.MaxValue;
		} else {
			score = score + plusScore;
		}
	}
	#endregion

    #region Power管理関連

    //パワー用加算メソッド
    public static void powerIncrement() {

        // Power moves within SHOT_MIN..SHOT_MAX (1..3); setPower below stores its value without
        // this range.
        if (shotPower < SHOT_MAX) {
            shotPower++;
        }
    }

    //パワー用減算メソッド
    public static void powerDecrement() {

        if (shotPower > SHOT_MIN) {
            shotPower--;
        }
    }

    /// <summary>
    /// power取得
    /// </summary>
    public static int getPower() {
        return shotPower;
    }

    /// <summary>
    /// powerセット
    /// </summary>
    public static void setPower(int power) {
        shotPower = power;
    }

    /// <summary>
    /// power初期化
    /// </summary>
    public static void initPower() {
        shotPower = DEF_POWER;
    }

    #endregion

	//共通パラメータ初期設定
	public static void paramInit(){
        lifeNum = DEF_LIFE;
        bombNum = DEF_BOMB;
	    score = DEF_SCORE;
        shotPower = DEF_POWER;
	}



}
