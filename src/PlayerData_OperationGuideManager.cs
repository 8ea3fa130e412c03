/*
 * Scrolls two guide objects left by 0.5 units per frame. At frame 1500 guide 0 jumps to x 800, and
 * at frame 3000 guide 1 jumps to x 800 and the timer resets. Each guide therefore wraps every 3000
 * frames, staggered by half a cycle.
 */
using UnityEngine;

public class PlayerData_OperationGuideManager : MonoBehaviour
{
	public GameObject OperationGuide_0;
	public GameObject OperationGuide_1;
	private Vector3 guide0Position;
	private Vector3 guide1Position;
	private int timer;

	/** 初期化処理 */
	private void Start()
	{
		guide0Position = OperationGuide_0.transform.localPosition;
		guide1Position = OperationGuide_1.transform.localPosition;
		timer = 0;
	}

	/** 更新処理 */
	private void Update()
	{
		OperationGuide_0.transform.localPosition = guide0Position;
		OperationGuide_1.transform.localPosition = guide1Position;
		guide0Position.x -= 0.5f;
		guide1Position.x -= 0.5f;
		timer++;
		// The new x takes effect on the next frame's write, since the position is applied at the
		// top of Update.
		if(timer == 1500){
			guide0Position.x = 800.0f;
		}else if(timer == 3000){
			guide1Position.x = 800.0f;
			timer = 0;
		}
	}
}
