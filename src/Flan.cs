/*
 * Runs a timed appearance: while the stage is playing, it spawns a Reavatein child after
 * reavateinWaitTime seconds, then after fadeWaitTime seconds fades its sprite out and destroys
 * itself.
 */
using UnityEngine;

public class Flan : MonoBehaviour {

	public float fadeWaitTime = 4F;
	public float reavateinWaitTime = 2F;

	private bool popReavatein;
	public GameObject Reavatein;

	private GameObject stageControl;
	private SpriteRenderer spriteRenderer;
	private Color spriteRendererColor;

	// Use this for initialization
	private void Start () {
		stageControl = GameObject.Find ("MainCamera");
		if (stageControl == null) {
			stageControl = GameObject.Find ("Main Camera");
		}
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
		spriteRendererColor = spriteRenderer.color;
	}
	
	// Update is called once per frame
	private void Update () {
		if (stageControl.GetComponent<StageControl> ().getPlaying ()) {
			if (reavateinWaitTime > 0) {
				reavateinWaitTime -= Time.deltaTime;
			}
			if (reavateinWaitTime <= 0 && ! popReavatein) {
				CommonControl.doPlayMaspaSe = true;
				// Because it is parented here, the spawn moves with this object and is destroyed
				// along with it.
				GameObject popObj = (GameObject)Instantiate (Reavatein, gameObject.transform.position, Quaternion.identity);
				popObj.transform.parent = gameObject.transform;
				popReavatein = true;
			}
			if (fadeWaitTime > 0) {
				fadeWaitTime -= Time.deltaTime;
			} 
			if (fadeWaitTime <= 0) {
				// Alpha drops per frame, not per second: from an alpha of 1 it reaches zero on the
				// 15th frame.
				spriteRendererColor.a -= 0.07f;
				spriteRenderer.color = spriteRendererColor;
				if (spriteRenderer.color.a <= 0) {
					Destroy (gameObject);
				}
			}
		}
	}
}
