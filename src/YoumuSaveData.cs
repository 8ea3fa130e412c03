/*
 * Keeps two sets of game progress in static fields: one written by setData and read by the plain
 * getters, the other written by setDataEx and read by the Ex getters. Each set can be turned into
 * save text. Both setters treat -100 as "leave this field as it is", so a caller can change some
 * fields and pass -100 for the rest. Because the fields are static, the values outlive scene loads
 * and no instance of the component is needed.
 */
using UnityEngine;

public class YoumuSaveData : MonoBehaviour {
	/// <summary>
	/// Start values before any setData call: area 1, life 3, bomb 1, and 0 for score and highscore.
	/// </summary>
	static private int area = 1;
	static private int score;
	static private int life = 3;
	static private int bomb = 1;
	static private int highscore;
	
	static private int areaEx = 1;
	static private int scoreEx;
	static private int lifeEx = 3;
	static private int bombEx = 1;
	static private int highscoreEx;
	/// <summary>
	/// Held as an int: getContinueEx reads 0 as false and any other value as true.
	/// </summary>
	static private int iscontinueEx;
	
	/// <summary>
	/// Each -100 argument is first swapped for the field's current value, so setData(-100, 500,
	/// -100, -100, -100) changes only score, to 500. A field can never be set to -100 through here.
	/// </summary>
	public static void setData(int tmpArea, int tmpScore, int tmpLife, int tmpBomb, int tmpHighscore){
		if(tmpArea == -100){
			tmpArea = getArea();
		}
		if(tmpScore == -100){
			tmpScore = getScore();
		}
		if(tmpLife == -100){
			tmpLife = getLife();
		}
		if(tmpBomb == -100){
			tmpBomb = getBomb();
		}
		if(tmpHighscore == -100){
			tmpHighscore = getHighscore();
		}
		
		area = tmpArea;
		score = tmpScore;
		life = tmpLife;
		bomb = tmpBomb;
		highscore = tmpHighscore;
	}
	
	public static void setDataEx(int tmpArea, int tmpScore, int tmpLife, int tmpBomb, int tmpHighscore){
		// Passes -100 for the continue flag, so the flag keeps its current value.
		setDataEx(tmpArea, tmpScore, tmpLife, tmpBomb, tmpHighscore, -100);
	}
	
	public static void setDataEx(int tmpArea, int tmpScore, int tmpLife, int tmpBomb, int tmpHighscore, int tmpIsContinue){
		if(tmpArea == -100){
			tmpArea = getAreaEx();
		}
		if(tmpScore == -100){
			tmpScore = getScoreEx();
		}
		if(tmpLife == -100){
			tmpLife = getLifeEx();
		}
		if(tmpBomb == -100){
			tmpBomb = getBombEx();
		}
		if(tmpHighscore == -100){
			tmpHighscore = getHighscoreEx();
		}
		if(tmpIsContinue == -100){
			// The kept flag goes through getContinueEx, so a stored 5 is written back as 1.
			if(getContinueEx()){
				tmpIsContinue = 1;
			}else{
				tmpIsContinue = 0;
			}
		}
		
		areaEx = tmpArea;
		scoreEx = tmpScore;
		lifeEx = tmpLife;
		bombEx = tmpBomb;
		highscoreEx = tmpHighscore;
		iscontinueEx = tmpIsContinue;
	}
	
	public static int getArea(){
		return area;
	}
	
	public static int getScore(){
		return score;
	}
	
	public static int getLife(){
		return life;
	}
	
	public static int getBomb(){
		return bomb;
	}
	
	public static int getHighscore(){
		return highscore;
	}
	
	
	public static int getAreaEx(){
		return areaEx;
	}
	
	public static int getScoreEx(){
		return scoreEx;
	}
	
	public static int getLifeEx(){
		return lifeEx;
	}
	
	public static int getBombEx(){
		return bombEx;
	}
	
	public static int getHighscoreEx(){
		return highscoreEx;
	}
	
	public static bool getContinueEx(){
		if(iscontinueEx == 0){
			return false;
		}
		return true;
	}
	
	public static string getSaveData(){
		string saveData = string.Empty;
		// One key=value line per field, each ended by Environment.NewLine, which is CRLF on
		// Windows and LF elsewhere.
		saveData =          "youmu_area="       + area.ToString()      + System.Environment.NewLine;
		saveData = saveData+"youmu_score="      + score.ToString()     + System.Environment.NewLine;
		saveData = saveData+"youmu_life="       + life.ToString()      + System.Environment.NewLine;
		saveData = saveData+"youmu_bomb="       + bomb.ToString()      + System.Environment.NewLine;
		saveData = saveData+"youmu_highscore="  + highscore.ToString() + System.Environment.NewLine;
		
		return saveData;
	}
	
	public static string getSaveDataEx(){
		string saveData = string.Empty;
		saveData =          "youmu_area="       + areaEx.ToString()      + System.Environment.NewLine;
		saveData = saveData+"youmu_score="      + scoreEx.ToString()     + System.Environment.NewLine;
		saveData = saveData+"youmu_life="       + lifeEx.ToString()      + System.Environment.NewLine;
		saveData = saveData+"youmu_bomb="       + bombEx.ToString()      + System.Environment.NewLine;
		saveData = saveData+"youmu_highscore="  + highscoreEx.ToString() + System.Environment.NewLine;
		// Uses the same keys as getSaveData, with youmu_iscontinue added as the last line.
		saveData = saveData+"youmu_iscontinue=" + iscontinueEx.ToString() + System.Environment.NewLine;
		
		return saveData;
	}
	
	
}
