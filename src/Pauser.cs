using UnityEngine;

/// <summary>
/// The Escape pause. StageControl, on "MainCamera", keeps running; the stage under
/// PausableObject, the items under AllPauser and the player stop.
/// </summary>
public class Pauser {
	
	// The player's object, the one with Character, by character number.
	private static readonly string[] PLAYER_NAMES = { "Reimu_Back", "Marisa_Back", "Youmu_Back", "Sakuya_Back" };
	
	/// <summary>
	/// Turns off the enabled behaviours and holds each body still, keeping what is needed to give
	/// it back. A player already destroyed, or a scene with no AllPauser, is left out.
	/// </summary>
	public static void Pause(){
		GameObject playerObj = GameObject.Find(PLAYER_NAMES[Common.getCurrentCharacter()]);
		// Items dropped by enemies are parented to AllPauser rather than PausableObject.
		GameObject allPauserObj = GameObject.Find("AllPauser");
		GameObject.Find("PausableObject").GetComponent<Pausable>().pauseAll(new GameObject[] { playerObj, allPauserObj });
	}
	
	/// <summary>
	/// Gives back exactly what Pause stopped.
	/// </summary>
	public static void Resume(){
		GameObject.Find("PausableObject").GetComponent<Pausable>().resumeAll();
	}
}
