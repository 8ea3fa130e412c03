/*
 * Moves a boss between three fixed points above the stage and fires a butterfly at each point
 * whose attack flag the current spell card enables. After an initial 5 s wait, Update glides
 * toward pos[nextPos] and pauses 2 s on arrival. It then attacks or holds fire, moves on to the
 * next point and waits 10 s. canMove is static, so doMove switches every instance at once.
 */
using UnityEngine;

public class Yuyuko : MonoBehaviour {
    private const int CENTER_POS = 0;
    private const int LEFT_POS = 1;
    private const int RIGHT_POS = 2;
    private const float WAIT1 = 5f; 
    private const float WAIT2 = 2f; 
    private const float WAIT3 = 10f; 

    /// <summary>
    /// Indexed by CENTER_POS, LEFT_POS and RIGHT_POS; all three points share y 2.5.
    /// </summary>
    private Vector2[] pos = {new Vector2(0f, 2.5f), new Vector2(-4f, 2.5f), new Vector2(4f, 2.5f)};
    private int nextPos = LEFT_POS;
    private static bool canMove = false;
    private bool moving;
    private bool attacking;
    private bool[] attack = new bool[3];
    private SpriteRenderer spriterenderer;
    private float waitDelay = WAIT1;
    public Sprite normalSprite;
    public Sprite attackSprite;
    public GameObject butterfly;
    private Vector2 centerPos;
    private Vector2 leftPos;
    private Vector2 rightPos;
    private GameObject pausableObj;

    void Start () {
        //テクスチャを変更するためのコンポーネント
        spriterenderer = gameObject.GetComponent<SpriteRenderer>();
        changeNormalSprite(); //スプライトシートの初期化
        canMove = false;

        this.pausableObj = GameObject.Find("PausableObject");
        this.init();
    }

    private void init() {
        this.moving = false;
        this.attacking = false;
        this.nextPos = LEFT_POS;
        this.waitDelay = WAIT1;
    }

    void Update () {
        // Spell card 0 attacks only on the left, 1 on the left and right, 2 at all three points;
        // any other number keeps the last flags.
        if (StageControl.getNowSpellCardNum() == 0) {
            this.attack[CENTER_POS] = false;
            this.attack[LEFT_POS] = true;
            this.attack[RIGHT_POS] = false;
        } else if (StageControl.getNowSpellCardNum() == 1) {
            this.attack[CENTER_POS] = false;
            this.attack[LEFT_POS] = true;
            this.attack[RIGHT_POS] = true;
        } else if (StageControl.getNowSpellCardNum() == 2) {
            this.attack[CENTER_POS] = true;
            this.attack[LEFT_POS] = true;
            this.attack[RIGHT_POS] = true;
        }

        if (canMove) {
            this.waitDelay -= Time.deltaTime;

            if (this.waitDelay <= 0) {
                // waitDelay is not reset during the move phase, so once it expires the glide runs
                // every frame until arrival.
                if (this.attacking) {
                    if (this.attack[this.nextPos]) {
                        this.changeAttackSprite();
                        GameObject butterfly = (GameObject)Instantiate(this.butterfly, this.gameObject.transform.position, Quaternion.identity);
                        butterfly.transform.parent = this.pausableObj.transform;
                        if (Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
                            pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(butterfly);
                        }
                    }

                    // Visiting order is left, right, centre, then left again (1, 2, 0, 1).
                    if (this.nextPos == RIGHT_POS) {
                        this.nextPos = CENTER_POS;
                    } else {
                        this.nextPos++;
                    }
                    this.waitDelay = WAIT3;
                    this.attacking = false;
                    
                } else {
                    // The normal sprite comes back only here, so the attack sprite stays through
                    // the 10 s wait after an attack.
                    this.changeNormalSprite();
                    this.moving = false;
                    // Steps at most 0.02 units per frame, so the 4 units from the centre to a side
                    // take 200 frames; MoveTowards lands exactly on the target on its final step,
                    // which the equality test needs.
                    this.gameObject.transform.position = Vector2.MoveTowards(this.gameObject.transform.position
                                                        , this.pos[this.nextPos], 0.02f);

                    if(this.gameObject.transform.position.x != this.pos[this.nextPos].x 
                       || this.gameObject.transform.position.y != this.pos[this.nextPos].y) {
                        this.moving = true;
                    }

                    if (!this.moving) {
                        this.attacking = true;
                        this.waitDelay = WAIT2;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Stopping a moving boss resets it to head left after 5 s; stopping always restores the normal
    /// sprite.
    /// </summary>
    public void doMove(bool b) {
        if (canMove && !b) {
            this.init();
        }
        if (!b) {
            this.changeNormalSprite();
        }
        canMove = b;
    }

    public void changeAttackSprite() {
        this.spriterenderer.sprite = this.attackSprite;
    }

    public void changeNormalSprite() {
        this.spriterenderer.sprite = this.normalSprite;
    }
}
