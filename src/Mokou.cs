/*
 * Runs an enemy that starts along its MyBezier path the first time StageControl reports play and,
 * while play lasts, fires a right and left shot pair every MOKOU_SHOT_TIME seconds. A player
 * attack touching it is consumed by type, calls Keine's enableIkari and stops the path. Depending
 * on StageControl.getTime() it then either spawns mokouHit in place, or spawns mokouHit2, jumps to
 * local (0, 1.2) and resets the path time. It is never destroyed here.
 */
using UnityEngine;

public class Mokou : MonoBehaviour
{

		private const float MOKOU_SHOT_TIME = 5.0f;
		/// <summary>
		/// Counts down only while playing; it starts at the full 5 seconds, so the first pair
		/// leaves after 5 seconds of play.
		/// </summary>
		private float shotWaitTime = MOKOU_SHOT_TIME;
		private GameObject stageControl;
		private GameObject keine;
		public  GameObject mokouHit;
		public  GameObject mokouHit2;
		public  GameObject mokouShot_R;
		public  GameObject mokouShot_L;
		private bool  oneTimeEnded = false;
		private GameObject pausableObj;
	
		// Use this for initialization
		void Start ()
		{
				// The camera object carrying StageControl is looked up under either spelling of
				// its name.
				stageControl = GameObject.Find ("MainCamera");
				if (stageControl == null) {
						stageControl = GameObject.Find ("Main Camera");
				}
				keine = GameObject.Find ("Keine");
				pausableObj = GameObject.Find ("PausableObject");
		}
	
		// Update is called once per frame
		void Update ()
		{
				//プレイ開始で行動
				if (stageControl.GetComponent<StageControl> ().getPlaying () && !oneTimeEnded) {
						gameObject.GetComponent<MyBezier> ().setMove (true);
						// Latches so setMove(true) is sent once rather than every frame, and a
						// later setMove(false) from a hit is not undone here.
						oneTimeEnded = true;
				}
				//弾発射
				if (stageControl.GetComponent<StageControl> ().getPlaying ()) {
						// The firing frame does not subtract deltaTime, so at 60 fps the gap is
						// 300 countdown frames plus the firing frame.
						if(shotWaitTime <= 0) {
								GameObject shot_R = (GameObject) Instantiate(mokouShot_R, gameObject.transform.position, Quaternion.identity);
								shot_R.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(shot_R);
								}
								GameObject shot_L = (GameObject) Instantiate(mokouShot_L, gameObject.transform.position, Quaternion.identity);
								shot_L.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(shot_L);
								}
								CommonControl.doPlayMokouShotSe = true;
								shotWaitTime = MOKOU_SHOT_TIME;
						} else {
								shotWaitTime -= Time.deltaTime;
						}
				}
		}

		void  OnTriggerEnter2D (Collider2D c)
		{
				// Right and Left are tested before the bare Youmu_Shot prefix; otherwise those
				// shots would lose pierce instead of being destroyed.
				if (
						c.name.StartsWith ("Reimu_Ofuda") ||
						c.name.StartsWith ("Youmu_Shot_Right") ||
						c.name.StartsWith ("Youmu_Shot_Left") ||
						c.name.StartsWith ("Sakuya_Knife")
				) {
						Destroy (c.gameObject);
				} else if (c.name.StartsWith ("Youmu_Shot")) {
						//当たる度に貫通力が減る
						Slash slash = c.GetComponent<Slash> ();
						slash.pierceDecrement ();
				} else if (c.name.StartsWith ("Laser") || c.name.StartsWith ("Def_Laser")) { 
						Destroy (c.gameObject.transform.parent.gameObject);
				} else if (!c.name.StartsWith ("maspa") && 
						(c.name.StartsWith ("Youmu_Kengeki")
						)) { 
						//当たっても消えない
				}
			
				// Destroy is deferred to the end of the frame, so c's name still matches here
				// after the first chain removed it.
				if (	
						c.name.StartsWith ("Reimu_Ofuda") ||
						c.name.StartsWith ("maspa") ||
						c.name.StartsWith ("Laser") ||
						c.name.StartsWith ("Def_Laser") ||
						c.name.StartsWith ("Youmu_Shot") ||
						c.name.StartsWith ("Youmu_Kengeki") ||
						c.name.StartsWith ("Sakuya_Knife")
				) {
						keine.GetComponent<Keine> ().enableIkari ();
						gameObject.GetComponent<MyBezier> ().setMove (false);
				
						if (stageControl.GetComponent<StageControl> ().getTime () >= 40)	{
								GameObject go = (GameObject)Instantiate (mokouHit, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
						} else {
								GameObject go = (GameObject)Instantiate (mokouHit2, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								gameObject.transform.localPosition = new Vector2 (0, 1.2f);
								gameObject.GetComponent<MyBezier> ().resetTime ();
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
						}
				}

		}

}
