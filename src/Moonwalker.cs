/*
 * Moves the object along an ellipse centred at (100, -200) with radii 450 and 350, advancing 0.2
 * degrees per frame from 176 degrees.
 */
using UnityEngine;

public class Moonwalker : MonoBehaviour {

	float   nSpeed = 0.2f;
	float   nDegree;
	float   nRadian;
	int     time;
	float   nDegreeToRadian = -0.017453292f;
	float   nCenterX = 100;
	float   nCenterY = -200;
	float   nRadiusX = 450;
	float   nRadiusY = 350;

	// Use this for initialization
	void Start () {
		nDegree +=  nSpeed * 880;

	}
	
	// Update is called once per frame
	void Update () {
		nDegree += nSpeed;
		nDegree = (((nDegree)%360)+360)%360;
		nRadian = nDegree * nDegreeToRadian;
		transform.position = new Vector3(nCenterX+Mathf.Cos(nRadian)*nRadiusX, nCenterY+Mathf.Sin(nRadian)*nRadiusY, 24);

		time ++;
		// 760 frames cover 152 degrees, so the angle runs from 176.2 to 328 before snapping back
		// to 176.
		if(time == 760)
		{
			nDegree = nSpeed * 880;
			time = 0;
		}
	}
}
