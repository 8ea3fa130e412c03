/*
 * Drives a hopping enemy that sits frozen on the ground, waits half a second, jumps the way it
 * faces, and repeats. Start caches four child markers and sets the facing from isLeft. Update
 * keeps the facing, the sign of X_SPEED and the sprite in step with the body's motion. It also
 * probes the ground with two line casts and runs a small state machine built from isKinematic,
 * isSelfStop, jumped and jumpDelay. On boss stages nothing moves until StageControl.moveEnemy is
 * set, and OnTriggerEnter2D freezes it on under_bar and consumes or weakens player shots.
 */
using UnityEngine;

public class Orin : MonoBehaviour {
    private const float JUMP_DELAY = 0.5f;
    private float X_SPEED;
    private float Y_SPEED;
    public Sprite orin_stand;
    public Sprite orin_jump;
    public LayerMask groundLayer;
    private bool oneTimeEnded;
    public bool isLeft;
    public bool isCreated;
    private Sprite standSprite;
    private Sprite jumpSprite;
    private float jumpDelay = JUMP_DELAY;
    private bool grounded = true;
    private GameObject orinMiddleObj1;
    private GameObject orinMiddleObj2;
    private GameObject orinUnderObj1;
    private GameObject orinUnderObj2;
    private bool jumped;
    private SpriteRenderer spriteRenderer;
    private bool isSelfStop;
    public bool isBossStage;

    private static string ORIN_MIDDLE_OBJ_NAME1 = "orin_middle1";
    private static string ORIN_MIDDLE_OBJ_NAME2 = "orin_middle2";
    private static string ORIN_UNDER_OBJ_NAME1 = "orin_under1";
    private static string ORIN_UNDER_OBJ_NAME2 = "orin_under2";

	void Start () {
        // The four children must exist; FindChild gives null for a missing name, and reading
        // .gameObject from that stops Start.
        this.orinMiddleObj1 = this.gameObject.transform.FindChild(ORIN_MIDDLE_OBJ_NAME1).gameObject;
        this.orinMiddleObj2 = this.gameObject.transform.FindChild(ORIN_MIDDLE_OBJ_NAME2).gameObject;
        this.orinUnderObj1 = this.gameObject.transform.FindChild(ORIN_UNDER_OBJ_NAME1).gameObject;
        this.orinUnderObj2 = this.gameObject.transform.FindChild(ORIN_UNDER_OBJ_NAME2).gameObject;

        this.X_SPEED = 30f;
        this.Y_SPEED = 150f;
        this.standSprite = orin_stand;
        this.jumpSprite = orin_jump;
        this.spriteRenderer = this.gameObject.GetComponent<SpriteRenderer>();
        this.spriteRenderer.sprite = standSprite;

        //ここは飛んでいく位置を変えたかったら必須！
        if (isLeft) {
            // A localScale.x of 1 faces left and -1 faces right; Update derives the sign of
            // X_SPEED from this, so isLeft decides the direction of the first jump.
            this.gameObject.transform.localScale = new Vector2(1f, this.gameObject.transform.localScale.y);
        } else {
            this.gameObject.transform.localScale = new Vector2(-1f, this.gameObject.transform.localScale.y);
        }
    }
	
	void Update () {
        // The facing follows actual horizontal motion: moving right (positive x) gives scale -1
        // and moving left gives 1, while an x velocity of exactly zero leaves the facing as it is.
        float xSpeed = this.gameObject.rigidbody2D.velocity.x;

        //右に進んでいたら
        if (this.gameObject.transform.localScale.x == 1) {
            if (xSpeed > 0) {
                this.gameObject.transform.localScale = new Vector2(-1f, this.gameObject.transform.localScale.y);
            }
        }

        //左に行ってたら
        else if (this.gameObject.transform.localScale.x == -1) {
            if (xSpeed < 0) {
                this.gameObject.transform.localScale = new Vector2(1f, this.gameObject.transform.localScale.y);
            }
        }

        //xの値が+と-で変だったら
        if (this.gameObject.transform.localScale.x == 1) {
            // The sign of X_SPEED is tied to facing: scale 1 forces it negative and scale -1
            // forces it positive, so 30 becomes -30 when facing left.
            if (X_SPEED >= 0) {
                X_SPEED = -X_SPEED;
            }
        } else if (this.gameObject.transform.localScale.x == -1) {
            if (X_SPEED < 0) {
                X_SPEED = -X_SPEED;
            }
        }

        //接地しているかどうか
        grounded = Physics2D.Linecast(this.orinMiddleObj1.transform.position, this.orinUnderObj1.transform.position, this.groundLayer);
        if (!grounded) {
            // Either of the two middle-to-under segments touching groundLayer counts as grounded.
            grounded = Physics2D.Linecast(this.orinMiddleObj2.transform.position, this.orinUnderObj2.transform.position, this.groundLayer);
        }

        //スプライトを切り替える
        this.spriteSetter();

        //ボスstageの場合は処理しない
        if (isBossStage && !StageControl.moveEnemy) {
            // The sprite was already updated above, so a boss-stage instance still shows the right
            // sprite while it waits for moveEnemy.
            return;
        }

        if (isBossStage && StageControl.moveEnemy && this.gameObject.rigidbody2D.isKinematic) {
            this.gameObject.rigidbody2D.isKinematic = false;
        }

        if (!this.rigidbody2D.isKinematic && !this.isSelfStop) {
            // Landing with jumped false freezes the body and starts the countdown. jumped is true
            // only after a jump force, which keeps the still-grounded body from refreezing on the
            // frames before it leaves the ground.
            if (grounded) {
                if (!this.jumped) {
                    this.rigidbody2D.isKinematic = true;
                    this.isSelfStop = true;
                }
            } else {
                // While airborne the delay is refilled, so every landing waits the full 0.5 s, and
                // the jumped guard is cleared on the first airborne frame.
                this.jumpDelay = JUMP_DELAY;
                if (jumped) {
                    jumped = false;
                } else {
                    this.rigidbody2D.isKinematic = false;
                    this.isSelfStop = false;
                }
            }

            // Runs once per dynamic stretch; oneTimeEnded is cleared only in the final branch,
            // where the body is kinematic without isSelfStop. For isCreated instances it adds
            // (±30, 150 - 100 = 50), a lower hop than the regular (±30, 150).
            if (!this.oneTimeEnded) {
                //作られてからジャンプするオリン
                if (this.isCreated) {
                    this.rigidbody2D.isKinematic = false;
                    this.isSelfStop = false;
                    this.rigidbody2D.AddForce(new Vector2(X_SPEED, Y_SPEED - 100));
                }

                this.oneTimeEnded = true;
            }
        } else if (isSelfStop) {
            // While waiting, kinematic follows grounded, so the body is handed back to physics if
            // both probes lose the ground.
            if (grounded) {
                this.rigidbody2D.isKinematic = true;
            } else {
                this.rigidbody2D.isKinematic = false;
            }

            // At 60 fps the 0.5 s delay lasts about 30 frames; then the jump force is applied,
            // jumped is set and the delay refilled.
            this.jumpDelay -= Time.deltaTime;
            if (jumpDelay <= 0) {
                this.rigidbody2D.isKinematic = false;
                this.isSelfStop = false;
                this.rigidbody2D.AddForce(new Vector2(X_SPEED, Y_SPEED));
                this.jumped = true;
                this.jumpDelay = JUMP_DELAY;
            }
        } else {
            this.oneTimeEnded = false;
        }
	}

    //スプライトを変更するメソッド
    private void spriteSetter() {
        // Stand sprite while grounded or self-stopped, jump sprite otherwise; the comparisons skip
        // reassigning the same sprite every frame.
        if (this.grounded || this.isSelfStop) {
            if (this.spriteRenderer.sprite != standSprite) {
                this.spriteRenderer.sprite = standSprite;
            }
        } else {
            if (this.spriteRenderer.sprite != jumpSprite) {
                this.spriteRenderer.sprite = jumpSprite;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D c) {
        // Touching under_bar freezes it exactly like a landing, so its next jump comes after the
        // countdown.
        if (c.name == "under_bar") {
            this.rigidbody2D.isKinematic = true;
            this.isSelfStop = true;
        }

        // Prefix order matters: Youmu_Shot_Right and Youmu_Shot_Left are destroyed here before the
        // broader Youmu_Shot test, which calls pierceDecrement on any other Youmu_Shot object
        // instead.
        if (c.name.StartsWith("Reimu_Ofuda") || c.name.StartsWith("Youmu_Shot_Right")
             || c.name.StartsWith("Youmu_Shot_Left") || c.name.StartsWith("Sakuya_Knife")) {
            Destroy(c.gameObject);
        } else if (c.name.StartsWith("Youmu_Shot")) {
            Slash slash = c.GetComponent<Slash>();
            slash.pierceDecrement();
        } else if (c.name.StartsWith("Laser") || c.name.StartsWith("Def_Laser")) {
            // A laser hit removes the collider's parent object, not only the collider's own
            // object.
            Destroy(c.gameObject.transform.parent.gameObject);
        }
    }
}
