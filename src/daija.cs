/*
 * Runs a timed loop that brings an object in at one of four spots and has it run across, advancing
 * only while the camera's StageControl reports play. Start reads the spots from DaijaPlace's
 * children; Update counts down waitTime, then works through the doStep1, doStep2 and doStep3
 * flags, each stage setting the next one's flag. Since each flag is checked after the one before,
 * several stages can run in the same frame.
 */
using UnityEngine;

public class daija : MonoBehaviour {

	private const float POP_WAITTIME = 5f;	//出現の間の時間
	private const float STEP2TIME = 2f;		//次の段階までの時間
	private const float STEP3TIME = 3f;		//退場するまでの時間

	private float waitTime;		//出現までの時間
	private float step2waitTime = STEP2TIME;		//次の段階までの時間
	private float step3waitTime = STEP3TIME;		//退場するまでの時間
	/// <summary>
	/// Indices 0 and 2 are left-side spots and 1 and 3 are right-side spots; the run in step 3
	/// relies on this, going from rnd to rnd+1 or rnd-1 on the same row.
	/// </summary>
	private Vector2[] popPlace = new Vector2[4];	//出現位置(左上、右上、左下、右下)
	private GameObject daijaPlace;

	private GameObject stageControl;
	private GameObject pausableObj;
	private int rnd;		//どこに出現するかを決める
	private bool doStep1;
	private bool doStep2;
	private bool doStep3;
	private bool doStep4;
	private Vector2 defPos;		//元の位置

	// Use this for initialization
	void Start () {
		// Both spellings of the camera name are tried, because Update calls GetComponent on this
		// object every frame and so needs one of them to be found.
		stageControl = GameObject.Find("MainCamera");
		if(stageControl == null)
			stageControl = GameObject.Find("Main Camera");
		pausableObj = GameObject.Find("PausableObject");

		waitTime = POP_WAITTIME;

		daijaPlace = GameObject.Find("DaijaPlace");
		if(daijaPlace != null)
		{
			popPlace[0] = daijaPlace.transform.FindChild("LeftUpper").position;
			popPlace[1] = daijaPlace.transform.FindChild("RightUpper").position;
			popPlace[2] = daijaPlace.transform.FindChild("LeftUnder").position;
			popPlace[3] = daijaPlace.transform.FindChild("RightUnder").position;
		}

		doStep1 = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(stageControl.GetComponent<StageControl>().getPlaying())	//プレイ中でなければ何もしない
		{
			// waitTime keeps falling below zero during steps 1 to 3 and is reset only when step 3
			// ends, so this check stays true for the whole appearance.
			waitTime -= Time.deltaTime;
			if(waitTime <= 0)			//出現までの時間が来た
			{
				if(doStep1)				//出現位置を決める
				{
					rnd = Random.Range(0,4);
					// Left-side spots get x scale -1 and right-side spots +1, which mirrors the
					// sprite to match the side it starts from.
					if(rnd == 0 || rnd == 2)
						gameObject.transform.localScale = new Vector2(-1, gameObject.transform.localScale.y);
					else
						gameObject.transform.localScale = new Vector2(1, gameObject.transform.localScale.y);

					gameObject.transform.position = popPlace[rnd];
					gameObject.GetComponent<PolygonCollider2D>().enabled = false;			//あたり判定はなし

					doStep1 = false;
					doStep2 = true;
				}
				if(doStep2)				//だいたい出現位置までの移動
				{
					step2waitTime -= Time.deltaTime;
					if(step2waitTime <= 0)			//出現位置までの移動終了
					{
						doStep2 = false;
						step2waitTime = STEP2TIME;

						doStep3 = true;
						// Sets a shared static flag for the sound at the same moment the hit box
						// is turned back on.
						CommonControl.doPlayDaijaSe = true;
						gameObject.GetComponent<PolygonCollider2D>().enabled = true;	//あたり判定アリ
					}
					else if(step2waitTime >= (STEP2TIME-0.8f))	//すこし画面内に移動してから走る
					{
						if(rnd == 0 || rnd == 2)		//左側から走って逃げる
							gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, new Vector2(popPlace[rnd].x+2, gameObject.transform.position.y), 0.1f);
						else							//右側から走って逃げる
							gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, new Vector2(popPlace[rnd].x-2, gameObject.transform.position.y), 0.1f);
					}
					else			//これは待機。画面外に出現してから段階3まで待機しておく
					{
						if(rnd == 0 || rnd == 2)	//左側から走って逃げる
							gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, new Vector2(popPlace[rnd].x, gameObject.transform.position.y), 0.1f);
						else		//右側から走って逃げる
							gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, new Vector2(popPlace[rnd].x, gameObject.transform.position.y), 0.1f);
					}
				}
				if(doStep3)				//走る
				{
					step3waitTime -= Time.deltaTime;
					if(step3waitTime <= 0)			//走り終了
					{
						doStep3 = false;
						step3waitTime = STEP3TIME;

						doStep1 = true;			//もう一周
						waitTime = POP_WAITTIME;
					}
					else		//走る
					{
						// For example, from spot 0 it runs toward spot 1's x and from spot 3
						// toward spot 2's x, at 0.3 units per frame, keeping its current y.
						if(rnd == 0 || rnd == 2)	//左側から走って逃げる
							gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, new Vector2(popPlace[rnd+1].x, gameObject.transform.position.y), 0.3f);
						else		//右側から走って逃げる
							gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, new Vector2(popPlace[rnd-1].x, gameObject.transform.position.y), 0.3f);
					}
				}
			}
		}
	}
}
