/*
 * Aims a bullet once, when it starts, at the back object of the current player character, then
 * moves it straight along that fixed direction at 4 units per second, so it does not follow the
 * player afterwards. With no player object found it destroys itself at once, and touching a "_bar"
 * or "Youmu_Kengeki" collider also removes it.
 */
using UnityEngine;

/**
 * 自機狙い弾
 */
public class Jikinerai : MonoBehaviour {
	private Vector2 direction;
	private GameObject playerObj;

	// Use this for initialization
	void Start () {
		// 撃ったときの自機
		int character = Common.getCurrentCharacter ();
		if (character == Common.REIMU) {
			playerObj = GameObject.Find("Reimu_Back");
		} else if (character == Common.MARISA) {
			playerObj = GameObject.Find("Marisa_Back");
		} else if (character == Common.YOUMU) {
			playerObj = GameObject.Find("Youmu_Back");
		} else if (character == Common.SAKUYA) {
			playerObj = GameObject.Find("Sakuya_Back");
		}
		
		// 撃ったときの自機の位置に向かって飛ぶ
		if (playerObj != null) {
			direction = (Vector2)(playerObj.transform.position - gameObject.transform.position);
			// A unit vector keeps the speed the same whatever the starting distance.
			direction = direction.normalized;
			// 外見を変える
			transform.LookAt2D (playerObj.transform, Vector2.up);
			
		} else {
			// Stg1Thumローリング時は自機はいない
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 movement = (Vector2)transform.position;
		// 直進
		movement += direction * 4f * Time.deltaTime;
		// 位置を変える
		transform.position = movement;
	}
	
	void OnTriggerEnter2D(Collider2D c) {
		// --------------------------------------------
		// _barに当たったらとりあえず普通に消滅
		// --------------------------------------------
		if (c.name.EndsWith("_bar") || c.name.StartsWith("Youmu_Kengeki")) {
			Destroy(gameObject);
		}
	}
}
