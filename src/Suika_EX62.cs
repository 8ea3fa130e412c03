/*
 * Spawns the enemy waves for a boss stage in cycles of four, paced by INTERVAL_TIME. Each cycle
 * chooses one of three spawn points for all four of its pops. Pops 0, 1 and 2 of a cycle each
 * release a fan of three kedama prefabs and pop 3 releases one suika prefab, with a later prefab
 * set from pop 20 on. A roll from 0 to 99 decides the suffix, if any, added to each object's name,
 * and that roll can be forced into the _P band once per cycle depending on Combo.allPang and
 * CommonControl.getPower. Every spawned object is parented under PausableObject and configured
 * through its kedama component.
 */
using UnityEngine;

public class Suika_EX62 : MonoBehaviour {
    private GameObject bossObj;
    public GameObject[] kedamaObjs = new GameObject[9];
    public GameObject[] suikaObjs = new GameObject[2];
    private GameObject[] popObjs = new GameObject[3];
    private GameObject stageControl;
    private GameObject pausableObj;
    public float[] INTERVAL_TIME;
    private float waitPopTime;
    private int popCount;
    private int placeNo;
    private bool powerPoped;
    private int num;
    private SpriteRenderer spriterenderer;
    private bool gameStarted;
    /// <summary>
    /// Start speeds by fan slot: slot 0 goes down and left, slot 1 straight down, slot 2 down and
    /// right; suika always use slot 1.
    /// </summary>
    private float[] STARTSPEED_X = { -0.5f, 0, 0.5f };
    private float[] STARTSPEED_Y = { -1, -1, -1 };

    void Start() {
        this.stageControl = GameObject.Find("MainCamera");
        if (this.stageControl == null) {
            this.stageControl = GameObject.Find("Main Camera");
        }
        this.pausableObj = GameObject.Find("PausableObject");
        this.bossObj = GameObject.Find("Boss");

        this.popObjs[0] = GameObject.Find("popplace_l");
        this.popObjs[1] = GameObject.Find("popplace_r");
        this.popObjs[2] = GameObject.Find("popplace_c");

        // INTERVAL_TIME[i] is the wait before pop i, so its length is the total number of pops and
        // it needs at least one entry.
        this.waitPopTime = INTERVAL_TIME[0];
    }

    void Update() {
        if (this.stageControl.GetComponent<StageControl>().getPlaying() && this.stageControl.GetComponent<StageControl>().getTime() > 0) {
            if (waitPopTime <= 0) {
                if (this.popObjs[0] == null) {
                    this.popObjs[0] = GameObject.Find("popplace_l");
                }
                if (this.popObjs[1] == null) {
                    this.popObjs[1] = GameObject.Find("popplace_r");
                }
                if (this.popObjs[2] == null) {
                    this.popObjs[2] = GameObject.Find("popplace_c");
                }

                if (this.popCount >= INTERVAL_TIME.Length) {
                    return;
                }

                // The spawn point and the power guard change only at the start of each four-pop
                // cycle; popCount 6 reuses the point chosen at popCount 4.
                if (popCount == 0 || popCount % 4 == 0) {
                    //発生させる場所を決める
                    this.placeNo = Random.Range(0, 3);
                    this.powerPoped = false;
                }

                // popCount 0 also satisfies % 4 != 3, so this branch takes every pop with
                // remainder 0, 1 or 2 and the else branch takes remainder 3.
                if (popCount == 0 || popCount % 4 != 3) {
                    GameObject[] kedamaTmp = new GameObject[3];

                    //x % 4 == 0/1/2 as small/mid/big
                    for (int k = 0; k < 3; k++) {
                        int rand = Random.Range(0, 100);
                        int tmpNum = 0;
                        // The prefab index is tmpNum + k, where remainder 0, 1, 2 gives base 0, 3,
                        // 6, plus 9 from popCount 20 on. popCount 22 has remainder 2 and base 15
                        // and spawns kedamaObjs[15], [16] and [17], so 18 entries are needed once
                        // pops reach 22.
                        if (this.popCount == 0 || this.popCount % 4 == 0) {
                            tmpNum = 0;
                        } else if (this.popCount % 4 == 1) {
                            tmpNum = 3;
                        } else if (this.popCount % 4 == 2) {
                            tmpNum = 6;
                        }

                        if (this.popCount >= 20) {
                            tmpNum = tmpNum + 9;
                        }

                        // A roll below 80 is forced to 80, the first _P value, when allPang is at
                        // least 20 with power at most 1, or at least 40 with power at most 2.
                        // powerPoped allows one forced roll per cycle; a natural roll of 80 to 91
                        // does not set it.
                        if (!this.powerPoped && Combo.allPang >= 20 && CommonControl.getPower() <= 1 && rand >= 0 && rand <= 79) {
                            rand = 80;
                            this.powerPoped = true;
                        } 
                        if (!this.powerPoped && Combo.allPang >= 40 && CommonControl.getPower() <= 2 && rand >= 0 && rand <= 79) {
                            rand = 80;
                            this.powerPoped = true;
                        }

                        // Every band instantiates the same prefab at the cycle's spawn point and
                        // only the name suffix differs: 0 to 79 none, 80 to 91 _P, 92 to 95 _B, 96
                        // and 97 _I, 98 and 99 _S. Random.Range(0, 100) yields 0 to 99, so one
                        // band always matches.
                        if (rand >= 0 && rand <= 39) {//normal = 40%
                            kedamaTmp[k] = (GameObject)Instantiate(this.kedamaObjs[tmpNum + k], this.popObjs[placeNo].transform.position, Quaternion.identity);
                        } else if (rand >= 40 && rand <= 79) {
                            kedamaTmp[k] = (GameObject)Instantiate(this.kedamaObjs[tmpNum + k], this.popObjs[placeNo].transform.position, Quaternion.identity);
                        } else if (rand >= 80 && rand <= 85) { //kedama_P_normal = 6%
                            kedamaTmp[k] = (GameObject)Instantiate(this.kedamaObjs[tmpNum + k], this.popObjs[placeNo].transform.position, Quaternion.identity);
                            kedamaTmp[k].name = kedamaTmp[k].name + "_P";
                        } else if (rand >= 86 && rand <= 91) { //kedama_P_green = 6%
                            kedamaTmp[k] = (GameObject)Instantiate(this.kedamaObjs[tmpNum + k], this.popObjs[placeNo].transform.position, Quaternion.identity);
                            kedamaTmp[k].name = kedamaTmp[k].name + "_P";
                        } else if (rand >= 92 && rand <= 93) { //kedama_B_normal = 2%
                            kedamaTmp[k] = (GameObject)Instantiate(this.kedamaObjs[tmpNum + k], this.popObjs[placeNo].transform.position, Quaternion.identity);
                            kedamaTmp[k].name = kedamaTmp[k].name + "_B";
                        } else if (rand >= 94 && rand <= 95) { //kedama_B_green = 2%
                            kedamaTmp[k] = (GameObject)Instantiate(this.kedamaObjs[tmpNum + k], this.popObjs[placeNo].transform.position, Quaternion.identity);
                            kedamaTmp[k].name = kedamaTmp[k].name + "_B";
                        } else if (rand >= 96 && rand <= 97) { //kedama_I_normal = 2%
                            kedamaTmp[k] = (GameObject)Instantiate(this.kedamaObjs[tmpNum + k], this.popObjs[placeNo].transform.position, Quaternion.identity);
                            kedamaTmp[k].name = kedamaTmp[k].name + "_I";
                        } else if (rand >= 98 && rand <= 99) { //kedama_S_normal = 2%
                            kedamaTmp[k] = (GameObject)Instantiate(this.kedamaObjs[tmpNum + k], this.popObjs[placeNo].transform.position, Quaternion.identity);
                            kedamaTmp[k].name = kedamaTmp[k].name + "_S";
                        }

                        if (kedamaTmp[k] != null) {
                            kedamaTmp[k].transform.parent = this.pausableObj.transform;
                            if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
                                pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(kedamaTmp[k]);
                            }
                        }

                        // Slot k gets STARTSPEED_X[k] with a y of -1, and the object is marked as
                        // belonging to a boss stage.
                        kedamaTmp[k].GetComponent<kedama>().setStartSpeed(this.STARTSPEED_X[k], this.STARTSPEED_Y[k]);
                        kedamaTmp[k].GetComponent<kedama>().setBossStage(true);
                    }
                } else if (popCount % 4 == 3) {
                    GameObject suikaTmp = null;
                    int tmpNum = 0;
                    // suikaObjs[0] is used before pop 20 and suikaObjs[1] from pop 20 on; popCount
                    // 23 uses index 1.
                    if (this.popCount >= 20) {
                        tmpNum = tmpNum + 1;
                    }

                    int rand = Random.Range(0, 100);
                    // Same forced-_P rule as the kedama fan and the same powerPoped guard, so if
                    // the cycle's fan already forced a _P, none is forced here.
                    if (!powerPoped && Combo.allPang >= 20 && CommonControl.getPower() <= 1 && rand >= 0 && rand <= 79) {
                        rand = 80;
                        this.powerPoped = true;
                    }
                    if (!powerPoped && Combo.allPang >= 40 && CommonControl.getPower() <= 2 && rand >= 0 && rand <= 79) {
                        rand = 80;
                        this.powerPoped = true;
                    }

                    if (rand >= 0 && rand <= 39) {//normal = 40%
                        suikaTmp = (GameObject)Instantiate(this.suikaObjs[tmpNum], this.popObjs[placeNo].transform.position, Quaternion.identity);
                    } else if (rand >= 40 && rand <= 79) {
                        suikaTmp = (GameObject)Instantiate(this.suikaObjs[tmpNum], this.popObjs[placeNo].transform.position, Quaternion.identity);
                    } else if (rand >= 80 && rand <= 85) { //kedama_P_normal = 6%
                        suikaTmp = (GameObject)Instantiate(this.suikaObjs[tmpNum], this.popObjs[placeNo].transform.position, Quaternion.identity);
                        suikaTmp.name = suikaTmp.name + "_P";
                    } else if (rand >= 86 && rand <= 91) { //kedama_P_green = 6%
                        suikaTmp = (GameObject)Instantiate(this.suikaObjs[tmpNum], this.popObjs[placeNo].transform.position, Quaternion.identity);
                        suikaTmp.name = suikaTmp.name + "_P";
                    } else if (rand >= 92 && rand <= 93) { //kedama_B_normal = 2%
                        suikaTmp = (GameObject)Instantiate(this.suikaObjs[tmpNum], this.popObjs[placeNo].transform.position, Quaternion.identity);
                        suikaTmp.name = suikaTmp.name + "_B";
                    } else if (rand >= 94 && rand <= 95) { //kedama_B_green = 2%
                        suikaTmp = (GameObject)Instantiate(this.suikaObjs[tmpNum], this.popObjs[placeNo].transform.position, Quaternion.identity);
                        suikaTmp.name = suikaTmp.name + "_B";
                    } else if (rand >= 96 && rand <= 97) { //kedama_I_normal = 2%
                        suikaTmp = (GameObject)Instantiate(this.suikaObjs[tmpNum], this.popObjs[placeNo].transform.position, Quaternion.identity);
                        suikaTmp.name = suikaTmp.name + "_I";
                    } else if (rand >= 98 && rand <= 99) { //kedama_S_normal = 2%
                        suikaTmp = (GameObject)Instantiate(this.suikaObjs[tmpNum], this.popObjs[placeNo].transform.position, Quaternion.identity);
                        suikaTmp.name = suikaTmp.name + "_S";
                    }

                    if (suikaTmp != null) {
                        suikaTmp.transform.parent = this.pausableObj.transform;
                        if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
                            pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(suikaTmp);
                        }
                    }

                    // The suika is driven through the same kedama component and always gets the
                    // centre start speed (0, -1).
                    suikaTmp.GetComponent<kedama>().setStartSpeed(this.STARTSPEED_X[1], this.STARTSPEED_Y[1]);
                    suikaTmp.GetComponent<kedama>().setBossStage(true);

                    suikaTmp = null;
                }

                this.popCount++;

                // Loads the wait before the next pop; after the last pop nothing is loaded and
                // later frames return at the length check.
                if (popCount < INTERVAL_TIME.Length) {
                    this.waitPopTime = INTERVAL_TIME[popCount];
                }
            } else {
                this.waitPopTime -= Time.deltaTime;
            }
        }
    }
}
