/*
 * Bobs the object at x=125: an iTween move to y=100 starts at frame 1 and one to y=120 at frame
 * 400, repeating every 800 frames.
 */
using UnityEngine;

public class SmallBatAnime : MonoBehaviour {
	
	// Update is called once per frame
	private int timer;
	
	void Update () {
		if(timer == 1)
		{
			iTween.MoveTo(gameObject, new Vector3(125, 100 ,10), 20f);
		}
		if(timer == 400)
		{
			iTween.MoveTo(gameObject, new Vector3(125, 120 ,10), 20f);
		}
		if(timer == 800)
		{
			timer = 0;
		}
		timer ++;
	}
}
