using UnityEngine;

/// <summary>
/// Scrolls like ScrollChar_Reimu while also spinning clockwise at 90 degrees per second.
/// </summary>
public class ScrollChar_YinBall : MonoBehaviour {
	
	GameObject Credit;
	Vector3    position;
	private int timer;
	// Use this for initialization
	void Start () {
		Credit = gameObject;
		position = Credit.transform.localPosition;
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		Credit.transform.localPosition = position;
		position.y += 0.48f;
		Credit.transform.Rotate(new Vector3(0, 0, -90) * Time.deltaTime);
		timer ++;
		if(timer > 1500)
		{
			Destroy (Credit);
		}
	}
}
