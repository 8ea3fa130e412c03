/*
 * Moves its body sideways at a fixed horizontal speed of 1.2 and turns it around at the side bars.
 * It replaces itself with a new heartObj when it touches a top or bottom bar, a renga or a
 * Kanketsusen object. Each time the body becomes dynamic, Update sets the starting velocity once
 * and then keeps snapping the x speed back to 1.2 in its current direction. Shots and lasers that
 * enter its trigger are destroyed or lose pierce.
 */
using UnityEngine;

public class Heart : MonoBehaviour {
	//左右どちらかに移動

	private float X_SPEED;
	private float Y_SPEED;

	public GameObject heartObj;
	public bool isLeft;

	private float X_SPEED_START;
	private float Y_SPEED_START;

	public bool isCreated;

	private bool oneTimeEnded;
	private bool bounded;

	private GameObject pausableObj;

	// Use this for initialization
	private void Start () {
		X_SPEED = 1.2f;
		Y_SPEED = 6f;
		pausableObj = GameObject.Find ("PausableObject");
	}

	// Update is called once per frame
	private void Update () {
		if ( ! rigidbody2D.isKinematic ) {
			if ( ! oneTimeEnded ) {
				if ( isCreated ) {
					if (isLeft) {
						rigidbody2D.velocity = new Vector2 (-X_SPEED, 3);
					} else {
						rigidbody2D.velocity = new Vector2 (X_SPEED, 3);
					}
				} else {
					if (isLeft) {
						rigidbody2D.velocity = new Vector2 (-X_SPEED, 0);
					} else {
						rigidbody2D.velocity = new Vector2 (X_SPEED, 0);
					}
				}
				oneTimeEnded = true;
			}
			// A band of 0.1 either side of 1.2 is left alone, and speeds outside it snap back.
			// Example: an x velocity of 0.5 becomes 1.2 and -2 becomes -1.2. An x velocity of
			// exactly 0 becomes +1.2, so a stopped heart moves right.
			if (rigidbody2D.velocity.x >= X_SPEED + 0.1F) {
				rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
			} else if ((rigidbody2D.velocity.x <= X_SPEED - 0.1F) && rigidbody2D.velocity.x >= 0) {
				rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
			} else if ((rigidbody2D.velocity.x >= -X_SPEED + 0.1F) && rigidbody2D.velocity.x < 0) {
				rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
			} else if (rigidbody2D.velocity.x <= -X_SPEED - 0.1F) {
				rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
			}
		} else {
			// This is cleared while kinematic so that the starting velocity is set again when the
			// body turns dynamic.
			oneTimeEnded = false;
		}
	}

	void OnTriggerEnter2D (Collider2D c) {
		if (c.name == "right_bar") {
			rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
		} else if (c.name == "left_bar") {
			rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
		}
		if (c.name == "under_bar" || c.name == "upper_bar" || c.name.StartsWith("renga") || c.name.StartsWith("Kanketsusen")) {
			// Destroy is deferred to the end of the frame, so the shot checks below still run for
			// this collision.
			GameObject popObj = (GameObject) Instantiate (heartObj, gameObject.transform.position, Quaternion.identity);
			popObj.transform.parent = pausableObj.transform;
			if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
				pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (popObj);
			}
			Destroy (gameObject);
		} 
		if (c.name.StartsWith ("Reimu_Ofuda") || c.name.StartsWith ("Youmu_Shot_Right") || c.name.StartsWith ("Youmu_Shot_Left") ||
			c.name.StartsWith ("Sakuya_Knife")) {
			Destroy (c.gameObject);
		} else if (c.name.StartsWith ("Youmu_Shot")) {
			Slash slash = c.GetComponent<Slash> ();
			slash.pierceDecrement ();
		} else if (c.name.StartsWith("Laser") || c.name.StartsWith("Def_Laser")){
			Destroy (((c.gameObject.transform.parent).gameObject));
		} else if (c.name.StartsWith ("maspa")) {
			return;
		} else if (c.name.StartsWith ("Youmu_Kengeki")) {
			return;
		}
	}
}
