using UnityEngine;

public class SanaeAnime : MonoBehaviour {

	// Update is called once per frame
	private int timer = 200;

	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject, new Vector3(-40, -60 ,10), 20f);
	}

	void Update () {
		if(timer == 1)
		{
			iTween.MoveTo(gameObject, new Vector3(-40, -60 ,10), 20f);
		}
		if(timer == 400)
		{
			iTween.MoveTo(gameObject, new Vector3(-40, -40 ,10), 20f);
		}
		if(timer == 800)
		{
			timer = 0;
		}
		timer ++;
	}
}
