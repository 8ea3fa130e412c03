using UnityEngine;

/// <summary>
/// Shows PATTERN_B for 30 frames in every 60 and PATTERN_A the rest of the time.
/// </summary>
public class BlinkAnime : MonoBehaviour {
	public GameObject PATTERN_A;
	public GameObject PATTERN_B;
	// Update is called once per frame
	private int timer;
	

	// Use this for initialization
	void Start () {
		PATTERN_B.SetActive (false);
	}

	void Update () {
		if(timer == 30)
		{
			PATTERN_A.SetActive (false);
			PATTERN_B.SetActive (true);
		}
		if(timer == 60)
		{
			PATTERN_A.SetActive (true);
			PATTERN_B.SetActive (false);
			timer = 0;
		}
		timer ++;
	}
}
