using UnityEngine;

/// <summary>
/// On "Boss": fades the boss's SpriteRenderer to transparent, the alpha going down by
/// Time.deltaTime each frame, so a fade from full alpha takes about a second.
/// </summary>
public class bossFadeOut : MonoBehaviour {
	
	private SpriteRenderer spriteRenderer;
	private bool isFading;
	
	void Update () {
		if (!isFading){
			return;
		}
		Color color = spriteRenderer.color;
		color.a -= Time.deltaTime;
		if (color.a <= 0){
			color.a = 0;
			isFading = false;
		}
		spriteRenderer.color = color;
	}
	
	/// <summary>
	/// Starts the fade. Called again while the fade is under way, it goes on unchanged, so a
	/// caller may call it once or every frame.
	/// </summary>
	public void doFade(){
		if (isFading){
			return;
		}
		spriteRenderer = GetComponent<SpriteRenderer>();
		isFading = true;
	}
}
