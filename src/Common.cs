using UnityEngine;

public class Common : MonoBehaviour {
	private const int REIMU = 0;
	private const int MARISA = 1;
	private const int YOUMU = 2;
	private const int SAKUYA = 3;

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
