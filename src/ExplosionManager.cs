/*
 * Handles crashes of the aircraft this component is attached to. Start polls every 0.2 s for three
 * things: to find the Aircraft and derive a landing-speed limit, to arm collisions once
 * AltimeterScript.y exceeds 3, and, after 5 s, to catch the aircraft dropping below the altimeter
 * correction. Each collision is processed 0.1 s later in executarColisao. A contact that is too
 * fast, too steeply banked, or has no wheel grounded freezes the aircraft, sets off flames and
 * explosions through createFire, and schedules a return to the menu. Any other contact is passed
 * to MissionCreator.
 */
using UnityEngine;

public class ExplosionManager : MonoBehaviour {
	
	public GameObject explosion;
	Aircraft aircraft;
	Engine[] engines;
	public GameObject flame,flameOnBirdColision;
	 
	int indFlame,indExplosion;
	bool fireOnPlane;
	bool crashStarted;
	bool canExplode;
	public float maxRotationForLanding=12;
	bool lockColisao;
	float maxLandingSpeedKNOTs=9999;
	float multiplierMaxLandingSpeed=1.5f;

	/// <summary>
	/// Positions already used for flames and explosions; once a pool is full, no more of that
	/// effect spawns.
	/// </summary>
	Vector3[] poolFlame = new Vector3[20];
	Vector3[] poolExplosion = new Vector3[50];
	
	bool canCreateExplosion=true;//Bloqueador da criacao de explosoes não é bloqueador de game over;
	float maxDistance=2;
	[HideInInspector]
	public Collision collisao;
	
	void Start(){
		canExplode=false;
		InvokeRepeating("getAircraft",0.2f,0.2f);
		InvokeRepeating("checkIfCanExplode",0.2f,0.2f);
		InvokeRepeating("checkfloor",5f,0.2f);
		fireOnPlane=true;
	}
	
	bool endGame=false;
	
	void checkfloor()
	{
		if(aircraft != null)
		{
			// Being more than 3 below the correction value counts as hitting the floor and ends
			// the game the way a crash does.
			if(aircraft.transform.position.y < AltimeterScript.altimeterCorrectionValue -3 )
			{
				CancelInvoke("checkfloor");
				canExplode=true;
				
				this.gameObject.rigidbody.drag=0.5f;
				this.gameObject.rigidbody.angularVelocity = Vector3.zero; 
				this.rigidbody.velocity=Vector3.zero;
				this.gameObject.rigidbody.isKinematic = true;
				ShadowManager  shadow= FindObjectOfType<ShadowManager>();
				if(shadow!=null)
				shadow.gameObject.SetActive(false);
				createFire(explosion,this.transform.position,false);				 
			    endGame=true;
				Invoke("EndGameToMenu",4);
			}		
		}
	}
	
	void checkIfCanExplode(){
		if (aircraft != null) {
			if(AltimeterScript.y >3)
			{
				canExplode=true;
				CancelInvoke("checkIfCanExplode");
			}
		}
	}
	
	/// <summary>
	/// Gets the aircraft.
	/// </summary>
	void getAircraft()
	{
		if (aircraft == null) {
			try {
				aircraft = this.gameObject.GetComponent<Aircraft> ();
				try
				{
					engines = FindObjectsOfType(typeof(Engine)) as Engine[];
					float forceTotal=0;
					foreach(Engine myE in engines)
					{
						forceTotal+=myE.ForceAtMaxRPM;
					}
					// Example: two engines of 5000 and a mass of 1000 give 20000 / 100 = 200, so
					// the limit is 300. If this block throws, the limit stays 9999.
					forceTotal=(forceTotal*2)/ (this.gameObject.rigidbody.mass/10);
					maxLandingSpeedKNOTs= (forceTotal * multiplierMaxLandingSpeed);
					 
				}catch{}
					
			} catch {
			}
		} else {
			// This cancel happens on the tick after the aircraft is found.
			CancelInvoke ("getAircraft");
		}
		
	}
	
	/// <summary>
	/// Checks the pool, and return if the value is a new valid entry
	/// </summary>
	/// <returns>
	/// Whether the position is a new valid entry.
	/// </returns>
	/// <param name='pos'>
	/// Position.
	/// </param>
	/// <param name='pool'>
	/// Pool.
	/// </param>
	/// <param name='used'>
	/// Entries filled so far.
	/// </param>
	bool checkValidPosition(Vector3 pos,Vector3[]pool,int used)
	{
		for(int ctdPool=0;ctdPool < used;ctdPool++)
		{			
			if(Vector3.Distance(pos,pool[ctdPool]) <= maxDistance)
			{
				return false;
			}
		}
		return true;
	}

	void createFire(GameObject particula,Vector3 pos,bool setarOParent)
	{
		
		bool sucess=false;
		
		// Each flame must lie more than maxDistance from every earlier flame, and each explosion
		// likewise from earlier explosions.
		if(particula == flame){
			//Use particule of type flame
			
			if(checkValidPosition(pos,poolFlame,indFlame) && indFlame < poolFlame.Length ){
				sucess=true;
				poolFlame[indFlame]=pos;
				indFlame++;
			}
		} else if(particula == explosion && canCreateExplosion)
		{
			
			if(checkValidPosition(pos,poolExplosion,indExplosion) && indExplosion < poolExplosion.Length ){
				canCreateExplosion=false;
				sucess=true;
				poolExplosion[indExplosion]=pos;
				indExplosion++;
				// Explosions are further limited to one per 0.25 s.
				Invoke ("unblockExplosion", 0.25f); 
			}
		}
		
		if(sucess)
		{
			GameObject tempFire = (GameObject)Instantiate(particula,pos,Quaternion.identity);
			if(setarOParent)
			{
				tempFire.transform.parent=this.gameObject.transform;
			}
		}
		
	}
	
	void unblockExplosion()
	{
		canCreateExplosion=true;
	}
	
	void OnCollisionExit(Collision collisionInfo)
	{
		crashStarted=false;
		
	}

	void OnCollisionStay(Collision collisionInfo)
	{
		if(crashStarted)
		{
			// Continuing contact re-runs the collision path only after a crash has started.
			OnCollisionEnter(collisionInfo);
		}
	}

	void OnCollisionEnter(Collision collision)
	{	
		if (!canExplode) {
			return;
		}
		
		// Collisions during the 0.1 s wait overwrite this field, so the last one is the one
		// handled.
		collisao = collision;		
		if (!lockColisao) {			 
			Invoke ("executarColisao", 0.1f);
			lockColisao = true;
		}
	}
	
	void executarColisao ()
	{
		Collision collision =collisao;		
		
		if (aircraft) {			
			bool isGrounded=false;
			
			WheelCollider[] rodas = FindObjectsOfType(typeof(WheelCollider)) as WheelCollider[];
			foreach(WheelCollider roda in rodas)
			{
				// Any grounded WheelCollider in the scene counts as grounded.
				isGrounded=roda.isGrounded  == true ? true : isGrounded;
			}
			
			float bankAngle = this.gameObject.transform.localEulerAngles.z;
			// Folds the roll angle so that 350 and 10 both give 10.
			bankAngle = bankAngle> 180 ? 360-bankAngle :bankAngle;
			bool outsideVelocity=aircraft.GetAirspeedKnots () >= maxLandingSpeedKNOTs;
			bool outsideRotation=bankAngle >= maxRotationForLanding;
			bool notGrounded=!isGrounded;
			
			if (outsideVelocity || outsideRotation || notGrounded ) {
				crashStarted=true;
				
				this.gameObject.rigidbody.drag=0.5f;
				this.gameObject.rigidbody.angularVelocity = Vector3.zero; 
				this.rigidbody.velocity=Vector3.zero;
				this.gameObject.rigidbody.isKinematic = true;
				ShadowManager  shadow= FindObjectOfType<ShadowManager>();
				if(shadow!=null)
					shadow.gameObject.SetActive(false);
				// The integer Random.Range excludes its upper bound, so with 4 engines, 1 to 3 of
				// them catch fire.
				int ramdonIndex=UnityEngine.Random.Range(1,engines.Length);
				int ct=0;
				foreach(Engine engine in engines)
				{					

					engine.CurrentEngineState = Engine.EngineState.Off;
					if(ct < ramdonIndex)
					{
						if(fireOnPlane)
							createFire(flame, engine.transform.position,true);
					}
					ct++;
				} 
				
				if(fireOnPlane)
				{
					CenterOfGravity centerOfGravity = this.gameObject.GetComponentInChildren<CenterOfGravity>();
					createFire(flame,centerOfGravity.transform.position,true);
				}
				// Engine and centre flames therefore appear only on the first crash.
				fireOnPlane=false;
				
				foreach (ContactPoint contact in collision.contacts){
					createFire(explosion,contact.point,false);
					// Offsetting by maxDistance on both x and z puts this point about 2.83 away,
					// just past the 2-unit spacing rule.
					Vector3 newPoint = new Vector3(contact.point.x + maxDistance, contact.point.y, contact.point.z + maxDistance);
					createFire(flame,contact.point,true);
					createFire(flame,newPoint,false);
				}				
				CarDamage carDamage = FindObjectOfType<CarDamage>();
                if(carDamage != null)
                {
                    carDamage.colidir(collision);
                }

				// Keeps the menu return from being scheduled twice.
				if(!endGame)
				{
					endGame=true;
					Invoke("EndGameToMenu",4);
				}
			}else{
				CenterOfGravity center = aircraft.GetComponentInChildren<CenterOfGravity> ();
				Vector3 posAux = center.transform.position;
				posAux.y=-100; //Tacando na agua por segurança
				
				MissionCreator gm= FindObjectOfType<MissionCreator>();					
				if(gm == null)
				{
					lockColisao = false;
					return;
				}
				gm.checkMissionCompleted (collision.gameObject);
			}
		}
		// Releasing the lock lets the next collision schedule a new pass; the early return above
		// releases it too.
		lockColisao = false;
	}

    void EndGameToMenu()
    {
        MissionTutorial.isOnTutorial = false;
        // Stores the target scene under TO_LOAD before opening the Loading scene.
        PlayerPrefs.SetString("TO_LOAD", "MainMenu");
		PlayerPrefs.Save();
        Application.LoadLevel("Loading");
    }
}
