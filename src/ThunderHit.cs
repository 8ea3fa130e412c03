/*
 * Breaks breakable walls into size-matched debris with the wall's rotation and spawns every item
 * the wall's name marks under the pausable object. It then removes the wall, and removes itself on
 * any wall, bat or bar object.
 */
using UnityEngine;

/// <summary>
/// Thunder hitbox; during Sakuya's super it registers all three dropped item kinds with Pausable.
/// </summary>
public class ThunderHit : MonoBehaviour {
	private Vector2 direction;

	//Unityより
	public GameObject renga_1;
	public GameObject renga_2;
	public GameObject renga_4;
	public GameObject Power;
	public GameObject Bomb;
	public GameObject Thunder;
	
	//Me
	private GameObject pausableObj;

	// Use this for initialization
	void Start () {
		
		//ポーズ設定用
		pausableObj = GameObject.Find("PausableObject");
	}

	//===================================
	//イベントハンドラ
	//===================================
	//トリガ入力
	void OnTriggerEnter2D (Collider2D c)
	{
		//壊せる壁「break_renga」に当たったら、壊れる演出が出て壊れる
		if (c.name.StartsWith ("break_renga")) {
			
			// Only 1, 2 and 4 cell names spawn debris. Other break_renga names still drop items
			// and are destroyed.
			GameObject clone;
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
			
			// Markers are tested independently, so one wall can drop several items at once.
			if(c.name.IndexOf("_P") >= 0) {
				GameObject item = (GameObject)Instantiate(Power, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;

				//咲夜のスーパー	
				if (Common.getCurrentCharacter() == Common.SAKUYA
					&& StageControl.isSuper)
				{
					// Registration depends on the shared super flag at the moment of the hit.
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}
				
			}
			if(c.name.IndexOf("_B") >= 0) {
				GameObject item = (GameObject)Instantiate(Bomb, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;

				//咲夜のスーパー
				if (Common.getCurrentCharacter() == Common.SAKUYA
					&& StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}
				
			}
			if(c.name.IndexOf("_T") >= 0) {
				GameObject item = (GameObject)Instantiate(Thunder, c.gameObject.transform.position, Quaternion.identity);
				item.transform.parent = pausableObj.transform;

				//咲夜のスーパー
				if (Common.getCurrentCharacter() == Common.SAKUYA
					&& StageControl.isSuper)
				{
					pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
				}
				
			}
			
			// The removal check below also matches break_renga names, so breaking a wall also ends
			// this object.
			Destroy (c.gameObject);
		}




		//衝突したらサナエ矢を消す
		if (c.name.StartsWith ("renga")
			|| c.name.StartsWith("break_renga")
			|| c.name.StartsWith("bat")
			|| c.name.EndsWith("_bar")) {
			// Destroys only this object, not a parent.
			Destroy(gameObject);
		}
	}
}
