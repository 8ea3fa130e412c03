using UnityEngine;

public class SuikaAnime : MonoBehaviour {
	
	// Update is called once per frame
	private int timer = 200;
	
	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject, new Vector3(245, 66 ,10), 20f);
	}
	
	void Update () {
		if(timer == 1)
		{
			iTween.MoveTo(gameObject, new Vector3(245, 66 ,10), 20f);
		}
		if(timer == 400)
		{
			iTween.MoveTo(gameObject, new Vector3(245, 86 ,10), 20f);
		}
		if(timer == 800)
		{
			timer = 0;
		}
		timer ++;
	}
}
