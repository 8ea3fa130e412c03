/*
 * On every frame, each touch that begins over a collider hit by a main-camera raycast sends
 * OnMouseDown to that object.
 */
using UnityEngine;

public class TouchToMouse : MonoBehaviour {
	void Update() {
		foreach(Touch touch in Input.touches){
			Ray touchRay = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit;
			if(Physics.Raycast(touchRay, out hit)){
				if(touch.phase == TouchPhase.Began){
					hit.transform.gameObject.SendMessage("OnMouseDown");
				}
			}
		}
	}
}
