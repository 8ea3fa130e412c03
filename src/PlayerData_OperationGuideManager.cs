using UnityEngine;

public class PlayerData_OperationGuideManager : MonoBehaviour
{
	public GameObject OperationGuide_0;
	public GameObject OperationGuide_1;
	private Vector3 vector3_0;
	private Vector3 vector3_1;
	private int timer;

	/** 初期化処理 */
	private void Start()
	{
		vector3_0 = OperationGuide_0.transform.localPosition;
		vector3_1 = OperationGuide_1.transform.localPosition;
		timer = 0;
	}

	/** 更新処理 */
	private void Update()
	{
		OperationGuide_0.transform.localPosition = vector3_0;
		OperationGuide_1.transform.localPosition = vector3_1;
		vector3_0.x -= 0.5f;
		vector3_1.x -= 0.5f;
		timer++;
		// At 1500 frames guide 0 has moved 750 units and jumps back to x 800. Guide 1 jumps back
		// at 3000, so the two are offset by half a cycle.
		if(timer == 1500){
			vector3_0.x = 800.0f;
		}else if(timer == 3000){
			vector3_1.x = 800.0f;
			timer = 0;
		}
	}
}
