using UnityEngine;

public class YuyukoAnime : MonoBehaviour {

	// Update is called once per frame
	private int timer = 700;

	// Use this for initialization
	void Start () {
		iTween.MoveTo(gameObject, new Vector3(-270, 173 ,10), 20f);
	}

	void Update () {
		if(timer == 1)
		{
			iTween.MoveTo(gameObject, new Vector3(-270, 173 ,10), 20f);
		}
		if(timer == 400)
		{
			iTween.MoveTo(gameObject, new Vector3(-270, 153 ,10), 20f);
		}
		if(timer == 800)
		{
			timer = 0;
		}
		timer ++;
	}
}
