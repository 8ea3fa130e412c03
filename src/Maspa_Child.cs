/*
 * Trigger handler for a child of the effect. Any breakable wall it touches is replaced by debris
 * matching its size and rotation, drops the items its name marks, and is destroyed. This object
 * itself stays in place.
 */
using UnityEngine;

public class Maspa_Child : MonoBehaviour {
	
	//__________________________________
	public GameObject renga_1;
	public GameObject renga_2;
	public GameObject renga_4;
	private GameObject pausableObj;
	public GameObject Power;
	public GameObject Bomb;
	public GameObject Thunder;
	//__________________________________
	
	
	void Start () {

		// Debris and items are parented under this object, which also holds the Pausable
		// component.
		pausableObj = GameObject.Find("PausableObject");
	}

	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D c) {
		
		//壊せる壁「break_renga」に当たったら、壊れる演出が出て壊れる
		if (c.name.StartsWith ("break_renga")) {
			
			GameObject clone;
			// Debris copies the wall's rotation; only names for 1, 2 and 4 cell walls get debris.
			if(c.name.StartsWith("break_renga_1masu")) {
				clone = (GameObject)Instantiate(renga_1, c.gameObject.transform.position, Quaternion.identity);
				clone.transform.rotation = c.gameObject.transform.rotation;
				clone.transform.parent = pausableObj.transform;
			}
			else if(c.name.StartsWith("break_renga_2masu")) {
				clone = (GameObject)Instantiate(renga_2, c.gameObject.transform.position, Quaternion.identity);
				clone.transform.rotation = c.gameObject.transform.rotation;
				clone.transform.parent = pausableObj.transform;
			}
			else if(c.name.StartsWith("break_renga_4masu")) {
				clone = (GameObject)Instantiate(renga_4, c.gameObject.transform.position, Quaternion.identity);
				clone.transform.rotation = c.gameObject.transform.rotation;
				clone.transform.parent = pausableObj.transform;
			}
			
			// Each marker is checked on its own, so a name containing both _P and _B drops both
			// items.
			if(c.name.IndexOf("_P") >= 0) {
				GameObject item = (GameObject)Instantiate(Power, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;
			}
			if(c.name.IndexOf("_B") >= 0) {
				GameObject item = (GameObject)Instantiate(Bomb, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;
			}
			if(c.name.IndexOf("_T") >= 0) {
				// During Sakuya's super only thunder items are registered with Pausable; power and
				// bomb items are not.
				GameObject item = (GameObject)Instantiate(Thunder, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;

				//咲夜のスーパー
				if (Common.getCurrentCharacter() == Common.SAKUYA
					&& StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}
				
			}
			
			
			// The wall is destroyed even when its name matched no debris size.
			Destroy (c.gameObject);
			
		}

	}
}
