using UnityEngine;

/// <summary>
/// Rises 0.48 local units per frame, then destroys itself after 1500 frames, about 720 units of
/// travel.
/// </summary>
public class ScrollChar_Reimu : MonoBehaviour {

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
		timer ++;
		if(timer > 1500)
		{
			Destroy (Credit);
		}
	}
}
