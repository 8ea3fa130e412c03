/*
 * Bobs the object at x=-90: an iTween move to y=113 starts at frame 1 and one to y=133 at frame
 * 400, repeating every 800 frames.
 */
using UnityEngine;

public class SmallAnime : MonoBehaviour {

	// Update is called once per frame
	private int timer;

	void Update () {
		if(timer == 1)
		{
			iTween.MoveTo(gameObject, new Vector3(-90, 113 ,10), 20f);
		}
		if(timer == 400)
		{
			iTween.MoveTo(gameObject, new Vector3(-90, 133 ,10), 20f);
		}
		if(timer == 800)
		{
			timer = 0;
		}
		timer ++;
	}
}
