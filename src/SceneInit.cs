using UnityEngine;

/// <summary>
/// The story player, on the object "InitScript". It shows the lines its scene sets one at a time
/// in its GUIText, Z shows the next, and after the last line the text is cleared and the scenario
/// has ended.
/// </summary>
public class SceneInit : MonoBehaviour {
	
	/// <summary>
	/// The story, one line per entry, in order. With none the scenario ends at once.
	/// </summary>
	public string[] lines;
	
	private int lineNum;
	private bool scenarioEnded;
	
	void Start () {
		showLine();
	}
	
	void Update () {
		if (!scenarioEnded && Input.GetKeyDown(KeyCode.Z)){
			lineNum++;
			showLine();
		}
	}
	
	private void showLine(){
		if (lineNum < lines.Length){
			GetComponent<GUIText>().text = lines[lineNum];
		}else{
			GetComponent<GUIText>().text = string.Empty;
			scenarioEnded = true;
		}
	}
	
	/// <summary>
	/// True once Z has been pressed on the last line.
	/// </summary>
	public bool getScenarioEnded(){
		return scenarioEnded;
	}
}
