/*
 * Spawns a timed sequence of enemies for a boss stage, one per entry in INTERVAL_TIME. Start
 * locates the camera holding StageControl, the PausableObject, the Boss and five spawn points.
 * Update counts down only while StageControl reports playing with time left. At each expiry it
 * picks a random spawn point, moves the Boss there and makes it fully opaque, drops a cloud at
 * that spot, spawns an enemy from enemyObjs, then loads the next interval.
 */
using UnityEngine;

public class Suika : MonoBehaviour {
    private GameObject bossObj;
    public GameObject cloudObj;
    public GameObject[] enemyObjs = new GameObject[10];
    private GameObject[] popObjs = new GameObject[5];
    private GameObject stageControl;
    private GameObject pausableObj;
    public float[] INTERVAL_TIME;
    private float waitPopTime;
    private int popCount;
    private int num;
    private SpriteRenderer spriterenderer;
    private bool gameStarted;
    
	void Start () {
        this.stageControl = GameObject.Find("MainCamera");
        if (this.stageControl == null) {
            this.stageControl = GameObject.Find("Main Camera");
        }
        this.pausableObj = GameObject.Find("PausableObject");
        this.bossObj = GameObject.Find("Boss");

        this.popObjs[0] = GameObject.Find("popplace5");
        this.popObjs[1] = GameObject.Find("popplace1");
        this.popObjs[2] = GameObject.Find("popplace4");
        this.popObjs[3] = GameObject.Find("popplace3");
        this.popObjs[4] = GameObject.Find("popplace2");

        // INTERVAL_TIME[i] is the wait before spawn i, so the array needs at least one entry and
        // its length is the number of spawns; {2, 3} gives spawns after 2 s and 5 s of play.
        this.waitPopTime = INTERVAL_TIME[0];
	}
	
	void Update () {
        if (this.stageControl.GetComponent<StageControl>().getPlaying() && this.stageControl.GetComponent<StageControl>().getTime() > 0) {
            if (waitPopTime <= 0) {
                // Spawn points missing at Start or destroyed since are looked up again each time a
                // spawn is due.
                if (this.popObjs[0] == null) {
                    this.popObjs[0] = GameObject.Find("popplace5");
                }
                if (this.popObjs[1] == null) {
                    this.popObjs[1] = GameObject.Find("popplace1");
                }
                if (this.popObjs[2] == null) {
                    this.popObjs[2] = GameObject.Find("popplace4");
                }
                if (this.popObjs[3] == null) {
                    this.popObjs[3] = GameObject.Find("popplace3");
                }
                if (this.popObjs[4] == null) {
                    this.popObjs[4] = GameObject.Find("popplace2");
                }

                GameObject enemy = null;

                // After the last spawn waitPopTime stays at or below zero, so every later frame
                // reaches this check and returns.
                if (this.popCount >= INTERVAL_TIME.Length) {
                    return;
                }

                //現れる箇所決定
                int placeNo = Random.Range(0, 5);

                //ボスの位置を決める
                bossObj.transform.position = popObjs[placeNo].transform.position;
                Color color;
                // Only alpha is changed, so the Boss keeps its colour tint and becomes fully
                // opaque at the chosen point.
                SpriteRenderer spr = this.bossObj.GetComponent<SpriteRenderer>();
                color = spr.color;
                color.a = 1.0f;
                spr.color = color;

                GameObject cloud = (GameObject)Instantiate(this.cloudObj, popObjs[placeNo].transform.position, Quaternion.identity);
                if (cloud != null) {
                    cloud.transform.parent = this.pausableObj.transform;
                    // In the super state with Sakuya, new rigidbodies have to be registered
                    // with Pausable as well as being parented.
                    if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
                        pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(cloud);
                    }
                }

                //配列のどの番号を呼び出すのか
                if (popCount >= 0) { //10コの場合は(popCount > 0)、9個の場合は(popCount >= 0)
                    // popCount starts at 0 and only grows, so the offset always applies and
                    // enemies come from enemyObjs[5] to [9]; placeNo 2 picks enemyObjs[7].
                    placeNo += 5;
                }

                //発生させる
                enemy = (GameObject)Instantiate(this.enemyObjs[placeNo],
                    new Vector2(this.enemyObjs[placeNo].transform.position.x, this.enemyObjs[placeNo].transform.position.y),
                    Quaternion.identity);

                if (enemy != null) {
                    enemy.transform.parent = pausableObj.transform;

                    if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
                        pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(enemy);
                    }
                }

                this.popCount++;

                // popCount now names the next spawn, so this loads its wait; with three intervals
                // the third spawn leaves popCount at 3 and nothing is loaded.
                if (popCount < INTERVAL_TIME.Length) {
                    this.waitPopTime = INTERVAL_TIME[popCount];
                }
            } else {
                this.waitPopTime -= Time.deltaTime;
            }
        }
	}
}
