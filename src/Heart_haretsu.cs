/*
 * Waits half a second after it starts, then bursts: it raises the shared
 * CommonControl.doPlayPangSe flag, spawns pangObj at its own position under the PausableObject and
 * destroys itself. Until then, shots that touch it are removed, weakened or ignored, chosen by the
 * prefix of their name.
 */
using UnityEngine;

/*
 * 心の爆発
 */
public class Heart_haretsu : MonoBehaviour {

	/// <summary>
	/// Seconds between Start and the burst.
	/// </summary>
	private const float HARETSU_TIME = 0.5f;

	private float waitTime;
	private GameObject pausableObj;

	public GameObject pangObj;

	// Use this for initialization
	void Start () {
		// PausableObject
		pausableObj = GameObject.Find ("PausableObject");

		waitTime = HARETSU_TIME;
	}
	
	// Update is called once per frame
	void Update () {
		waitTime -= Time.deltaTime;

		// Checked every frame after the subtraction, so a long frame can take waitTime past zero;
		// the burst happens only once because the object destroys itself in the same branch.
		if (waitTime <= 0.0f) {
			// 「パン」音を再生
			CommonControl.doPlayPangSe = true;
			// 「パン」エフェクトを生成
			GameObject obj = (GameObject)Instantiate (pangObj, gameObject.transform.position, Quaternion.identity);
			// PausableObjectの子に変更
			obj.transform.parent = pausableObj.transform;

			// サクヤが特技発動中
			if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
				// サクヤの時止めリストに追加
				pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (obj);
			}

			// 心
			Destroy(gameObject);
		}
	}

	/**
	 * 弾に当たったとき
	 */
	private void OnTriggerEnter2D(Collider2D c) {
		// --- 霊夢 ---------------------------
		// 陰陽玉・夢想封印
		if (c.name.StartsWith("Reimu_Ofuda") || c.name.StartsWith("Youmu_Shot_Right") || c.name.StartsWith("Youmu_Shot_Left") || c.name.StartsWith("Sakuya_Knife")) {
			// Youmu_Shot_Right and Youmu_Shot_Left are caught here, so the Youmu_Shot branch below
			// only sees other Youmu_Shot names.
			Destroy(c.gameObject);
		}
		// --- 妖夢 ---------------------------
		// 剣（生存時間の短い魂とか）
		else if (c.name.StartsWith("Youmu_Shot")) {
			Slash slash = c.GetComponent<Slash>();
			slash.pierceDecrement();
		}
		// --- 魔理沙・咲夜 ---------------------------
		// レーザー
		else if (c.name.StartsWith("Laser") || c.name.StartsWith("Def_Laser")) {
			Destroy(c.gameObject.transform.parent.gameObject);
		}
		// --- 妖夢V2 ---------------------------
		// 魂魄斬
		else if (c.name.StartsWith("maspa")) {
			// 前方にしか当たりAreaをつけていないので
		}
		// 剣撃
		else if (c.name.StartsWith("Youmu_Kengeki")) {
			// 爆発の当たりAreaの中心にある妖夢Kengekiは自殺する
		}
	}
}
