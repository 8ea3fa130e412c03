/*
 * Scrolls three guide objects left 0.5 units per frame on a 3000-frame cycle. Guide 0 returns to x
 * 850 at frame 1000, guide 1 at 2000 and guide 2 at 3000, when the counter restarts. Each guide
 * travels 1500 units between jumps, and the three stay 1000 frames apart.
 */
using UnityEngine;

public class OperationGuideManager : MonoBehaviour {
	/*
	 * inspector
	 */
	public GameObject OperationGuide_0, OperationGuide_1, OperationGuide_2;

	/*
	 * 変数
	 */
	Vector3 guide0Position, guide1Position, guide2Position; // 座標
	int timer; // 画面から消えるまでの時間

	void Start() {
		guide0Position = OperationGuide_0.transform.localPosition;
		guide1Position = OperationGuide_1.transform.localPosition;
		guide2Position = OperationGuide_2.transform.localPosition;
		timer = 0;
	}

	void Update() {
		OperationGuide_0.transform.localPosition = guide0Position;
		OperationGuide_1.transform.localPosition = guide1Position;
		OperationGuide_2.transform.localPosition = guide2Position;

		guide0Position.x -= 0.5f;
		guide1Position.x -= 0.5f;
		guide2Position.x -= 0.5f;
		
		timer++;
		if( timer == 1000 ) guide0Position.x = 850f;
		if( timer == 2000 ) guide1Position.x = 850f;
		if( timer == 3000 ) {
			guide2Position.x = 850f;
			timer = 0;
		}
	}
}
