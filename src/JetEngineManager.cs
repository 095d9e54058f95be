using UnityEngine;

/// <summary>
/// Scales exhaust particle energy with engine power and hides the exhaust once the engine is Off.
/// </summary>
public class JetEngineManager : MonoBehaviour
{
	/// <summary>
	/// The JetEngine Manager is a script that try to simulate Prefix, Suffix, and burning effects in a jetEngine using only
	/// 3 particles emitters, with this script it's possible to adjust the particleEmitters energy environment variables acording with the real state of an aircraft engine.
	/// </summary>
	public Engine engine; // enginge to controll the script
	/// <summary>
	/// Must be nonzero, since Start divides every emitter's inspector energy by it.
	/// </summary>
	public float maxEffect=3;
	//Emiters 
	public ParticleEmitter emitterFire,emitterCircle,emitterFlash,emitterSparcle;
	//Minimal Energy off the emitters
	float minFire,minCircle,minFlash,minSparcle;

	//Basic script initialization
	void Start () 
	{
		// Example: inspector minEnergy 3 and maxEffect 3 give a base of 1; at full power the
		// energy becomes 1 + 1*3 = 4, and at zero power it is 1.
		minFire = emitterFire.minEnergy / maxEffect;
		minCircle = emitterCircle.minEnergy / maxEffect;
		minFlash = emitterFlash.minEnergy / maxEffect;
		if (emitterSparcle != null)
			minSparcle = emitterSparcle.minEnergy / maxEffect;

		// Energies are refreshed ten times a second rather than every frame.
		InvokeRepeating ("burstEngines", 0.1f, 0.1f);
	}

	/// <summary>
	/// Change the environment varibles of the jetEngine Emiters.
	/// </summary>
	void burstEngines(){

		if (engine != null) {
			float varFire = engine.GetEnginePowerZeroToOne () * (minFire * maxEffect);
			float varCircle = engine.GetEnginePowerZeroToOne () * (minCircle * maxEffect);
			float varFlash = engine.GetEnginePowerZeroToOne () * (minFlash * maxEffect);
			// Without a sparkle emitter, minSparcle stays 0, so this is 0 and is never applied.
			float varSparcle = engine.GetEnginePowerZeroToOne () * (minSparcle * maxEffect);

			//Fire
			emitterFire.minEnergy = minFire + varFire;
			emitterFire.maxEnergy = minFire + varFire;
		
			//Circle
			emitterCircle.minEnergy = minCircle + varCircle;
			emitterCircle.maxEnergy = minCircle + varCircle;

			//Flash
			emitterFlash.minEnergy = minFlash + varFlash;
			emitterFlash.maxEnergy = minFlash + varFlash;

			if(emitterSparcle != null)
			{
				emitterSparcle.minEnergy = minSparcle + varSparcle;
				emitterSparcle.maxEnergy = minSparcle + varSparcle;
			
			}

			if (engine.CurrentEngineState == Engine.EngineState.Off) {
				this.gameObject.SetActive (false);
			} 
		}


	}

}
