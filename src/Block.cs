using UnityEngine;

public class Block : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Removes itself 0.1 seconds after it appears.
		Destroy(gameObject , 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
