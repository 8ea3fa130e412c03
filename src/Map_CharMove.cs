/*
 * Moves a staff-roll sprite along fixed paths by coroutines, with one coroutine per scene segment.
 * Each AreaMove coroutine jumps to a start point, then repeatedly writes the position and adds a
 * fixed step. Each step waits 0.001 s, which works out to about one step per rendered frame. The
 * Animator bools isLeft and isRight face the sprite along its direction of travel. The step counts
 * and sizes are chosen so that each segment's final position equals the next segment's start
 * point.
 */
using System.Collections;
using UnityEngine;

/**
 * スタッフロールの自機の移動クラス
 * @version 1.00 2013/08/21
 */
public class Map_CharMove : MonoBehaviour
{

	private Animator anim;
	/// <summary>
	/// Shared by all the coroutines. Each one reloads it from the transform, which keeps z, and
	/// then overwrites x and y.
	/// </summary>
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
		position.x = 250f;
		position.y = 0f;
		gameObject.transform.localPosition = position;

		// 250 steps of (-0.892, +0.24) take the field from (250, 0) to (27, 60), which is
		// AreaMove2's start. The write comes before the add, so the last point drawn is one step
		// short, at about (27.89, 59.76).
		int i = 0;
		for(i=0; i<250; i++){
			gameObject.transform.localPosition = position;
			position.x -= 0.892f;
			position.y += 0.24f;
			yield return new WaitForSeconds(0.001f);
		}

		anim.SetBool("isShot", true);
		anim.SetBool("isLeft", false);
		anim.SetBool("isShot", false);
	}

	/**
	 * フレーム2
	 */
	private IEnumerator AreaMove2()
	{
		position = gameObject.transform.localPosition;
		position.x = 27f;
		position.y = 60f;
		gameObject.transform.localPosition = position;

		// 250 steps of (-0.708, +0.04) take (27, 60) to (-150, 70), the start of AreaMove3.
		int i = 0;
		for(i=0; i<250; i++){
			gameObject.transform.localPosition = position;
			position.x -= 0.708f;
			position.y += 0.04f;
			yield return new WaitForSeconds(0.001f);
		}

		anim.SetBool("isShot", true);
		anim.SetBool("isLeft", false);
		anim.SetBool("isShot", false);
	}

	/**
	 * フレーム3
	 */
	private IEnumerator AreaMove3()
	{
		position = gameObject.transform.localPosition;
		anim.SetBool("isLeft", false);
		anim.SetBool("isRight", true);
		position.x = -150f;
		position.y = 70f;
		gameObject.transform.localPosition = position;

		// Five legs of 60, 40, 40, 50 and 60 steps pass through about (-120, 26), (-99, -3),
		// (-117, -38) and (-160, -60), ending at (-235, -60), which is AreaMove4's start.
		int i = 0;
		for(i=0; i<60; i++){
			gameObject.transform.localPosition = position;
			position.x += 0.5f;
			position.y -= 0.7333f;
			yield return new WaitForSeconds(0.001f);
		}
		for(i=0; i<40; i++){
			gameObject.transform.localPosition = position;
			position.x += 0.525f;
			position.y -= 0.725f;
			yield return new WaitForSeconds(0.001f);
		}
		// Facing flips to left here because x starts decreasing in the third leg.
		anim.SetBool("isRight", false);
		anim.SetBool("isLeft", true);
		for(i=0; i<40; i++){
			gameObject.transform.localPosition = position;
			position.x -= 0.45f;
			position.y -= 0.875f;
			yield return new WaitForSeconds(0.001f);
		}
		for(i=0; i<50; i++){
			gameObject.transform.localPosition = position;
			position.x -= 0.86f;
			position.y -= 0.44f;
			yield return new WaitForSeconds(0.001f);
		}
		for(i=0; i<60; i++){
			gameObject.transform.localPosition = position;
			position.x -= 1.25f;
			yield return new WaitForSeconds(0.001f);
		}

		anim.SetBool("isShot", true);
		anim.SetBool("isLeft", false);
		anim.SetBool("isShot", false);
	}

	/**
	 * フレーム4
	 */
	private IEnumerator AreaMove4()
	{
		position = gameObject.transform.localPosition;
		anim.SetBool("isLeft", false);
		anim.SetBool("isRight", true);
		position.x = -235f;
		position.y = -60f;
		gameObject.transform.localPosition = position;

		// 150 steps of (0.46, -0.5867) reach about (-166, -148), then 100 steps of (0.84, -0.22)
		// reach (-82, -170), the start of AreaMove5.
		int i = 0;
		for(i=0; i<150; i++){
			gameObject.transform.localPosition = position;
			position.x += 0.46f;
			position.y -= 0.5867f;
			yield return new WaitForSeconds(0.001f);
		}
		for(i=0; i<100; i++){
			gameObject.transform.localPosition = position;
			position.x += 0.84f;
			position.y -= 0.22f;
			yield return new WaitForSeconds(0.001f);
		}

		anim.SetBool("isRight", false);
		anim.SetBool("isShot", true);
		anim.SetBool("isShot", false);
	}

	/**
	 * フレーム5
	 */
	private IEnumerator AreaMove5()
	{
		position = gameObject.transform.localPosition;
		anim.SetBool("isLeft", false);
		anim.SetBool("isRight", true);
		position.x = -82f;
		position.y = -170f;
		gameObject.transform.localPosition = position;

		// 250 steps of (0.688, 0.28) take (-82, -170) to (90, -100), where AreaMove6 begins.
		int i = 0;
		for(i=0; i<250; i++){
			gameObject.transform.localPosition = position;
			position.x += 0.688f;
			position.y += 0.28f;
			yield return new WaitForSeconds(0.001f);
		}

		anim.SetBool("isRight", false);
		anim.SetBool("isShot", true);
		anim.SetBool("isShot", false);
	}

	/**
	 * フレーム6
	 */
	private IEnumerator AreaMove6()
	{
		position = gameObject.transform.localPosition;
		anim.SetBool("isLeft", false);
		anim.SetBool("isRight", true);
		position.x = 90f;
		position.y = -100f;
		gameObject.transform.localPosition = position;

		// 250 steps of (0.632, 0.424) take (90, -100) to about (248, 6).
		int i = 0;
		for(i=0; i<250; i++){
			gameObject.transform.localPosition = position;
			position.x += 0.632f;
			position.y += 0.424f;
			yield return new WaitForSeconds(0.001f);
		}

		anim.SetBool("isRight", false);
		anim.SetBool("isShot", true);
		anim.SetBool("isShot", false);
	}

}
