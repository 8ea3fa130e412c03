using UnityEngine;

public class CloudWalker3 : MonoBehaviour {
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
		
		// The clouds move 1.3 units per frame, so each travels 2600 units over its 2000-frame
		// period.
		vector3_0.x -= 1.3f;
		vector3_1.x -= 1.3f;
		
		timer++;
		// The two wraps are 1000 frames apart, which keeps the clouds staggered.
		if( timer == 1000 ) vector3_0.x = 1300f;
		if( timer == 2000 ) {
			vector3_1.x = 1300f;
			timer = 0;
		}
	}
}
