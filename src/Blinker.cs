using UnityEngine;

/// <summary>
/// On the player's object (the one with Character): Blink makes its SpriteRenderer blink for
/// about a second, the alpha switching between 0 and its alpha at Start every few frames, and
/// ends visible.
/// </summary>
public class Blinker : MonoBehaviour {
	
	private const float BLINK_TIME = 1.0f;
	private const int BLINK_FRAMES = 4;
	
	private SpriteRenderer spriteRenderer;
	private float visibleAlpha;
	private float blinkTime;
	private int frameCount;
	
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		visibleAlpha = spriteRenderer.color.a;
	}
	
	void Update () {
		if (blinkTime <= 0){
			return;
		}
		
		blinkTime -= Time.deltaTime;
		
		Color color = spriteRenderer.color;
		if (blinkTime <= 0){
			color.a = visibleAlpha;
		}else if (frameCount % BLINK_FRAMES == 0){
			if (color.a > 0){
				color.a = 0;
			}else{
				color.a = visibleAlpha;
			}
		}
		spriteRenderer.color = color;
		// Counted after the check, so the first switch comes on the first frame.
		frameCount++;
	}
	
	/// <summary>
	/// Starts a blink of BLINK_TIME seconds; a call during a blink starts it over.
	/// </summary>
	public void Blink(){
		blinkTime = BLINK_TIME;
		frameCount = 0;
	}
}
