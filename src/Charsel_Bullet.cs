/*
 * Moves the shot upward 8 local units per frame from where it started and destroys it on its 50th
 * Update.
 */
using UnityEngine;

public class Charsel_Bullet : MonoBehaviour {
	/*
	 * 変数
	 */
	Vector3 position; // 座標
	int timer; // 画面から消すまでにかかる時間

	void Start() {
		position = gameObject.transform.localPosition;
		timer = 0;
	}

	void Update() {
		gameObject.transform.localPosition = position;
		
		position.y += 8f;
		timer++;
		if( timer == 50 ) {
			Destroy(gameObject); // 画面から消す
		}
	}
}
