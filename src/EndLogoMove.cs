/*
 * Coroutine puts the logo at local (0, 6), then lowers y by 0.02 per wait for 300 steps; the last
 * position applied is y=0.02.
 */
using UnityEngine;
using System.Collections;

public class EndLogoMove : MonoBehaviour {

	Vector3    position;

	IEnumerator LogoMove()
	{
		position = gameObject.transform.localPosition;
		position.x = 0;
		position.y = 6;
		gameObject.transform.localPosition = position;
	
		for(int i=0;i<300;i++)
		{
			gameObject.transform.localPosition = position;
			position.y -= 0.02f;
			yield return new WaitForSeconds(0.001f);
		}
	}
}
