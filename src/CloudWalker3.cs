/*
 * Scrolls two clouds left 1.3 units per frame on a 2000-frame cycle. Cloud 0 returns to x 1300 at
 * frame 1000 and cloud 1 at frame 2000, so each travels 2600 units between jumps.
 */
using UnityEngine;

public class CloudWalker3 : MonoBehaviour {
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
		
		cloud0Position.x -= 1.3f;
		cloud1Position.x -= 1.3f;
		
		timer++;
		if( timer == 1000 ) cloud0Position.x = 1300f;
		if( timer == 2000 ) {
			cloud1Position.x = 1300f;
			timer = 0;
		}
	}
}
