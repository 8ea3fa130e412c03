/*
 * Drives a bouncing ball enemy whose score tier is read from its own object name, and splits it
 * when a player attack touches its trigger. Update sets a one-time launch velocity each time the
 * body leaves kinematic mode, then keeps horizontal speed near X_SPEED. OnTriggerEnter2D reflects
 * the ball off the named bars and handles hits. A hit adds the tier's score through CommonControl
 * and spawns an effect. For tiers above 50 it also spawns a left and right pair of the next lower
 * tier. It may drop Power or Bomb, then destroys this object.
 */
using UnityEngine;

public class kedama_50 : MonoBehaviour {
	
	/// <summary>
	/// X_SPEED is the horizontal speed every launch, bounce and correction below uses; Y_SPEED is
	/// the upward speed set on touching under_bar.
	/// </summary>
	private const float X_SPEED = 1.2f;
	private const float Y_SPEED = 5.5f;
	
	public GameObject pang_50	;
	public GameObject pang_100	;
	public GameObject pang_150	;
	public GameObject pang_200	;
	public GameObject pang_250	;
	
	/// <summary>
	/// Child prefabs for splitting: a hit on one tier spawns the R and L pair of the next lower
	/// tier, so the kedama_50 pair comes from a kedama_100 hit.
	/// </summary>
	public GameObject kedama_50_L;
	public GameObject kedama_50_R;
	public GameObject kedama_100_L;
	public GameObject kedama_100_R;
	public GameObject kedama_150_L;
	public GameObject kedama_150_R;
	public GameObject kedama_200_L;
	public GameObject kedama_200_R;

	public GameObject Power;
	public GameObject Bomb;
	
	/// <summary>
	/// Limits the launch velocity to the first moving frame; it is cleared while the body is
	/// kinematic, so the ball launches again when motion resumes.
	/// </summary>
	private bool oneTimeEnded = false;

	/// <summary>
	/// isLeft sets the sign of the launch x; isCreated picks a launch y of 3 instead of 0, giving
	/// spawned halves an upward start.
	/// </summary>
	public bool isLeft = false;
	public bool isCreated = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Pause画面でなく、動いている場合
		if(rigidbody2D.isKinematic == false) {
			// 最初に一度だけ行う処理
			if(oneTimeEnded == false) {
				// 子供の場合
				if(isCreated) {
					if(isLeft) {
						// 左へ進ませる
						rigidbody2D.velocity = new Vector2(-X_SPEED, 3f);
					} else {
						// 右へ進ませる
						rigidbody2D.velocity = new Vector2(X_SPEED, 3f);
					}
				// 親の場合
				} else {
					if(isLeft) {
						// 左へ進ませる
						rigidbody2D.velocity = new Vector2(-X_SPEED, 0);
					} else {
						// 右へ進ませる
						rigidbody2D.velocity = new Vector2(X_SPEED, 0);
					}
				}
				// この処理は一回きりとする
				oneTimeEnded = true;
			}
			
			// 右へ進んでいる場合
			if(rigidbody2D.velocity.x > 1.3f) {
				// Pulls x back to X_SPEED: 2.0 becomes 1.2 and 0.5 becomes 1.2, values between 1.1
				// and 1.3 are left alone, and exactly 0 is sent rightward.
				rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
			} else if((rigidbody2D.velocity.x <= 1.1f) && rigidbody2D.velocity.x >= 0f) {
				rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
			}
			
			// 左へ進んでいる場合
			else if((rigidbody2D.velocity.x >= -1.1f) && rigidbody2D.velocity.x < 0f) {
				// Mirror for leftward motion: -0.4 and -2.0 both become -1.2, so speed changes
				// from physics contacts do not build up.
				rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
			} else if(rigidbody2D.velocity.x < -1.3f) {
				rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
			}
		} 
		// Pause画面か動いていない場合
		else {
			// Because the flag is cleared here, the launch velocity overwrites the current motion
			// once the body stops being kinematic.
			oneTimeEnded = false;
		}
	}
	
	// FixedUpdate is called on fixed time
	void FixedUpdate() {
	}
	
	// 衝突が発生した場合
	void OnTriggerEnter2D (Collider2D c) {
		// 右の棒?
		if(c.name == "right_bar") {
			// Each bar sets one axis and keeps the other, so a side-wall hit keeps the vertical
			// motion.
			rigidbody2D.velocity = new Vector2(-X_SPEED, rigidbody2D.velocity.y);
		} 
		// 左の棒?
		else if(c.name == "left_bar") {
			rigidbody2D.velocity = new Vector2(X_SPEED, rigidbody2D.velocity.y);
		} 
		// 下の棒?
		else if(c.name == "under_bar") {
			// Any downward speed is replaced by the fixed upward Y_SPEED, so every floor bounce
			// starts with the same upward speed.
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Y_SPEED);
		} 
		// やぐら?
		else if(c.name.Contains("renga")) {
		}

		// 霊夢 弾幕(Reimu_Ofuda)、妖夢 弾幕(Youmu_Shot)
		if(c.name.StartsWith("Reimu_Ofuda") || c.name.StartsWith("Youmu_Shot")) {
			// 弾幕の削除
			Destroy(c.gameObject);
		} 
		// 魔理沙・パチュリー
		else if(c.name.StartsWith("Laser") || c.name.StartsWith("Def_Laser")) {
			// Laser colliders sit on a child object, so their parent is destroyed to remove the
			// whole beam.
			Destroy(c.gameObject.transform.parent.gameObject);
		}
		// 魔理沙・マスター(全体はmaspa)
		else if(c.name.StartsWith("maspa")) {
		} 
		// 妖夢・峰打ち
		else if(c.name.StartsWith("Youmu_Kengeki")) {
		}
		
		// 攻撃が当たった場合
		if(c.name.StartsWith("Reimu_Ofuda") || c.name.StartsWith("maspa") || c.name.StartsWith("Laser") || c.name.StartsWith("Def_Laser") || c.name.StartsWith("Youmu_Shot") || c.name.StartsWith("Youmu_Kengeki")) {
			// パンっと鳴らす
			CommonControl.doPlayPangSe = true;
			
			// 250が当たった場合
			if(gameObject.name.StartsWith("kedama_250")) {
				// Order among these tier checks does not matter, since no tier prefix begins
				// another.
				Instantiate(pang_250, gameObject.transform.position, Quaternion.identity);
				CommonControl.scorePlus(250);
				// 200*2を作る
				Instantiate(kedama_200_R, gameObject.transform.position, Quaternion.identity);
				Instantiate(kedama_200_L, gameObject.transform.position, Quaternion.identity);
			} 
			// 200が当たった場合
			else if(gameObject.name.StartsWith("kedama_200")) {
				Instantiate(pang_200, gameObject.transform.position, Quaternion.identity);
				CommonControl.scorePlus(200);
				// 150*2を作る
				Instantiate(kedama_150_R, gameObject.transform.position, Quaternion.identity);
				Instantiate(kedama_150_L, gameObject.transform.position, Quaternion.identity);
			}
			// 150が当たった場合
			else if(gameObject.name.StartsWith("kedama_150")) {
				Instantiate(pang_150, gameObject.transform.position, Quaternion.identity);
				CommonControl.scorePlus(150);
				// 100*2を作る
				Instantiate(kedama_100_R, gameObject.transform.position, Quaternion.identity);
				Instantiate(kedama_100_L, gameObject.transform.position, Quaternion.identity);
			}
			// 100が当たった場合
			else if(gameObject.name.StartsWith("kedama_100")) {
				Instantiate(pang_100, gameObject.transform.position, Quaternion.identity);
				CommonControl.scorePlus(100);
				// 50*2を作る
				Instantiate(kedama_50_R, gameObject.transform.position, Quaternion.identity);
				Instantiate(kedama_50_L, gameObject.transform.position, Quaternion.identity);
			} 
			// 50が当たった場合
			else if(gameObject.name.StartsWith("kedama_50")) {
				// The smallest tier only scores and spawns no children, which ends the split
				// chain.
				Instantiate(pang_50, gameObject.transform.position, Quaternion.identity);
				CommonControl.scorePlus(50);
			} 
			
			// Powerを作る
			if(gameObject.name.IndexOf("_P") >= 0) {
				Instantiate(Power, gameObject.transform.position, Quaternion.identity);
			}
			// Bombを作る
			if(gameObject.name.IndexOf("_B") >= 0) {
				Instantiate(Bomb, gameObject.transform.position, Quaternion.identity);
			}
			
			// 自分自身を破壊する
			Destroy(gameObject);
		}
	}
}
