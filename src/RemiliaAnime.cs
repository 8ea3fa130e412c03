/*
 * Bobs the object at x=85: an iTween move to y=170 starts at frame 1 and one to y=150 at frame
 * 400, repeating every 800 frames.
 */
using UnityEngine;

public class RemiliaAnime : MonoBehaviour {
	
	// Update is called once per frame
	private int timer;
	
	void Update () {
		if(timer == 1)
		{
			iTween.MoveTo(gameObject, new Vector3(85, 170 ,10), 20f);
		}
		if(timer == 400)
		{
			iTween.MoveTo(gameObject, new Vector3(85, 150 ,10), 20f);
		}
		if(timer == 800)
		{
			timer = 0;
		}
		timer ++;
	}
}
