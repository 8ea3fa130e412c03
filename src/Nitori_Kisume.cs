/*
 * Runs a shooter enemy that, while its body is not kinematic, fires the shot prefab every
 * SHOT_DELAY seconds and swaps sprites around each shot. When a listed player attack touches it,
 * it consumes the projectile, spawns the pang effect, adds score, may drop Power and Bomb items,
 * raises the combo and destroys itself.
 */
using UnityEngine;

public class Nitori_Kisume : MonoBehaviour
{
		//弾幕を出す間隔
		private const float SHOT_DELAY = 5.0f;
		private float shotDelay = SHOT_DELAY;
		//撃破時のpangエフェクト
		public GameObject pang;
		private GameObject pausableObj;
		public GameObject Power;
		public GameObject Bomb;
		public GameObject shot;
		private SpriteRenderer renderer;
		public Sprite normalSprite;
		public Sprite shotSprite;


		// Use this for initialization
		void Start ()
		{
				renderer = gameObject.GetComponent<SpriteRenderer> ();
				pausableObj = GameObject.Find ("PausableObject");
		}
	
		// Update is called once per frame
		void Update ()
		{
				//横スクロールステージでは弾発射しない
				if (!rigidbody2D.isKinematic) {
						shotDelay -= Time.deltaTime;
						// Trace: at 0 the shot leaves and shotSprite shows; the delay restarts at
						// 5, and while it lies between 4 and 3 the normal sprite is set. The shot
						// sprite therefore lasts about one second and the normal sprite the rest
						// of the cycle.
						if (shotDelay <= 0) {
								GameObject go = (GameObject)Instantiate (shot, gameObject.transform.position, Quaternion.identity);
								go.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
								}
								shotDelay = SHOT_DELAY;
								//射撃後、次sprite
								renderer.sprite = shotSprite;
						} else if(shotDelay <= SHOT_DELAY - 1 && shotDelay >= SHOT_DELAY - 2 ) {
								//一秒間、射撃前spriteにもどす
								renderer.sprite = normalSprite;
						}
				}
		}

		//当たり判定の設定は、相手の方で疑似的に当たっているように処理する
		void  OnTriggerEnter2D (Collider2D c)
		{
				//相手が弾ならdestroy
				if (
						c.name.StartsWith ("Reimu_Ofuda") ||
						c.name.StartsWith ("Youmu_Shot_Right") ||
						c.name.StartsWith ("Youmu_Shot_Left") ||
						c.name.StartsWith ("Sakuya_Knife")
				) {
						// Player shots that end on contact are destroyed; other Youmu_Shot objects
						// only lose pierce, and lasers are removed through their parent object.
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
			
				if (	
						c.name.StartsWith ("Reimu_Ofuda") ||
						c.name.StartsWith ("maspa") ||
						c.name.StartsWith ("Laser") ||
						c.name.StartsWith ("Def_Laser") ||
						c.name.StartsWith ("Youmu_Shot") ||
						c.name.StartsWith ("Youmu_Kengeki") ||
						c.name.StartsWith ("Sakuya_Knife")
				) {
						CommonControl.doPlayPangSe = true;
						GameObject go = (GameObject)Instantiate (pang, gameObject.transform.position, Quaternion.identity);
						go.transform.parent = pausableObj.transform;
						if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
								pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(go);
						}
						// A fixed 50000, whichever attack made the hit.
						CommonControl.scorePlus (50000);
						//item
						if (gameObject.name.IndexOf ("_P") >= 0) {
								GameObject item = (GameObject)Instantiate (Power, gameObject.transform.position, Quaternion.identity);
								item.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
								}
						} 
						if (gameObject.name.IndexOf ("_B") >= 0) {
								GameObject item = (GameObject)Instantiate (Bomb, gameObject.transform.position, Quaternion.identity);
								item.transform.parent = pausableObj.transform;
								if(Common.getCurrentCharacter() == Common.SAKUYA && StageControl.isSuper) {
										pausableObj.GetComponent<Pausable>().addSuperPausingRigidbody(item);
								}
						}
						Combo.incCombo ();
						Destroy (gameObject);
				}

		}

}
