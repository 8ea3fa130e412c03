/*
 * Bobs the object at x=-280: an iTween move to y=173 starts at frame 1 and one to y=153 at frame
 * 400, repeating every 800 frames.
 */
using UnityEngine;

public class BossAnime : MonoBehaviour {
	
	// Update is called once per frame
	private int timer;

	void Update () {
		if(timer == 1)
		{
			iTween.MoveTo(gameObject, new Vector3(-280,173 ,10), 20f);
		}
		if(timer == 400)
		{
			iTween.MoveTo(gameObject, new Vector3(-280, 153 ,10), 20f);
		}
		if(timer == 800)
		{
			timer = 0;
		}
		timer ++;
	}
}
