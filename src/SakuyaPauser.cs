using UnityEngine;

/// <summary>
/// Sakuya's time stop, kept by the Pausable on "PausableObject". Character calls Pause as the
/// super starts, after adding the player and the camera as ignored objects, and addTarget after
/// each volley of knives; StageControl calls Resume as the super ends.
/// </summary>
public class SakuyaPauser {
	
	/// <summary>
	/// Freezes everything under PausableObject except the ignored objects.
	/// </summary>
	public static void Pause(){
		GameObject.Find("PausableObject").GetComponent<Pausable>().pauseSuper();
	}
	
	/// <summary>
	/// Freezes what was registered with addSuperPausingRigidbody since the last call.
	/// </summary>
	public static void addTarget(){
		GameObject.Find("PausableObject").GetComponent<Pausable>().pauseSuperTargets();
	}
	
	/// <summary>
	/// Gives back all the time stop froze. SakuyaKnifeCheker re-enables any knife Bullet still off.
	/// </summary>
	public static void Resume(){
		GameObject.Find("PausableObject").GetComponent<Pausable>().resumeSuper();
	}
}
