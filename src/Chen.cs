/*
 * Moves its body on 45-degree diagonals using forces, turns its sprite to face its horizontal
 * motion, and handles shots that enter its trigger. On a boss stage, Start holds the body
 * kinematic and unbounded, so Update only writes the start velocity and swaps the sprite. A
 * trigger from an object whose name ends in _bar or contains renga then makes the body dynamic and
 * bounded.
 */
using UnityEngine;

public class Chen : MonoBehaviour {

	/// <summary>
	/// Force applied on each axis; equal parts make every push diagonal.
	/// </summary>
	private const float SPEED = 100f;

	public Sprite rotatePict;
	public bool isLeft;
	public bool isCreated;
	public float X_SPEED_START;
	public float Y_SPEED_START;

	private bool oneTimeEnded;
	private bool bounded = true;

	private GameObject pausableObj;
	public bool isBossStage;
	public bool defRight;

	// Use this for initialization
	private void Start () {
		if (isBossStage) {
			gameObject.rigidbody2D.isKinematic = true;
			bounded = false;
			if (defRight) {
				gameObject.transform.localScale = new Vector2 (1, gameObject.transform.localScale.y);
			}
		} else if ( ! isLeft ) {
			gameObject.transform.localScale = new Vector2 (-1, gameObject.transform.localScale.y);
		}
		pausableObj = GameObject.Find ("PausableObject");
	}
	
	// Update is called once per frame
	private void Update () {
		// While the body is kinematic, the else branch below clears oneTimeEnded, so this velocity
		// is written again each frame until a trigger makes the body dynamic.
		if (isBossStage && StageControl.moveEnemy && ! oneTimeEnded) {
			rigidbody2D.velocity = new Vector2 (X_SPEED_START, Y_SPEED_START);
			oneTimeEnded = true;
		}
		if ( ! gameObject.rigidbody2D.isKinematic) {
			if ( ! oneTimeEnded ) {
				if (isCreated) {
					if (isLeft) {
						gameObject.rigidbody2D.AddForce (new Vector2 (-(SPEED), SPEED));
					} else {
						gameObject.rigidbody2D.AddForce (new Vector2 (SPEED, SPEED));
					}
				} else {
					if (isLeft) {
						gameObject.rigidbody2D.AddForce (new Vector2 (-(SPEED), -(SPEED)));
					} else {
						gameObject.rigidbody2D.AddForce (new Vector2 (SPEED, -(SPEED)));
					}
				}
				oneTimeEnded = true;
			}
			float velX = gameObject.rigidbody2D.velocity.x;
			float velY = gameObject.rigidbody2D.velocity.y; 
			// Facing uses exact comparison: scale 1 flips to -1 when moving right, and -1 flips to
			// 1 when moving left or stopped; any other scale is left as it is.
			if (gameObject.transform.localScale.x == 1) {
				if (velX > 0) {
					gameObject.transform.localScale = new Vector2 (-1, gameObject.transform.localScale.y);
				}
			} else if (gameObject.transform.localScale.x == -1) {
				if (velX <= 0) {
					gameObject.transform.localScale = new Vector2 (1, gameObject.transform.localScale.y);
				}
			}
			// Exact float inequality makes nearly any drift trigger this. Example: velocity (3,
			// -1) has x non-negative and y negative, so the body is stopped and pushed with (100,
			// -100); zero counts as positive.
			if (bounded && Mathf.Abs (velX) != (Mathf.Abs (velY))) {
				gameObject.rigidbody2D.velocity = new Vector2 (0, 0);
				if (velX >= 0 && velY >= 0) {
					gameObject.rigidbody2D.AddForce (new Vector2 (SPEED, SPEED));
				} else if (velX < 0 && velY < 0) {
					gameObject.rigidbody2D.AddForce (new Vector2 (-(SPEED), -(SPEED)));
				} else if (velX < 0 && velY >= 0) {
					gameObject.rigidbody2D.AddForce (new Vector2 (-(SPEED), SPEED));
				} else if (velX >= 0 && velY < 0) {
					gameObject.rigidbody2D.AddForce (new Vector2 (SPEED, -(SPEED)));
				}
			}
		} else {
			if (isBossStage) {
				float velX = gameObject.rigidbody2D.velocity.x;
				gameObject.GetComponent<SpriteRenderer> ().sprite = rotatePict;
				if (gameObject.transform.localScale.x == 1) {
					if (velX > 0) {
						gameObject.transform.localScale = new Vector2 (-1, gameObject.transform.localScale.y);
					}
				} else if (gameObject.transform.localScale.x == -1) {
					if (velX <= 0) {
						gameObject.transform.localScale = new Vector2 (1, gameObject.transform.localScale.y);
					}
				}
			}
			oneTimeEnded = false;
		}
	}

	void OnTriggerEnter2D (Collider2D c) {
		if (c.name.EndsWith("_bar") || c.name.Contains("renga")) {
			if (isBossStage) {
				if (!bounded) {
					bounded = true;
				}
				if (rigidbody2D.isKinematic) {
					rigidbody2D.isKinematic = false;
				}
			}
		}
		// Right and Left are tested before the plain Youmu_Shot prefix, which they also match, so
		// those shots are destroyed instead of losing pierce.
		if (c.name.StartsWith ("Reimu_Ofuda") || c.name.StartsWith ("Youmu_Shot_Right") || c.name.StartsWith ("Youmu_Shot_Left") ||
			 c.name.StartsWith ("Sakuya_Knife")) {
			Destroy (c.gameObject);
		} else if (c.name.StartsWith ("Youmu_Shot")) {
			Slash slash = c.GetComponent<Slash> ();
			slash.pierceDecrement ();
		} else if (c.name.StartsWith("Laser") || c.name.StartsWith("Def_Laser")){
			// Destroys the parent of the laser collider's object, not the collider object itself.
			Destroy (((c.gameObject.transform.parent).gameObject));
		} else if (c.name.StartsWith ("maspa")) {
			return;
		} else if (c.name.StartsWith ("Youmu_Kengeki")) {
			return;
		}
	}
}
