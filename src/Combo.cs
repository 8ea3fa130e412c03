/*
 * Counts consecutive hits in shared static state and shows them in a GUIText; usagi calls incCombo
 * on each hit, which restarts a two-second timer. Update runs only while neither StageControl
 * pauser is set, and when the timer runs out during play it pays the bonus and clears the count.
 */
using UnityEngine;

public class Combo : MonoBehaviour {
	private const float MAX_A = 1.0f;
	private const float RESET_TIME = 2f;

	GUIText comboText;
	Color textColor;
	private static float time = RESET_TIME;
	private static int combo;
	public static int allPang;
    private bool gameclear;
	
	// Use this for initialization
	GameObject stageControl;
	void Start () {
		stageControl = GameObject.Find("MainCamera");
		if (stageControl == null){
			stageControl = GameObject.Find("Main Camera");
		}

		comboText = gameObject.GetComponent<GUIText>();
		textColor = comboText.color;
		time = RESET_TIME;
		combo = 0;
		allPang = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!stageControl.GetComponent<StageControl>().getSakuyaPauser() && !stageControl.GetComponent<StageControl>().getPauser()) {
			time -= Time.deltaTime;
			comboText.text = combo + " Combo";
			// Below one second left, or after resetCombo, the text fades by 0.02 alpha per frame;
			// otherwise it fades in while a combo exists.
			if (time <=1.0f || gameclear) {
				fadeout();
			} else if (combo >=1) {
				fadein();
			}
			if (time <=0.0f && !gameclear) {
				if (stageControl.GetComponent<StageControl>().getPlaying()) {
					plusScore();
					combo = 0;
				}
			}
		}
	}
	
	private void fadein() {
		if (textColor.a <= MAX_A) {
			textColor.a += 0.02f;
			comboText.color = textColor;
		}
	}
	
	private void fadeout() {
		if (textColor.a >= 0) {
			textColor.a -= 0.02f;
			comboText.color = textColor;
		}		
	}
	
	
	public static void incCombo() {
		time = RESET_TIME;
		combo++;
		allPang++;
	}
	
	public void resetCombo() {
		plusScore();
	    gameclear = true;
	}

	/// <summary>
	/// Pays 1000·i for i = 1..combo, so a 3 combo gives 1000+2000+3000 = 6000.
	/// </summary>
	private void plusScore() {
		for (int i=1;i<=combo;i++) {
			CommonControl.scorePlus(i * 1000);				
		}
	}
}
