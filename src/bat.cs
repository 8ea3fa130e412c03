/*
 * Moves a bat that stays kinematic until StageControl.moveEnemy is set, then launches with its
 * configured start velocity and bounces off named bars. Side bars set its horizontal speed to a
 * fixed 1.2 pointing away from them, and the under bar kicks it upward at 7. Any of these bars or
 * a renga collider hands it to physics.
 */
using UnityEngine;

public class bat : MonoBehaviour {
    public float X_SPEED_START;
    public float Y_SPEED_START;
    public const float X_SPEED = 1.2f;
    public const float Y_SPEED = 7f;
    private bool oneTimeEnded;
    private bool bounded;

	void Start () {
        this.rigidbody2D.isKinematic = true;
	}
	
	void Update () {
        if (StageControl.moveEnemy && !this.oneTimeEnded) {
            // Applied once; oneTimeEnded keeps later frames from overwriting the velocities set by
            // bounces.
            this.rigidbody2D.velocity = new Vector2(this.X_SPEED_START, this.Y_SPEED_START);
            this.oneTimeEnded = true;
        }
	}

    private void FixedUpdate() {
    }

    private void OnTriggerEnter2D(Collider2D col) {
        //右側のバー
        if (col.name == "right_bar") {
            if (!this.bounded) {
                this.bounded = true;
            }
            if (this.rigidbody2D.isKinematic) {
                this.rigidbody2D.isKinematic = false;
            }
            // Only x is replaced, so vertical motion carries through; right_bar always sends it
            // left at 1.2.
            this.rigidbody2D.velocity = new Vector2(-X_SPEED, this.rigidbody2D.velocity.y);

        }
        //左側のバー
        else if (col.name == "left_bar") {
            if (!this.bounded) {
                this.bounded = true;
            }
            if (this.rigidbody2D.isKinematic) {
                this.rigidbody2D.isKinematic = false;
            }
            this.rigidbody2D.velocity = new Vector2(X_SPEED, this.rigidbody2D.velocity.y); ;

        }
        //下側のバー
        else if (col.name == "under_bar") {
            if (!this.bounded) {
                this.bounded = true;
            }
            if (this.rigidbody2D.isKinematic) {
                this.rigidbody2D.isKinematic = false;
            }
            this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, Y_SPEED);

        }
        else if (col.name.Contains("renga")) {
            if (!this.bounded) {
                this.bounded = true;
            }
            if (this.rigidbody2D.isKinematic) {
                this.rigidbody2D.isKinematic = false;
            }
        }
    }
}
