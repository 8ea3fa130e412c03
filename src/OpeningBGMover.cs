/*
 * Scrolls OperationGuide_0 up by 0.2 units per frame for the first 2000 frames, 400 units in all,
 * and then leaves it still while the timer keeps counting.
 */
using UnityEngine;

/**
 * スタッフロール画面の文字移動クラス
 * @version 1.00 2013/07/18
 */
public class OpeningBGMover : MonoBehaviour
{
	public GameObject OperationGuide_0;
	private Vector3 guide0Position;
	private int timer;

	/** 初期化処理 */
	private void Start()
	{
		guide0Position = OperationGuide_0.transform.localPosition;
		timer = 0;
	}

	/** 更新処理 */
	private void Update()
	{
		if(timer < 2000){
			OperationGuide_0.transform.localPosition = guide0Position;
			guide0Position.y += 0.2f;
		}
		timer++;
	}
}
