using UnityEngine;

public class Charsel_Bullet : MonoBehaviour {
	/*
	 * 変数
	 */
	Vector3 vector3; // 座標
	int timer; // 画面から消すまでにかかる時間

	void Start() {
		vector3 = gameObject.transform.localPosition;
		timer = 0;
	}

	void Update() {
		gameObject.transform.localPosition = vector3;
		
		vector3.y += 8f;
		timer++;
		// The bullet moves 8 units per frame and is destroyed on its 50th Update, so it travels
		// about 400 units from where it spawned.
		if( timer == 50 ) {
			Destroy(gameObject); // 画面から消す
		}
	}
}
