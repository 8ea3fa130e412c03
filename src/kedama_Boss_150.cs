/*
 * Holds a boss ball still until StageControl.moveEnemy is set, then gives it the inspector-set
 * start velocity once. The body stays kinematic until its first contact with a bar or a renga
 * object. Physics then takes over, with bars reflecting it at X_SPEED or pushing it up at Y_SPEED,
 * here 6.5.
 */
using UnityEngine;

public class kedama_Boss_150 : MonoBehaviour {
	
	public const float X_SPEED = 1.2f;
	public const float Y_SPEED = 6.5f;
	
	public float X_SPEED_START;
	public float Y_SPEED_START;
	
	private bool oneTimeEnded = false;

	private bool bounded = false;

	// Use this for initialization
	void Start () {
		// 動きを止めておく
		rigidbody2D.isKinematic = true;
	}
	
	// Update is called once per frame
	void Update () {
		// oneTimeEnded keeps the start velocity from being reapplied every frame while moveEnemy
		// stays true.
		if(StageControl.moveEnemy == true && oneTimeEnded == false) {
			rigidbody2D.velocity = new Vector2(X_SPEED_START, Y_SPEED_START);
			oneTimeEnded = true;
		}
	}
	
	// FixedUpdate is called on fixed time
	void FixedUpdate() {
	}
	
	// 衝突が発生した場合
	void OnTriggerEnter2D (Collider2D col) {
		// 右の棒?
		if(col.name == "right_bar") {
			// 最初の接触時に呼ばれる
			if(bounded == false) {
				bounded = true;
			}
			// Leaving kinematic mode on first contact lets physics simulate the ball from then on.
			if(rigidbody2D.isKinematic) {
				rigidbody2D.isKinematic = false;
			}
			rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
		} 
		// 左の棒?
		else if(col.name == "left_bar") {
			// 最初の接触時に呼ばれる
			if(bounded == false) {
				bounded = true;
			}
			if(rigidbody2D.isKinematic) {
				rigidbody2D.isKinematic = false;
			}
			rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
		} 
		// 下の棒?
		else if(col.name == "under_bar") {
			if(bounded == false) {
				bounded = true;
			}
			if(rigidbody2D.isKinematic) {
				rigidbody2D.isKinematic = false;
			}
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Y_SPEED);
		} 
		// やぐら?
		else if(col.name.Contains("renga")) {
			// A renga contact only unfreezes the ball and leaves its velocity unchanged.
			if(bounded == false) {
				bounded = true;
			}
			if(rigidbody2D.isKinematic) {
				rigidbody2D.isKinematic = false;
			}
		}
		
		// 霊夢 光弾
		if(col.name.StartsWith("Reimu")) {
		}
	}
}
