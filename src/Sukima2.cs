/*
 * The timer runs down only while the stage is playing. When it ends, one roll picks between the
 * prefabs at arrayNum and arrayNum+1 and may tag the name with a suffix. The enemy and a shot are
 * then placed under PausableObject, and a delayed Destroy is scheduled. setEnemySize must be
 * called before the timer ends, and arrayNum+1 must be a valid index.
 */
using UnityEngine;

/// <summary>
/// Spawns one enemy and possibly one shot after a short delay, then removes itself half a second
/// after the spawn.
/// </summary>
public class Sukima2 : MonoBehaviour {

	public GameObject[] enemyObj = new GameObject[10];
	public GameObject shotObj;

	private GameObject stageControl;
	private GameObject pausableObj;

	private float waitTime = 0.5f;
	private int arrayNum;
	private bool oneTimeEnded;

	// Use this for initialization
	private void Start () {
		stageControl = GameObject.Find ("MainCamera");
		if (stageControl == null) {
			stageControl = GameObject.Find ("Main Camera");
		}

		pausableObj = GameObject.Find ("PausableObject");
	}

	// Update is called once per frame
	private void Update () {
		if (stageControl.GetComponent<StageControl>().getPlaying() && !oneTimeEnded) {
			waitTime -= Time.deltaTime;
			if (waitTime <= 0) {
				GameObject popEnemy = null;

				// Range with int arguments excludes the maximum, so random is 0 to 99, and the
				// branches cover all 100 values. Each prefab gets 40 plain, 4 with _P and 4 with
				// _B. The first prefab gets 2 with _I and the second gets 2 with _S.
				int random = Random.Range (0, 100);
				int random2 = Random.Range (0, 100);
				if (0 <= random && random <= 39) {
					popEnemy = (GameObject)Instantiate (enemyObj[arrayNum], gameObject.transform.position, Quaternion.identity);
				} else if (40 <= random && random <= 79) {
					popEnemy = (GameObject)Instantiate (enemyObj[arrayNum+1], gameObject.transform.position, Quaternion.identity);
				} else if (80 <= random && random <= 83) {
					popEnemy = (GameObject)Instantiate (enemyObj[arrayNum], gameObject.transform.position, Quaternion.identity);
					// The suffix is appended after the clone name, so the name ends in (Clone)_P.
					popEnemy.name += "_P";
				} else if (84 <= random && random <= 87) {
					popEnemy = (GameObject)Instantiate (enemyObj[arrayNum+1], gameObject.transform.position, Quaternion.identity);
					popEnemy.name += "_P";
				} else if (88 <= random && random <= 91) {
					popEnemy = (GameObject)Instantiate (enemyObj[arrayNum], gameObject.transform.position, Quaternion.identity);
					popEnemy.name += "_B";
				} else if (92 <= random && random <= 95) {
					popEnemy = (GameObject)Instantiate (enemyObj[arrayNum+1], gameObject.transform.position, Quaternion.identity);
					popEnemy.name += "_B";
				} else if (96 <= random && random <= 97) {
					popEnemy = (GameObject)Instantiate (enemyObj[arrayNum], gameObject.transform.position, Quaternion.identity);
					popEnemy.name += "_I";
				} else if (98 <= random && random <= 99) {
					popEnemy = (GameObject)Instantiate (enemyObj[arrayNum+1], gameObject.transform.position, Quaternion.identity);
					popEnemy.name += "_S";
				} 
 
				if (popEnemy != null) {
					popEnemy.transform.parent = pausableObj.transform;
					// Sakuya in super mode needs each new rigidbody registered so it pauses
					// with the rest.
					if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
						pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (popEnemy);
					}
				}

				// A new shot is made only when no object with this clone name exists in the scene.
				if (GameObject.Find ("Speca_Sukima_Shot(Clone)") == null) {
					GameObject shot = (GameObject)Instantiate (shotObj, gameObject.transform.position, Quaternion.identity);
					if (shot != null) {
						shot.transform.parent = pausableObj.transform;
						if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
							pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (shot);
						}
					}
				}

				oneTimeEnded = true;
				// Timed from the spawn, so a pause before it cannot remove the portal first.
				Destroy (gameObject, 0.5f);
			}
		}
	}

	/// <summary>
	/// Sukima_EX2 calls this right after Instantiate, before this object's first Update, passing 0,
	/// 2, 4 or 6. Each size therefore selects a pair of adjacent prefabs.
	/// </summary>
	public void setEnemySize(int size) {
		arrayNum = size;
	}
}
