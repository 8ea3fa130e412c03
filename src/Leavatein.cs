/*
 * Plays a two-part blade effect that turns, leaves afterimages and fades away. Start turns it
 * toward startTargetObj and hides the second child. After two seconds, Update shows that child and
 * from then on rotates the whole object by rotateZ degrees per frame. Around the same time, six
 * afterimages are spawned at the second child's position, one per tenth of a second. From 2.5
 * seconds both children lose alpha each frame, and once the second is transparent the object and
 * every afterimage are destroyed.
 */
using UnityEngine;

/**
 * レーヴァテイン
 */
public class Leavatein : MonoBehaviour {

	/// <summary>
	/// Delay set after the second child is shown; once it runs out, countTime stays at or below
	/// zero, so from then on the rotation runs every frame.
	/// </summary>
	private const float WAIT_TIME = 0.05f;

	// 起動される側
	private GameObject[] leavatein = new GameObject[2];
	
	// プレイヤー
	public GameObject startTargetObj;
	// プレイヤーtransform
	private Transform startTransform;
	// 終了位置transform
	private Transform endTransform;
	
	// 起動までの時間
	private float countTime = 2f;
	
	// 時間でフェードしていく（2.5秒）
	private float fadeTime = 2.5f;
	
	// 残像
	public GameObject leavatein_zanzou;

	/// <summary>
	/// Each flag keeps its afterimage to one spawn; several can spawn in one frame if a long frame
	/// skips past more than one threshold.
	/// </summary>
	private bool zanzou1 = false;
	private bool zanzou2 = false;
	private bool zanzou3 = false;
	private bool zanzou4 = false;
	private bool zanzou5 = false;
	private bool zanzou6 = false;

	private GameObject zanzouObj1;
	private GameObject zanzouObj2;
	private GameObject zanzouObj3;
	private GameObject zanzouObj4;
	private GameObject zanzouObj5;
	private GameObject zanzouObj6;

	// PausableObject
	private GameObject pausableObj;

	// 1回でもフェードが終了したか
	bool oneTimeEnded = false;

	// ZanzouのSpriteRenderer
	private SpriteRenderer zanzouRenderer1;
	private Color zanzouColor1;
	private SpriteRenderer zanzouRenderer2;
	private Color zanzouColor2;
	private SpriteRenderer zanzouRenderer3;
	private Color zanzouColor13;
	private SpriteRenderer zanzouRenderer4;
	private Color zanzouColor4;
	private SpriteRenderer zanzouRenderer5;
	private Color zanzouColor5;
	private SpriteRenderer zanzouRenderer6;
	private Color zanzouColor6;

	// フェード設定（不透明から透明）
	private SpriteRenderer[] spriteRenderer = new SpriteRenderer[2];
	private Color[] spriteRendererColor = new Color[2];

	// 回転度数
	public float rotateZ = 0.5f;

	// Use this for initialization
	void Start () {
		// 開始位置は自機
		startTransform = startTargetObj.transform;
		// 開始位置に向かせる
		transform.LookAt2D (startTargetObj.transform, Vector2.up);

		// 子オブジェクトを取得
		leavatein [0] = gameObject.transform.FindChild("Leavatein1").gameObject;
		// Both children must exist under these names; only Leavatein2 starts hidden.
		leavatein [1] = gameObject.transform.FindChild("Leavatein2").gameObject;
		leavatein [1].SetActive (false);

		// PausableObjectを取得
		pausableObj = GameObject.Find ("PausableObject");
	}
	
	// Update is called once per frame
	void Update () {
		fadeTime -= Time.deltaTime;
		// Both timers start together, so fadeTime reads 0.5 more than countTime until countTime is
		// reset.
		countTime -= Time.deltaTime;

		// Thresholds from 0.4 down to -0.1 place the six afterimages at 2.1 to 2.6 seconds after
		// start, just after Leavatein2 appears at 2 seconds.
		if (fadeTime <= 0.4f && zanzou1 == false) {
			// 残像
			zanzouObj1 = (GameObject) Instantiate (leavatein_zanzou, leavatein[1].gameObject.transform.position, gameObject.transform.rotation);
			zanzouObj1.transform.parent = pausableObj.gameObject.transform;
			zanzouRenderer1 = zanzouObj1.GetComponent<SpriteRenderer>();
			// The afterimage takes the second child's current colour, so those spawned after
			// fading has begun start out partly transparent.
			zanzouRenderer1.color = leavatein[1].GetComponent<SpriteRenderer>().color;
			zanzou1 = true;
		}
		if (fadeTime <= 0.3f && zanzou2 == false) {
			// 残像
			zanzouObj2 = (GameObject) Instantiate (leavatein_zanzou, leavatein[1].gameObject.transform.position, gameObject.transform.rotation);
			zanzouObj2.transform.parent = pausableObj.gameObject.transform;
			zanzouRenderer2 = zanzouObj2.GetComponent<SpriteRenderer>();
			zanzouRenderer2.color = leavatein[1].GetComponent<SpriteRenderer>().color;
			zanzou2 = true;
		}
		if (fadeTime <= 0.2f && zanzou3 == false) {
			// 残像
			zanzouObj3 = (GameObject) Instantiate (leavatein_zanzou, leavatein[1].gameObject.transform.position, gameObject.transform.rotation);
			zanzouObj3.transform.parent = pausableObj.gameObject.transform;
			zanzouRenderer3 = zanzouObj3.GetComponent<SpriteRenderer>();
			zanzouRenderer3.color = leavatein[1].GetComponent<SpriteRenderer>().color;
			zanzou3 = true;
		}
		if (fadeTime <= 0.1f && zanzou4 == false) {
			// 残像
			zanzouObj4 = (GameObject) Instantiate (leavatein_zanzou, leavatein[1].gameObject.transform.position, gameObject.transform.rotation);
			zanzouObj4.transform.parent = pausableObj.gameObject.transform;
			zanzouRenderer4 = zanzouObj4.GetComponent<SpriteRenderer>();
			zanzouRenderer4.color = leavatein[1].GetComponent<SpriteRenderer>().color;
			zanzou4 = true;
		}
		if (fadeTime <= 0.0f && zanzou5 == false) {
			// 残像
			zanzouObj5 = (GameObject) Instantiate (leavatein_zanzou, leavatein[1].gameObject.transform.position, gameObject.transform.rotation);
			zanzouObj5.transform.parent = pausableObj.gameObject.transform;
			zanzouRenderer5 = zanzouObj5.GetComponent<SpriteRenderer>();
			zanzouRenderer5.color = leavatein[1].GetComponent<SpriteRenderer>().color;
			zanzou5 = true;
		}
		if (fadeTime <= -0.1f && zanzou6 == false) {
			// 残像
			zanzouObj6 = (GameObject) Instantiate (leavatein_zanzou, leavatein[1].gameObject.transform.position, gameObject.transform.rotation);
			zanzouObj6.transform.parent = pausableObj.gameObject.transform;
			zanzouRenderer6 = zanzouObj6.GetComponent<SpriteRenderer>();
			zanzouRenderer6.color = leavatein[1].GetComponent<SpriteRenderer>().color;
			zanzou6 = true;
		}

		// 一定時間が経つと起動される
		if (countTime <= 0.0f) {
			// 起動されていない方を見つける
			for (int i=1; i < leavatein.Length; i++) {
				// Index 0 is never hidden and the search starts at 1, so only Leavatein2 can be
				// switched on.
				if(leavatein[i].activeSelf == false) {
					// 起動する（開始時間が経過したから）
					leavatein[i].SetActive(true);
					// カウントを再開
					countTime = WAIT_TIME;
					break;
				}
			}

			// 自身を回転
			gameObject.transform.Rotate(new Vector3(0, 0, rotateZ));
		}

		// fadeTimeが0秒になったらフェードアウト開始
		if (fadeTime <= 0.0f) {
			// Spriteの取得
			if(oneTimeEnded == false) {
				// Renderers and colours are cached on the first fading frame only.
				for (int i=0; i < leavatein.Length; i++) {
					spriteRenderer[i] = leavatein[i].GetComponent<SpriteRenderer>();
					spriteRendererColor[i] = spriteRenderer[i].color;
				}
				oneTimeEnded = true;
			}

			// 各Spriteの処理
			for (int i=0; i < leavatein.Length; i++) {
				// 透明にしていく
				spriteRendererColor[i].a -= 0.07f;
				// Color is a struct, so the lowered alpha must be written back; starting from
				// alpha 1 and losing 0.07 per frame, it reaches zero or less after 15 frames.
				spriteRenderer[i].color = spriteRendererColor[i];
				
				// すべてのSpriteの透明度が0以下になったら自身を削除する（残像も削除する）
				if (spriteRenderer[leavatein.Length-1].color.a <= 0.0f) {
					// Destroy takes effect at the end of the frame, so the loop still finishes;
					// the afterimages are separate objects under PausableObject, so they are
					// destroyed here explicitly.
					Destroy(gameObject);
					if(zanzouObj1 != null) {
						Destroy(zanzouObj1);
					}
					if(zanzouObj2 != null) {
						Destroy(zanzouObj2);
					}
					if(zanzouObj3 != null) {
						Destroy(zanzouObj3);
					}
					if(zanzouObj4 != null) {
						Destroy(zanzouObj4);
					}
					if(zanzouObj5 != null) {
						Destroy(zanzouObj5);
					}
					if(zanzouObj6 != null) {
						Destroy(zanzouObj6);
					}
				}
			}
		}
	}
}
