using UnityEngine;

public class CloudWalker2 : MonoBehaviour {
	/*
	 * inspector
	 */
	public GameObject Cloud_0, Cloud_1;

	/*
	 * 変数
	 */
	Vector3 vector3_0, vector3_1; // 座標
	int timer; // 何回Updateが呼ばれたか

	void Start() {
		vector3_0 = Cloud_0.transform.localPosition;
		vector3_1 = Cloud_1.transform.localPosition;
		timer = 0;
	}

	void Update() {
		Cloud_0.transform.localPosition = vector3_0;
		Cloud_1.transform.localPosition = vector3_1;

		// Both clouds drift 1 unit per frame.
		vector3_0.x--;
		vector3_1.x--;
		
		timer++;
		// Each cloud jumps back to x = 1280 once every 2560 frames, and the two are 1280 frames
		// apart so one always trails the other.
		if( timer == 1280 ) vector3_0.x = 1280f;
		if( timer == 2560 ) {
			vector3_1.x = 1280f;
			timer = 0;
		}
	}
}
