/*
 * Staged effect of five child sprites. The first shows at once, the other four appear one by one,
 * and after three seconds all fade out. The whole object is removed after five seconds regardless.
 */
using UnityEngine;

public class Maspa : MonoBehaviour {
	
	private const float WAIT_TIME = 0.05f;
	private GameObject[] maspa = new GameObject[5];
	private SpriteRenderer[] spriteRenderer = new SpriteRenderer[5];
	private Color[] spriteRendererColor = new Color[5];
	
	
	private float countTime = 0.5f;
	private float fadeTime = 3f;
	private bool oneTimeEnded = false;
	
	void Start () {
	
		Object.Destroy(gameObject, 5.0f);

		//他のオブジェクトを取得
		maspa[0] = gameObject.transform.FindChild("maspa1").gameObject;
		maspa[1] = gameObject.transform.FindChild("maspa2").gameObject;
		maspa[1].SetActive (false);
		maspa[2] = gameObject.transform.FindChild("maspa3").gameObject;
		maspa[2].SetActive (false);
		maspa[3] = gameObject.transform.FindChild("maspa4").gameObject;
		maspa[3].SetActive (false);
		maspa[4] = gameObject.transform.FindChild("maspa5").gameObject;
		maspa[4].SetActive (false);
			
	}
	
	void Update () {
		
		fadeTime -= Time.deltaTime;
		
		countTime -= Time.deltaTime;

		//++++++++++
		//表示用
		if(countTime <= 0) {
			// Starting at 0.5 s, one more hidden child is shown every 0.05 s, so all five are
			// visible by about 0.65 s.
			for(int i=1; i<maspa.Length; i++) {
				if(!maspa[i].activeSelf) {
					maspa[i].SetActive (true);
					countTime = Maspa.WAIT_TIME;
					break;
				}
			}
		}
		//----------
		
		//++++++++++++++
		//BGフェードアウト
		if(fadeTime <= 0) {
			// Renderers and colours are read only on the first fade frame. After that, the cached
			// colours are edited.
			if(oneTimeEnded == false) {
				for(int i=0; i<maspa.Length; i++) {
					//SpriteRenderer
					spriteRenderer[i] = maspa[i].GetComponent<SpriteRenderer>();
					//Sprite色取得
					spriteRendererColor[i] = spriteRenderer[i].color;
				}
				oneTimeEnded = true;
			}
			for(int i=0; i<maspa.Length; i++) {
				//背景画像透過
				spriteRendererColor[i].a -= 0.02f;
				spriteRenderer[i].color = spriteRendererColor[i];
				//完全に透過したら消す
				if(spriteRenderer[i].color.a <= 0) {
					maspa[i].SetActive(false);
				}
			}
		}
		//--------------

	}
}
