using UnityEngine;
using System.Collections;

public class EndLogoMove : MonoBehaviour {

	Vector3    vector3;

	/// <summary>
	/// Places the logo at y=6, then lowers it 0.02 per step for 300 steps, ending at y=0.
	/// </summary>
	IEnumerator LogoMove()
	{
		vector3 = gameObject.transform.localPosition;
		vector3.x = 0;
		vector3.y = 6;
		gameObject.transform.localPosition = vector3;
	
		for(int i=0;i<300;i++)
		{
			gameObject.transform.localPosition = vector3;
			vector3.y -= 0.02f;
			// Each wait lasts at least one frame, so the descent takes about 300 frames.
			yield return new WaitForSeconds(0.001f);
		}
	}
}
