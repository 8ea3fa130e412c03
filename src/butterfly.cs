/*
 * Removes this butterfly when it enters a trigger whose name begins with under_bar, logging every
 * collider name.
 */
using UnityEngine;

public class butterfly : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}

    private void OnTriggerEnter2D(Collider2D col) {
        Debug.Log("colname " + col.name);
        if (col.name.StartsWith("under_bar")) {
            Destroy(this.gameObject);
        }
    }
}
