/*
 * Moves a bouncing enemy at a fixed horizontal speed of 1.2, with a bounce speed of 7.5. The enemy
 * is idle while its Rigidbody2D is kinematic. On the first dynamic frame it gets a launch
 * velocity, and after that its horizontal speed is snapped to ±X_SPEED every frame. Entering the
 * side-bar triggers flips its direction, and entering the under bar sets its upward speed to
 * Y_SPEED.
 */
using UnityEngine;

public class kedama_250 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (rigidbody2D.isKinematic == false) {
			if (oneTimeEnded == false) {
				// A spawned copy launches upward at a fixed 3 (not half of Y_SPEED, which would be
				// 3.75); a non-spawned one starts level.
				if (isCreated) {
					if (isLeft) {
						rigidbody2D.velocity = new Vector2 (-X_SPEED, 3f);
					} else {
						rigidbody2D.velocity = new Vector2 (X_SPEED, 3f);
					}
				} else {
					if (isLeft) {
						rigidbody2D.velocity = new Vector2 (-X_SPEED, 0);
					} else {
						rigidbody2D.velocity = new Vector2 (X_SPEED, 0);
					}
				}
				// This is a one-shot flag with no reset, so the launch happens once per component.
				oneTimeEnded = true;
			}
			
			// Speeds in the bands 1.1 to 1.3 and -1.3 to -1.1 are kept as they are, and everything
			// else snaps by sign. For example, 1.8 becomes 1.2, 0.2 becomes 1.2, -0.2 becomes
			// -1.2, and exactly 0 becomes +1.2.
			if (rigidbody2D.velocity.x >= (X_SPEED+0.1f)) {
				rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
			} else if (rigidbody2D.velocity.x <= (X_SPEED-0.1f) && rigidbody2D.velocity.x >= 0) {
				rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
			} else if (rigidbody2D.velocity.x >= -(X_SPEED-0.1f) && rigidbody2D.velocity.x < 0) {
				rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
			} else if (rigidbody2D.velocity.x <= -(X_SPEED+0.1f)) {
				rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
			}
		}
	}
	
	void FixedUpdate () {
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		// Only the x part is replaced, so vertical motion carries on through a bar hit.
		if (col.name == "right_bar") {
			rigidbody2D.velocity = new Vector2 (-X_SPEED, rigidbody2D.velocity.y);
		} else if (col.name == "left_bar") {
			rigidbody2D.velocity = new Vector2 (X_SPEED, rigidbody2D.velocity.y);
		} else if (col.name == "under_bar") {
			// Setting the vertical speed to 7.5, rather than reflecting it, gives every bounce the
			// same peak height.
			rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, Y_SPEED);
		} else if (col.name.Contains("renga")) {
		}
		
		if (col.name.StartsWith ("Reimu")) {
		}
	}
	
	private const float X_SPEED = 1.2f;
	private const float Y_SPEED = 7.5f;
	
	private bool oneTimeEnded = false;
	
	public bool isLeft = false;
	public bool isCreated = false;
}
