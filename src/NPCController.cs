/*
 * Flies a scripted aircraft around a repeating loop. FixedUpdate dispatches on status: landing
 * applies lift and thrust until touchdown, then near SpawnPoint_2 an NPCPathFollow takes it along
 * the scene path named after the aircraft. Path ends call back by method name: EndPathLanding,
 * then FreeToTakeoff 50 seconds later, then EndPathTakeoff, which starts the takeoff forces. Once
 * airborne and fast, timers retract the gear and ResetAnimation returns the aircraft to
 * SpawnPoint_1.
 */
using UnityEngine;

public class NPCController : MonoBehaviour {

	public enum Status{
		landing, taking_off, taxing_landing, taxing_taking_off
	}


	public Status status;
	public float forceUp;
	public float forceFoward;
	public WheelCollider[] listOfWheelColliders;

	NPCPathFollow npcPathFollow;
	private SmoothLookAt smoothLookAt;
	private bool isGrounded;
	private Transform referencePoint;
	private AircraftInfo aircraftInfo;
	private Vector3 centerOfMass;
	/// <summary>
	/// Compared with velocity times 3.6, which turns metres per second into km/h; 20 km/h is about
	/// 5.56 m/s.
	/// </summary>
	private float taxingSpeedInKm = 20;
	private CameraAnimationPlayer cameraAnimationPlayer;
	/// <summary>
	/// Set while a started path runs and cleared by both path-end callbacks, so the repeated calls
	/// from Landing start a path only once.
	/// </summary>
	bool pathFollowIsLocked = false;
	bool invokingSendToSpawnPoint01 = false;

	private SpiningWheels spiningWheels;
	private GameObject spawnPoint_2;

	private void SetupPathFollow(){
		npcPathFollow =  gameObject.AddComponent<NPCPathFollow>();
		npcPathFollow.pathType = NPCPathFollow.PathType.oneWay;
		npcPathFollow.smooth = true;
		npcPathFollow.rotationSpeed = 2f;
		npcPathFollow.wayPointArrivedDistance = 6f;
		npcPathFollow.speed = 10f;
	}

	void Start(){
		Setup ();
		SetupLanding ();
	}

	/// <summary>
	/// Caches the child components the other methods use, so it must run once before them; each
	/// call also adds a new path follower and sets status to landing.
	/// </summary>
	public void Setup(){
		Time.timeScale = MainMenuController.MENU_TIMESCALE;

		if(cameraAnimationPlayer == null)
			cameraAnimationPlayer = gameObject.GetComponent<CameraAnimationPlayer> ();
		status = Status.landing;

		if(spiningWheels == null)
			spiningWheels = transform.FindChild ("Wheels").GetComponent<SpiningWheels> ();


		listOfWheelColliders = transform.FindChild ("Wheels").GetComponentsInChildren<WheelCollider>();

		//set the script to look allways to ReferencePoint, when landing
		Transform frontWheels = transform.FindChild ("Wheels").FindChild ("Front");
		frontWheels.gameObject.GetComponent<SmoothLookAt>();
		if(smoothLookAt == null)
			smoothLookAt =  frontWheels.gameObject.AddComponent<SmoothLookAt>();
	
		centerOfMass = transform.FindChild ("Dynamics").FindChild ("CG").localPosition;


		//add the script so it can follow the landing path

		SetupPathFollow ();
		

		if(aircraftInfo == null)
			aircraftInfo = GetComponent<AircraftInfo> ();	
	}

	private void ResetRigidbody(){
		//the body is not moving
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}

	/// <summary>
	/// Invoked after a landing. It replaces the follower that EndPathLanding destroyed, gives it
	/// the takeoff path named after the aircraft object, which must exist in the scene, and sets it
	/// to call EndPathTakeoff.
	/// </summary>
	private void FreeToTakeoff(){

		status = Status.taxing_taking_off;

		if(smoothLookAt!=null)
			smoothLookAt.enabled = false;
		
		GameObject npc_path = GameObject.Find("NPCPath_" +aircraftInfo.gameObject.name+"_Takeoff");

		ResetRigidbody ();

		if(npcPathFollow == null)
			SetupPathFollow();
		
		npcPathFollow.pathType = NPCPathFollow.PathType.oneWay;
		npcPathFollow.smooth = true;
		npcPathFollow.rotationSpeed = 2f;
		npcPathFollow.wayPointArrivedDistance = 6f;
		npcPathFollow.speed = 10f;
		npcPathFollow.smooth = true;
		npcPathFollow.eventTarget = gameObject;
		npcPathFollow.eventTargetFuncstion = "EndPathTakeoff";
		npcPathFollow.npcPath =  npc_path.GetComponent<NPCPath>();

		npcPathFollow.StartPath ();
	}

	public void StartPathFollow(){
		StartPathFollow (0);
	}

	/// <summary>
	/// Starts the landing or takeoff path, picked by status, from waypoint startPoint. It does
	/// nothing while locked or once the follower is destroyed, since Unity's null test is true for
	/// destroyed components.
	/// </summary>
	public void StartPathFollow(int startPoint){		

		if(!pathFollowIsLocked && npcPathFollow != null)
		{
			pathFollowIsLocked = true;

			if(smoothLookAt!=null)
				smoothLookAt.enabled = false;
			
			string npc_path_name = "NPCPath_" + aircraftInfo.gameObject.name + "_Landing";
			if(status == Status.taking_off || status == Status.taxing_taking_off)
				npc_path_name = "NPCPath_" + aircraftInfo.gameObject.name + "_Takeoff";
			GameObject npc_path = GameObject.Find (npc_path_name);

			npcPathFollow.gameObject.rigidbody.isKinematic = false;	//the the aircraft can follow the path
			rigidbody.velocity = Vector3.zero;	//bring the aircraft to a full stop
			rigidbody.angularVelocity = Vector3.zero;	//more stopping in aplaces

			npcPathFollow.smooth = true;
			npcPathFollow.startPoint =  startPoint;
			npcPathFollow.eventTarget = gameObject;
			npcPathFollow.eventTargetFuncstion = "EndPathLanding";
			if(status == Status.taking_off || status == Status.taxing_taking_off)
				npcPathFollow.eventTargetFuncstion = "EndPathTakeoff";
			npcPathFollow.npcPath =  npc_path.GetComponent<NPCPath>();
				
			npcPathFollow.StartPath ();			
		}
	}
	
	public void SetupTakeoff(){
		ResetRigidbody ();
		
		rigidbody.mass = 1000;
		forceUp = 8500;
		forceFoward = 5000;
		
		referencePoint = GameObject.Find ("ReferenceTakeoffPoint").transform;

		//set the script to look allways to ReferencePoint, when taking off
		if(smoothLookAt!=null){
			smoothLookAt.smooth = false;
			smoothLookAt.target = referencePoint;
		}

		invokingSendToSpawnPoint01 = false;
		status = Status.taking_off;
	
		spiningWheels.spin = true;
	}

	/// <summary>
	/// Runs when the takeoff path ends; SetupTakeoff right after turns physics back on, and
	/// unlocking lets the next landing start a path.
	/// </summary>
	private void EndPathTakeoff(GameObject pathFollow){
	
		npcPathFollow.gameObject.rigidbody.isKinematic = true;
		Destroy (npcPathFollow);

		SetupTakeoff ();
		pathFollowIsLocked = false;
	}

	/// <summary>
	/// Stops the wheels and the body and drops the follower; FreeToTakeoff follows 50 seconds of
	/// scaled time later.
	/// </summary>
	private void EndPathLanding(object pathFollow){
		spiningWheels.spin = false;

		Time.timeScale = MainMenuController.MENU_TIMESCALE;

		ResetRigidbody ();

		Destroy (npcPathFollow);
		
		Invoke ("FreeToTakeoff", 50);
		pathFollowIsLocked = false;
	}
	
	public void SetupLanding(){
		status = Status.landing;

		//the body is not moving
		rigidbody.isKinematic = true;

		//get the reference transform
		referencePoint = GameObject.Find ("ReferenceLandingPoint").transform;

		//set the script to look allways to ReferencePoint, when landing
		smoothLookAt.enabled = true;
		smoothLookAt.smooth = false;
		smoothLookAt.target = referencePoint;

	}


	/// <summary>
	/// Reapplied every step from the CG read in Setup. A C172 with CG (0, 0.5, 1) gets (0, 0.5, 2),
	/// a B757 gets y -100 and z 0, and other aircraft keep the CG.
	/// </summary>
	private void SetupCenterOfMass(){
  		Vector3 com = centerOfMass;
		if(gameObject.name == AircraftInfo.C172){
			com.z = 2;
		}else if(gameObject.name == AircraftInfo.B757){
			com.y = -100;
			com.z = 0;
		}
		rigidbody.centerOfMass = com;
	}

	public void PrepareToOpenLandingGear(){
		//open the landing geat in 2 seconds
		Invoke ("OpendLandingGear", 2);
	}


	private void Landing(){
		if(rigidbody.isKinematic){
			ResetRigidbody ();
			

			rigidbody.mass =1000;
			forceUp = 8500;
			forceFoward = 5000;
		}

		rigidbody.AddForce (new Vector3(0,forceUp,0));
		rigidbody.AddForce (transform.forward*forceFoward);
	
		if(listOfWheelColliders!=null){
			// Before touchdown, any grounded wheel latches isGrounded and removes lift;
			// afterwards, above 20 km/h the thrust turns into a backward push of 10.
			if(!isGrounded)
			{				
				foreach(WheelCollider wheel in listOfWheelColliders){
					if(wheel.isGrounded){
						isGrounded = true;
						forceUp = 0;
					}				
				}				
			}
			else if (rigidbody.velocity.magnitude*3.6f > taxingSpeedInKm) //km/h
			{
				//rolling
				spiningWheels.spin = true;

				forceFoward = -10;
	
			}

			//while rolling don't tumble around
			if(listOfWheelColliders[0].isGrounded )
			{
				if(rigidbody.angularVelocity != Vector3.zero){
					rigidbody.angularVelocity = Vector3.zero;
				}
			}
		
			//don't drop speed in under taxingSpeedInKm if following the smoothlookat
			if(smoothLookAt!=null)
			{
				
				// Speed is raised to at least 20 km/h in the same direction, so 3 m/s (10.8 km/h)
				// becomes about 5.56 m/s; a zero velocity stays zero.
				if(smoothLookAt.enabled)
				{
					if(rigidbody.velocity.magnitude*3.6f < taxingSpeedInKm){//km/h
						rigidbody.velocity = rigidbody.velocity.normalized * (taxingSpeedInKm/3.6f);
					}
				}
			}

		}

		// The first step only finds the spawn point; later steps within 4 units of it hand over to
		// the landing path.
		if(spawnPoint_2==null)
		{
			spawnPoint_2 = GameObject.Find("SpawnPoint_2");
		}
		else
		{
			if(Vector3.Distance(spawnPoint_2.transform.position ,transform.position)<4)
			{			
				StartPathFollow();
			}
		}


	}

	//this function is used from external scripts.
	//the function will be destationed by the name of the function, so if the function name changes
	//most be a update on all the files that reference the function. If not the reset button or resplay button will nolonger work.
	private void ResetAnimation(){
		// Clearing isGrounded lets Landing detect touchdown again; Setup replaces the follower
		// that EndPathTakeoff destroyed, and the gear opens 2 seconds later.
		status = Status.landing;
		isGrounded = false;
		
		GameObject spawnPoint = GameObject.Find ("SpawnPoint_1");
		transform.localPosition = spawnPoint.transform.localPosition;
		transform.localRotation = spawnPoint.transform.localRotation;
		SetupLanding();
		Setup ();				
		
		PrepareToOpenLandingGear ();
	}
	
	/// <summary>
	/// Yaw stays at 85.4 degrees and lift grows 0.85 per step, e.g. from 8500 to 9350 after 1000
	/// steps.
	/// </summary>
	private void Takingoff(){
		float liftIncrement = 0.85f;
		Vector3 euler = transform.localEulerAngles;
		euler.y = 85.4f;

		rigidbody.AddForce (new Vector3(0, forceUp, 0));
		rigidbody.AddForce (transform.forward * forceFoward);
		forceUp += liftIncrement;
		
		// Above 100 km/h with the first wheel airborne, pitch drops 0.02 degrees a step, which
		// raises the nose. Angles between 300 and 350 clamp to 350, holding a 10 degree climb. The
		// flag schedules gear-up and reset once per takeoff.
		if (!listOfWheelColliders[0].isGrounded) {
			if (rigidbody.velocity.magnitude * 3.6 > 100)
			{				
				euler.x -= 0.02f;
				if(euler.x > 300 && euler.x < 350)
					euler.x = 350;
				
				if (!invokingSendToSpawnPoint01){
					invokingSendToSpawnPoint01 = true;
					Invoke ("CloseLandingGear", 2);
					Invoke("ResetAnimation",20);
				}
			}
		}
		
		transform.localEulerAngles = euler;
	}
	
	
	/// <summary>
	/// Plays Gear at quarter speed toward retracted: forward from the start for most aircraft,
	/// backward from the end for L60XR, the mirror of OpendLandingGear.
	/// </summary>
	private void CloseLandingGear(){
		Animation animation = null;
		if(gameObject.name == AircraftInfo.SPACEBUS){
			animation = transform.Find ("Model").Find ("spaceshuttle").GetComponent<Animation> ();
		}else{
			animation = transform.Find ("Model").Find (gameObject.name+"_Model").GetComponent<Animation> ();
		}
		
		if (animation ["Gear"]) {
			animation ["Gear"].speed = 0.25f;
			animation ["Gear"].normalizedTime = gameObject.name == AircraftInfo.L60XR ? 1f : 0f;
			animation ["Gear"].speed = gameObject.name == AircraftInfo.L60XR ? -animation ["Gear"].speed: animation ["Gear"].speed;
			animation.Play ("Gear");			
		} 		
	}


	private void OpendLandingGear(){
		Animation animation = null;
		if(gameObject.name == AircraftInfo.SPACEBUS){
			animation = transform.Find ("Model").Find ("spaceshuttle").GetComponent<Animation> ();
		}else{
			animation = transform.Find ("Model").Find (gameObject.name+"_Model").GetComponent<Animation> ();
		}
		
		if (animation ["Gear"]) {
										
			// Open Gear
			animation["Gear"].speed = 0.25f;
			animation["Gear"].normalizedTime = gameObject.name == AircraftInfo.L60XR ? 0f : 1f;
			animation["Gear"].speed = gameObject.name == AircraftInfo.L60XR ? animation["Gear"].speed : -animation["Gear"].speed;
			animation.Play("Gear");
			
			
		} 
	}
	
	/// <summary>
	/// In taxing_taking_off no force is applied, since the path follower moves the aircraft.
	/// </summary>
	void FixedUpdate () {
		SetupCenterOfMass ();
		if(status == Status.landing){
			spiningWheels.spin = true;
			Landing ();
		}else if(status ==Status.taking_off){
			spiningWheels.spin = true;
			Takingoff();
		}else if(status == Status.taxing_taking_off){
			spiningWheels.spin = true;

		}
	}
}
