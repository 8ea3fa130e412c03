using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the stage object "PausableObject", the parent of spawned objects. Holds what the Escape
/// pause (Pauser) and Sakuya's time stop (SakuyaPauser) have stopped, so that each resume gives
/// back exactly that. The state lives on this scene object, so it goes away with the stage.
/// </summary>
public class Pausable : MonoBehaviour {
	
	// Objects the time stop leaves running, with their subtrees: the player and the camera.
	private List<GameObject> ignoreObjects = new List<GameObject>();
	
	// Objects spawned during the time stop, frozen by the next pauseSuperTargets.
	private List<GameObject> superPausingObjects = new List<GameObject>();
	
	// What the Escape pause stopped.
	private PausedSet paused = new PausedSet();
	
	// What the time stop stopped.
	private PausedSet superPaused = new PausedSet();
	
	/// <summary>
	/// Registers an object spawned while the time stop runs; the next SakuyaPauser.addTarget
	/// freezes it and its subtree, wherever it is parented.
	/// </summary>
	public void addSuperPausingRigidbody(GameObject obj){
		superPausingObjects.Add(obj);
	}
	
	/// <summary>
	/// Keeps obj and its subtree running through the time stop. The list is cleared when the time
	/// stop ends.
	/// </summary>
	public void addIgnoreObject(GameObject obj){
		ignoreObjects.Add(obj);
	}
	
	/// <summary>
	/// Escape pause: freezes everything under this object and the subtree of each non-null object
	/// in others. Ignored objects are frozen too.
	/// </summary>
	public void pauseAll(GameObject[] others){
		foreach (Transform child in transform){
			paused.pause(child, null);
		}
		for (int i = 0; i < others.Length; i++){
			if (others[i] != null){
				paused.pause(others[i].transform, null);
			}
		}
	}
	
	public void resumeAll(){
		paused.resume();
	}
	
	/// <summary>
	/// Time stop: freezes everything under this object except the ignored objects.
	/// </summary>
	public void pauseSuper(){
		foreach (Transform child in transform){
			superPaused.pause(child, ignoreObjects);
		}
	}
	
	/// <summary>
	/// Freezes what addSuperPausingRigidbody registered since the last call; objects destroyed
	/// since then are skipped.
	/// </summary>
	public void pauseSuperTargets(){
		for (int i = 0; i < superPausingObjects.Count; i++){
			if (superPausingObjects[i] != null){
				superPaused.pause(superPausingObjects[i].transform, ignoreObjects);
			}
		}
		superPausingObjects.Clear();
	}
	
	/// <summary>
	/// Ends the time stop: gives back all it stopped and forgets the registered and ignored
	/// objects.
	/// </summary>
	public void resumeSuper(){
		superPaused.resume();
		superPausingObjects.Clear();
		ignoreObjects.Clear();
	}
	
	/// <summary>
	/// What one pause stopped: the behaviours it turned off, and each body's velocity, angular
	/// velocity and isKinematic from before it was held still.
	/// </summary>
	private class PausedSet {
		private List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private List<Rigidbody2D> rigidbodies = new List<Rigidbody2D>();
		private List<RigidbodyVelocity> velocities = new List<RigidbodyVelocity>();
		private List<bool> kinematics = new List<bool>();
		
		/// <summary>
		/// Turns off the enabled behaviours of target and its subtree, and holds each body still:
		/// zero velocity and kinematic, since a non-kinematic body still falls. An ignored object
		/// is skipped with its subtree.
		/// </summary>
		public void pause(Transform target, List<GameObject> ignoreObjects){
			if (ignoreObjects != null && ignoreObjects.Contains(target.gameObject)){
				return;
			}
			
			MonoBehaviour[] targetBehaviours = target.gameObject.GetComponents<MonoBehaviour>();
			for (int i = 0; i < targetBehaviours.Length; i++){
				// Only the enabled ones are recorded, so resume leaves off what was already off.
				if (targetBehaviours[i].enabled){
					targetBehaviours[i].enabled = false;
					behaviours.Add(targetBehaviours[i]);
				}
			}
			
			Rigidbody2D body = target.gameObject.GetComponent<Rigidbody2D>();
			if (body != null){
				rigidbodies.Add(body);
				velocities.Add(new RigidbodyVelocity(body));
				kinematics.Add(body.isKinematic);
				body.isKinematic = true;
				body.velocity = new Vector2(0, 0);
				body.angularVelocity = 0;
			}
			
			foreach (Transform child in target){
				pause(child, ignoreObjects);
			}
		}
		
		/// <summary>
		/// Gives back what pause stopped, skipping what was destroyed meanwhile. Bodies go back in
		/// reverse order, so a body held twice ends with the state from before the first hold.
		/// </summary>
		public void resume(){
			for (int i = 0; i < behaviours.Count; i++){
				if (behaviours[i] != null){
					behaviours[i].enabled = true;
				}
			}
			for (int i = rigidbodies.Count - 1; i >= 0; i--){
				if (rigidbodies[i] != null){
					rigidbodies[i].isKinematic = kinematics[i];
					rigidbodies[i].velocity = velocities[i].velocity;
					rigidbodies[i].angularVelocity = velocities[i].angularVeloccity;
				}
			}
			behaviours.Clear();
			rigidbodies.Clear();
			velocities.Clear();
			kinematics.Clear();
		}
	}
}
