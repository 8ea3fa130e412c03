/*
 * Spawns a cloud plus an enemy at this object's position on a repeating timer while the stage is
 * playing and time remains. It can also spawn a flan enemy on its own timer. Spawned objects go
 * under PausableObject, and they are registered for super pausing when the current character is
 * SAKUYA and super mode is on. The enemy prefab tier rises with the spawn count, and a random roll
 * picks the prefab and any name suffix.
 */
using UnityEngine;

/* 敵出現スクリプト
 */
public class PopEnemy : MonoBehaviour {
	public float flanWaitTime = 5;
	public bool popFlan;
	public GameObject flanObj;
	public float FLAN_INTERVAL_TIME = 10;
	public GameObject[] enemyObj = new GameObject[6]; // 敵
	public float INTERVAL_TIME = 10;	// 出現インターバル
	private float waitPopTime;	// 出現までの時間
	private GameObject stageControl;
    private GameObject pausableObj; // 一時停止オブジェクト
    public GameObject cloudObj; // 叩かれてくる雲
	private int popCount;
	public float defaultWaitTime;

	// Use this for initialization
	void Start () {
		// Tries both camera names. Update reads StageControl from this object every frame, so one
		// of them must exist.
		stageControl = GameObject.Find ("MainCamera");
        if (stageControl == null)
        {
            stageControl = GameObject.Find("Main Camera");
        }
        pausableObj = GameObject.Find("PausableObject");
		// Only the first regular spawn waits defaultWaitTime. Every later one waits INTERVAL_TIME.
		waitPopTime = defaultWaitTime;
	}
	
	// Update is called once per frame
	void Update () {
		if (stageControl.GetComponent<StageControl> ().getPlaying ()) {
			// 炎敵
			if (popFlan) {
				// The flan timer only needs the stage to be playing. It keeps counting even after
				// getTime() reaches zero.
				flanWaitTime -= Time.deltaTime;

				if (flanWaitTime <= 0) {
					GameObject outObj = (GameObject)Instantiate (cloudObj, this.gameObject.transform.position, Quaternion.identity);
					if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
						pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(outObj);
					}
					
					outObj = (GameObject)(Instantiate (flanObj, this.gameObject.transform.position, Quaternion.identity));
					outObj.transform.parent = pausableObj.transform;
					if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
						pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(outObj);
					}
					
					// The timer is reset to the interval rather than carried over, so a frame's
					// overshoot below zero is dropped.
					flanWaitTime = FLAN_INTERVAL_TIME;
				}
			}

			// Regular spawns stop once the stage's remaining time is no longer positive.
			if (stageControl.GetComponent<StageControl> ().getTime () > 0) {

				waitPopTime -= Time.deltaTime;		// 出現までの時間を減らす
				if (waitPopTime <= 0) {
					GameObject ad = null;
					// Random.Range with ints excludes the maximum, giving 0 to 99. The bands below
					// cover each value exactly once.
					int randomNum = Random.Range (0, 100);
					int j = 0;	// 現在難易度を選択するindex
					// Spawns 1–2 use j=0, spawns 3–4 use j=2, and the fifth onward uses j=4. Since
					// j+1 is also read, enemyObj needs six entries.
					if (popCount >= 4) {
						j = 4;
					}else if (popCount >= 2) {
						j = 2;
					}

					ad = (GameObject)(Instantiate (cloudObj, this.gameObject.transform.position, Quaternion.identity));
					if(ad != null){
						ad.transform.parent = pausableObj.transform;
						if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
							pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(ad);
						}
					}

					/////////////// 敵出現スクリプト //////////
					if(0 <= randomNum && randomNum <= 39){
						// 40%で出現
						ad = (GameObject)(Instantiate (enemyObj[j], this.gameObject.transform.position, Quaternion.identity));
					}else if(40 <= randomNum && randomNum <= 79){
						// 40%で出現
						ad = (GameObject)(Instantiate (enemyObj[j + 1], this.gameObject.transform.position, Quaternion.identity));
					}else if(80 <= randomNum && randomNum <= 83){
						// 4%で出現
						ad= (GameObject)(Instantiate (enemyObj[j], this.gameObject.transform.position, Quaternion.identity));
						// Instantiate names the copy "<prefab>(Clone)", so this yields
						// "<prefab>(Clone)_P".
						ad.name += "_P";
					}else if(84 <= randomNum && randomNum <= 87){
						// 4%で出現
						ad = (GameObject)(Instantiate (enemyObj[j + 1], this.gameObject.transform.position, Quaternion.identity));
						ad.name += "_P";
					}else if(88 <= randomNum && randomNum <= 91){
						// 4%で出現
						ad = (GameObject)(Instantiate (enemyObj[j], this.gameObject.transform.position, Quaternion.identity));
						ad.name += "_B";
					}else if(92 <= randomNum && randomNum <= 95){
						// 4%で出現
						ad = (GameObject)(Instantiate (enemyObj[j + 1], this.gameObject.transform.position, Quaternion.identity));
						ad.name += "_B";
					}else if(96 <= randomNum && randomNum <= 97){
						// 2%で出現
						ad = (GameObject)(Instantiate (enemyObj[j], this.gameObject.transform.position, Quaternion.identity));
						ad.name += "_I";
					}else if(98 <= randomNum && randomNum <= 99){
						// 2%で出現
						ad = (GameObject)(Instantiate (enemyObj[j + 1], this.gameObject.transform.position, Quaternion.identity));
						ad.name += "_S";
					}

					if(ad != null){
						ad.transform.parent = pausableObj.transform;
						if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
							pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(ad);
						}
					}

					///////////////////////////////////////
					waitPopTime = INTERVAL_TIME;
					// Only the thresholds 2 and 4 read this count.
					popCount++;
				}
			}
		}
	}
}
