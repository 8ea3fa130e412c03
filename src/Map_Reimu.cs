/*
 * Moves a staff-roll sprite along one path with the AreaMove1 coroutine, one 0.001 s-wait step at
 * a time. Only x is reset, so it starts at x 237 and keeps its current y. After 250 steps it has
 * moved 198 left and 43 up.
 */
using System.Collections;
using UnityEngine;

/**
 * スタッフロールの自機の移動クラス
 * @version 1.00 2013/08/21
 */
public class Map_Reimu : MonoBehaviour
{

	private Animator anim;
	private Vector3 position;

	private void Start()
	{
		anim = GetComponent("Animator") as Animator;
		anim.SetBool("isShot", false);
		anim.SetBool("isLeft", true);
	}

	/**
	 * フレーム1
	 */
	private IEnumerator AreaMove1()
	{
		position = gameObject.transform.localPosition;
		position.x = 237f;
		gameObject.transform.localPosition = position;

		int i = 0;
		for(i=0; i<250; i++){
			gameObject.transform.localPosition = position;
			position.x -= 0.792f;
			position.y += 0.172f;
			yield return new WaitForSeconds(0.001f);
		}

		anim.SetBool("isShot", true);
		anim.SetBool("isLeft", false);
		anim.SetBool("isShot", false);
	}
}
