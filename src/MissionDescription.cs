using UnityEngine;

public class MissionDescription : MonoBehaviour
{
	private UILabel label;
	
	// Use this for initialization
	void Start ()
	{
		label = this.gameObject.GetComponent<UILabel>();
		
		if(label)
		{
			// Without a mission the label keeps its existing text.
			Mission mission = MissionCreator.mission;
			
			if (mission == null)
			{
				return;
			}
			
			label.text = mission.textMission;
			
			// Only replaces a name that appears in the text.
			label.text = label.text.Replace("Fighter-86", "Space Bus");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
