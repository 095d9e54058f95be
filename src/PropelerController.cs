/*
 * Fades between a slow and a fast propeller material by speed ratio. The fast material's alpha is
 * the ratio capped at 0.7 and the slow one's is 0.9 minus the ratio, so a ratio of 0.5 gives 0.5
 * and 0.4. Update uses engine RPM above idle and looks for an Engine every frame until one exists.
 */
using UnityEngine;

public class PropelerController : MonoBehaviour {
	public Material propeler;
	public Material propelerFast;
	
	private float currentRMP = 10f;
	private float maxRMP;
	private float currentSpeed;
	private Engine engine;
	private bool locked;
	
	// Use this for initialization
	void Start () {
		if(engine == null){
			engine = FindObjectOfType<Engine>();
			if(engine!=null)
			{
				maxRMP = engine.MaxRPM - engine.IdleRPM;
			}				
		}
	}
	
	/// <summary>
	/// Setting locked stops Update from overriding the colours; a speed at or above the max leaves
	/// them unchanged.
	/// </summary>
	public void updateSpeed(float currentSpeed, float maxSpeed){
		locked = true;
		this.currentSpeed = currentSpeed;
		maxRMP = maxSpeed;
		if(this.currentSpeed < maxRMP){
			Color color = propelerFast.color;
			float atenuation = currentSpeed/maxRMP;
			color.a = atenuation > 0.7f ? 0.7f: atenuation;
			propelerFast.color = color;
			
			color = propeler.color;
			color.a = 0.9f - atenuation;
			propeler.color = color;
		}		
	}

	// Update is called once per frame
	void Update () {
		if(!locked){
			if(engine!=null){
				currentRMP = engine.GetRPM() - engine.IdleRPM;
				if(currentRMP < maxRMP){
					Color color = propelerFast.color;
					float atenuation = currentRMP/maxRMP;
					color.a = atenuation > 0.7f ? 0.7f: atenuation;
					propelerFast.color = color;
					
					color = propeler.color;
					color.a = 0.9f - atenuation;
					propeler.color = color;
				}
			}else{
				engine = FindObjectOfType<Engine>();
				if(engine!=null)
				{
					maxRMP = engine.MaxRPM - engine.IdleRPM;
				}
			}
		}		
	}
}
