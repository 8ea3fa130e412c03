using UnityEngine;

public class OperationGuideManager : MonoBehaviour {
	/*
	 * inspector
	 */
	public GameObject OperationGuide_0, OperationGuide_1, OperationGuide_2;

	/*
	 * 変数
	 */
	Vector3 vector3_0, vector3_1, vector3_2; // 座標
	int timer; // 画面から消えるまでの時間

	void Start() {
		vector3_0 = OperationGuide_0.transform.localPosition;
		vector3_1 = OperationGuide_1.transform.localPosition;
		vector3_2 = OperationGuide_2.transform.localPosition;
		timer = 0;
	}

	/// <summary>
	/// Three guides scroll left at 0.5 units per frame. Each one jumps back to x = 850 once every
	/// 3000 frames, so each covers 1500 units.
	/// </summary>
	void Update() {
		OperationGuide_0.transform.localPosition = vector3_0;
		OperationGuide_1.transform.localPosition = vector3_1;
		OperationGuide_2.transform.localPosition = vector3_2;

		vector3_0.x -= 0.5f;
		vector3_1.x -= 0.5f;
		vector3_2.x -= 0.5f;
		
		timer++;
		// The wraps are spaced 1000 frames apart, so the guides follow one another across the
		// screen.
		if( timer == 1000 ) vector3_0.x = 850f;
		if( timer == 2000 ) vector3_1.x = 850f;
		if( timer == 3000 ) {
			vector3_2.x = 850f;
			timer = 0;
		}
	}
}
