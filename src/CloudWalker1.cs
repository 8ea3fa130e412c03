/*
 * Scrolls the object left 0.7 units per frame and jumps it back to x 840 when timer reaches 2230.
 * Starting the timer at 1200 makes the first jump come after 1030 frames.
 */
using UnityEngine;

public class CloudWalker1 : MonoBehaviour {
	/*
	 * 変数
	 */
	Vector3 position; // 座標
	int timer; // 画面外に出た時点から次の移動まで

	void Start() {
		position = gameObject.transform.localPosition;
		timer = 1200;
	}

	void Update() {
		gameObject.transform.localPosition = position;
		
		position.x -= 0.7f;
		timer++;
		if( timer == 2230 ) {
			position.x = 840f;
			timer = 0;
		}
	}
}
