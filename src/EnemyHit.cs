/*
 * Player hitbox. When it touches an enemy or enemy shot, chosen by collider name, it does one of
 * three things: spends a guard flag on the parent Character, takes a life in EX stages, or
 * destroys the parent player object. Two one-second timers block further hits after a guard or a
 * lost life, and Update counts them down. fadein and fadeout move the sprite alpha one 0.02 step
 * per call.
 */
using UnityEngine;

public class EnemyHit : MonoBehaviour
{
	private const float MAX_A = 0.6f;
	private const float INVINCIBLE_TIME = 1;
	
	private GameObject stageControl;
	private SpriteRenderer spriteRenderer;
	private Color spriteRendererColor;
	private float invTime;
	private float sukimTime;
	public GameObject sukimaAnime;
	
	void Start() {
		//SpriteRenderer
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		//Sprite色取得
		spriteRendererColor = spriteRenderer.color;
		
		// Looks up the object holding StageControl under either of two names.
		stageControl =  GameObject.Find("MainCamera");
		if(stageControl == null) {
			stageControl =  GameObject.Find("Main Camera");
		}
	}
	
	void Update () {
		//wait用
		if(invTime >= 0) {
			// The timers can run below zero by up to one frame. A hit counts only once both are at
			// or under zero.
			invTime -= Time.deltaTime;
		}
		if(sukimTime >= 0) {
			sukimTime -= Time.deltaTime;
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		//ダメージ受けた後で無ければダメージを受ける
		if(invTime <= 0 && sukimTime <= 0) {
			//敵の当たり判定に触れると、自機がダメージを受ける
			if(col.name.StartsWith("kedama") 
			|| col.name.StartsWith("obake") 
			|| col.name.StartsWith("usagi") 
			|| col.name.StartsWith("Kisume") 
			|| col.name.StartsWith("Nitori") 
			|| col.name.StartsWith("butterfly") 
			|| col.name.StartsWith("Sanae_Shot")
			|| col.name.StartsWith("orin")
			|| col.name.StartsWith("karasu")
			|| col.name.StartsWith("neko")
			|| col.name.StartsWith("bat")
			|| col.name.StartsWith("Leavatein")
			|| col.name == "Boss"
			|| col.name.StartsWith("Speca_Sukima_Shot")
			|| col.name.StartsWith("Bakuhatu")
			|| col.name.StartsWith("kaeru")
			|| col.name.StartsWith("daija")
			|| col.name.StartsWith("Heart")
			|| col.name.StartsWith("Mokou_Shot")) {

				//魔理沙と咲夜のスーパー時、ダメージを受けない
				if((Common.getCurrentCharacter() == Common.MARISA || Common.getCurrentCharacter() == Common.SAKUYA) 
					&& StageControl.isSuper) {
					return;
				}

				//KEYで抜ける時、ダメージを受けない
				if(stageControl.GetComponent<StageControl>().getTime() <= 0 
					&& Application.loadedLevelName.StartsWith("EX") 
					&& Application.loadedLevelName.EndsWith("1")) {
					return;
				}
				
				// A stored guard absorbs the hit. The guard is cleared, its own one-second timer
				// starts, the parent blinks, and the guard animation is attached under this
				// hitbox.
				if(gameObject.transform.parent.gameObject.GetComponent<Character>().getSukima()) {
					CommonControl.doPlaySukimaSe = true;
					sukimTime = INVINCIBLE_TIME;
					gameObject.transform.parent.gameObject.GetComponent<Blinker>().Blink();
					GameObject obj = (GameObject)Instantiate(sukimaAnime, transform.position, Quaternion.identity);
					obj.transform.parent = gameObject.transform;
					gameObject.transform.parent.gameObject.GetComponent<Character>().setSukima(false);
				}
				else if(stageControl.GetComponent<StageControl>().isExStage() 
					&& CommonControl.getLife() > 0) {
					CommonControl.doPlayLoseSe = true;
					CommonControl.lifeDecrement();
					invTime = INVINCIBLE_TIME;
					gameObject.transform.parent.gameObject.GetComponent<Blinker>().Blink();
				}
				else {
					CommonControl.doPlayLoseSe = true;
					// Destroying the parent removes the whole player, this hitbox included.
					Destroy(gameObject.transform.parent.gameObject);
				}
			}
		}
	}
	
	//フェードイン処理
	public void fadein() {
		// The limit is checked before the step, so alpha can land one step past it, e.g. 0.60
		// becomes 0.62. fadeout can likewise reach -0.02.
		if(spriteRendererColor.a <= MAX_A) {
			spriteRendererColor.a += 0.02f;
			spriteRenderer.color = spriteRendererColor;
		}
	}
	
	//フェードアウト処理
	public void fadeout() {
		if(spriteRendererColor.a >= 0) {
			spriteRendererColor.a -= 0.02f;
			spriteRenderer.color = spriteRendererColor;
		}
	}
}
