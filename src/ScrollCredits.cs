using UnityEngine;

/// <summary>
/// Slow credit scroll of 0.001 per frame, destroyed after 1200 frames, about 1.2 units total.
/// </summary>
public class ScrollCredits : MonoBehaviour {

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
		position.y += 0.001f;
		timer ++;
		if(timer > 1200)
		{
			Destroy (Credit);
		}
	}
}
