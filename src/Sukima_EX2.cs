/*
 * Acts as one of five spawn slots that opens on a repeating timer. While it is open, its trigger
 * catches objects named kedama, removes them, and spawns a Sukima2 at another slot, with a size
 * read from the caught object's name. Timers run only while the stage is playing and its time is
 * above zero; otherwise the collider is shut off.
 */
using UnityEngine;

//敵の生成場所
public class Sukima_EX2 : MonoBehaviour {

	public GameObject sukimaObj;

	private const float COLLIDER_TIME = 5f;
	/// <summary>
	/// Slot positions, 2.4 apart at the shared height PLACE_Y, indexed by the random pick below.
	/// </summary>
	private float[] PLACE_X = { -4.8f, -2.4f, 0f, 2.4f, 4.8f};
	private float PLACE_Y = 0.8f;
    public float defaultWaitTime;
	public float INTERVAL_TIME;
	private float waitEnableTime;
	private float waitColliderTime;

	private GameObject stageControl;
	private GameObject pausableObj;
	private Animator animetor;
	private BoxCollider2D box;

	public int selfNumber;

	// Use this for initialization
	private void Start () {
		stageControl = GameObject.Find ("MainCamera");
		if (stageControl == null) {
			stageControl = GameObject.Find ("Main Camera");
		}

		pausableObj = GameObject.Find ("PausableObject");

		waitEnableTime = defaultWaitTime;
		animetor = gameObject.GetComponent<Animator> ();
		box = gameObject.GetComponent<BoxCollider2D> ();
		animetor.enabled = false;
		box.enabled = false;
	}
	
	// Update is called once per frame
	private void Update () {
		if (stageControl.GetComponent<StageControl>().getPlaying()) {
            if (stageControl.GetComponent<StageControl>().getTime() > 0) {
                waitEnableTime -= Time.deltaTime;
                if (waitEnableTime <= 0) {
                    animetor.enabled = true;
                    AnimatorStateInfo stateInfo = animetor.GetCurrentAnimatorStateInfo(0);
                    animetor.Play("sukima_EX2_red", 0, 0f);
                    box.enabled = true;

                    // An opening restarts both timers, so INTERVAL_TIME counts from this opening.
                    // With 8, the collider is on for 5 seconds and off for 3; with a value below
                    // 5, it never turns off.
                    waitColliderTime = COLLIDER_TIME;
                    waitEnableTime = INTERVAL_TIME;


                }

                if (box.enabled) {
                    waitColliderTime -= Time.deltaTime;
                    if (waitColliderTime <= 0) {
                        box.enabled = false;
                    }
                }
            } else {
                // Switching off here drops the rest of the open window; when play resumes, the
                // collider stays off until the next opening.
                box.enabled = false;
			}
        } else {
			box.enabled = false;
		}
    }

	void OnTriggerEnter2D (Collider2D c) {
		if (c.name.StartsWith("kedama")) {
			CommonControl.doPlaySukimaSe = true;
			int randomSpawn;
			// Rerolls until the pick differs from selfNumber, so the new Sukima2 never uses that
			// slot.
			do {
				randomSpawn = Random.Range (0, 5);
			} while(randomSpawn == selfNumber);
            GameObject popObj = (GameObject) Instantiate(sukimaObj, new Vector2(PLACE_X[randomSpawn], PLACE_Y), Quaternion.identity);
			popObj.transform.parent = pausableObj.transform;
			if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
				pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (popObj);
			}

			// Order matters because a name with 150 also contains 50. A name matching none of
			// these leaves the size at 0.
			if (c.name.Contains ("200")) {
                popObj.GetComponent<Sukima2>().setEnemySize(6);
			} else if (c.name.Contains ("150")) {
                popObj.GetComponent<Sukima2>().setEnemySize(4);
			} else if (c.name.Contains ("100")) {
                popObj.GetComponent<Sukima2>().setEnemySize(2);
            } else if (c.name.Contains ("50")) {
                popObj.GetComponent<Sukima2>().setEnemySize(0);
			} 

            Destroy(c.gameObject);
		}
	}
}
