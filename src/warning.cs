/*
 * Blinks its sprite by stepping alpha down to zero and back up. After the fourth fade-out it
 * spawns bambooObj at the BambooPlace child if StageControl.moveEnemy is set, then deactivates
 * itself.
 */
using UnityEngine;

// エネミー出現前の警告
public class warning : MonoBehaviour {

	public GameObject bambooObj;

	private SpriteRenderer spriteRenderer;
	private bool fadeIn;
	private Color spriteRendererColor;
	private int fadeOutCount;
	private GameObject bambooPlaceObj;

	private GameObject pausableObj;

	// Use this for initialization
	private void Start () {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
		spriteRendererColor = spriteRenderer.color;
        // Starts fully opaque and fading out, at 0.05 per frame, so each half of a blink takes
        // about 20 frames.
        spriteRendererColor.a = 1f;
        spriteRenderer.color = spriteRendererColor;
		bambooPlaceObj = transform.FindChild ("BambooPlace").gameObject;

		pausableObj = GameObject.Find ("PausableObject");
	}
	
	// Update is called once per frame
	private void Update () {
		if (fadeIn) {
            spriteRendererColor.a += 0.05f;
            spriteRenderer.color = spriteRendererColor;
            if (spriteRenderer.color.a >= 1) {
                fadeIn = false;
            }
        } else {
            spriteRendererColor.a -= 0.05f;
            spriteRenderer.color = spriteRendererColor;
            if (spriteRenderer.color.a <= 0) {
                fadeOutCount++;
                // The fourth fade-out ends the warning instead of fading back in.
                if (fadeOutCount >= 4) {
                    // This is reset so a reactivated warning counts again from zero. Start does
                    // not run again, so alpha and fadeIn keep their last values.
                    fadeOutCount = 0;
					if (StageControl.moveEnemy) {
						GameObject popObj = (GameObject) Instantiate(bambooObj, bambooPlaceObj.transform.position, Quaternion.identity);
						popObj.transform.parent = pausableObj.transform;
						if (Common.getCurrentCharacter () == Common.SAKUYA && StageControl.isSuper) {
							pausableObj.GetComponent<Pausable> ().addSuperPausingRigidbody (popObj);
						}
					}
                    gameObject.SetActive(false);
                } else {
                    fadeIn = true;
                }
            }
        }
    }
}
