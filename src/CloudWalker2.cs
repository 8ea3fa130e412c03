/*
 * Scrolls two clouds left one unit per frame on a 2560-frame cycle. Cloud 0 returns to x 1280 at
 * frame 1280 and cloud 1 at frame 2560, so the two wrap half a cycle apart.
 */
using UnityEngine;

public class CloudWalker2 : MonoBehaviour {
	/*
	 * inspector
	 */
	public GameObject Cloud_0, Cloud_1;

	/*
	 * 変数
	 */
	Vector3 cloud0Position, cloud1Position; // 座標
	int timer; // 何回Updateが呼ばれたか

	void Start() {
		cloud0Position = Cloud_0.transform.localPosition;
		cloud1Position = Cloud_1.transform.localPosition;
		timer = 0;
	}

	void Update() {
		Cloud_0.transform.localPosition = cloud0Position;
		Cloud_1.transform.localPosition = cloud1Position;

		cloud0Position.x--;
		cloud1Position.x--;
		
		timer++;
		if( timer == 1280 ) cloud0Position.x = 1280f;
		if( timer == 2560 ) {
			cloud1Position.x = 1280f;
			timer = 0;
		}
	}
}
