using UnityEngine;


/// <summary>
/// Each frame, for Sakuya and unless either pauser is active, re-enables any disabled Bullet
/// on objects tagged "shot".
/// </summary>
public class SakuyaKnifeCheker : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		this.stageControl = GameObject.Find("MainCamera");
		if(this.stageControl == null){
			this.stageControl = GameObject.Find("Main Camera");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Common.getCurrentCharacter() == Common.SAKUYA &&
			!this.stageControl.GetComponent<StageControl>().getSakuyaPauser() &&
			!this.stageControl.GetComponent<StageControl>().getPauser())
		{
			this.sakuyaKnifes = GameObject.FindGameObjectsWithTag("shot");
			
			foreach(GameObject obj in this.sakuyaKnifes)
			{
				if(obj != null)
				{
					if(obj.GetComponent<Bullet>() != null)
					{
						if(!obj.GetComponent<Bullet>().enabled)
						{
							obj.GetComponent<Bullet>().enabled = true;
						}
					}
				}
			}
		}
	}
	
	private GameObject[] sakuyaKnifes;
	private GameObject stageControl;
	
}
