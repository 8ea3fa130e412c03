using UnityEngine;

public class Common : MonoBehaviour {
	public const int REIMU = 0;
	public const int MARISA = 1;
	public const int YOUMU = 2;
	public const int SAKUYA = 3;

	/// <summary>
	/// The same heroine numbers as REIMU..SAKUYA, for callers that cast to int.
	/// </summary>
	public enum characterListEnum { Reimu, Marisa, Youmu, Sakuya }

	/// <summary>
	/// Starts as REIMU; setCurrentCharacter stores any int as given.
	/// </summary>
	private static int nowCharacter = REIMU;

	public static int getCurrentCharacter(){
		return nowCharacter;
	}

	public static void setCurrentCharacter(int character){
		nowCharacter = character;
	}
	
}
