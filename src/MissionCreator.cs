/*
 * Sets up a flight scene. Every 0.1 s it polls for the AirportManager and NewApproachingVector;
 * once both exist it picks an aircraft prefab name, loads that aircraft's mission text file and
 * sets the takeoff and landing runways. It then either places the plane on the takeoff runway or
 * spawns it airborne at the first waypoint, depending on the mission type. Repeating invokes then
 * watch for liftoff (which tears down taxi pathfinding), a target altitude in takeoff missions, or
 * a distance at which an engine catches fire in emergency missions. Collisions passed to
 * checkMissionCompleted set the runway flag and show the completion text, and endMission records
 * progress and leaves the scene. MissionPlane is a plain data holder for aircraft selection.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;
using UnityEngine;

///<summary>
///Classe que cria a missão no início de uma viagem, e determina o fim da mesma
///</summary>
public class MissionCreator : MonoBehaviour {

	public enum Methereology{
		notset=-1,clear, someclouds, rain, thunderStorm
	}

	/// <summary>
	/// Set by loadGame and readable by other classes without an instance; it keeps the last loaded
	/// mission until the next scene replaces it.
	/// </summary>
	public static Mission mission;
	private WayPoint point;
	private GameObject planeToSpawn;
	private Aircraft aircraft;
	private AircraftInfo info;

	[HideInInspector] public AirportManager airportManager;
	[HideInInspector] public NewApproachingVector approachingVector;

	public GameObject LFPG_Astar;
	public GameObject LFPO_Astar;
	private GameObject astarTakeoff;
	public GameObject waypointRing;
	[HideInInspector] public Vector3 takeoffPosition;
	[HideInInspector] public Vector3 landingPosition;

	[HideInInspector] public bool missionStartTaxiComplete=false;
	[HideInInspector] public bool missionLandedOnCorrectRunway=false;
	[HideInInspector] public bool missionEndTaxiComplete=false;

	[HideInInspector] public static bool alreadyTakeOff=false;

	public Methereology MethereologyStatus;
	public Aviao aviaoSelecionado;
	public bool forceAircraft=false;
	/// <summary>
	/// A value of -1 means not computed yet: the first causeEmergency tick fills it in and later
	/// ticks compare against it.
	/// </summary>
	private float distanceToExplode=-1;

	public GameObject missionCompletedText;

	public enum Aviao {
		C172,
		B747,
		B757,
		L60XR,
		A320,
		SPACEBUS,
		MQ9,
		B777,
		A380,
		B747Cargo
	}

	/// <summary>
	/// Used both as the prefab name under Resources/Aircraft and as the folder under
	/// Resources/Mission; it starts from the saved preference in Start.
	/// </summary>
	private string nomeAviao=string.Empty;


	///<summary>
	///inicializa o tempo corrente
	///</summary>
	void Awake() {
		// Time.timeScale is global and survives scene loads, so a scale left at zero by an earlier
		// pause would otherwise freeze this scene.
		Time.timeScale=1;
	}


	public static string WEATHER="WEATHER";
	public static string MISSION_COMPLETED="MISSION_COMPLETED";
	public static string MISSION_UNLOCKED="MISSION_UNLOCKED";
	public static string MISSION_TO_PLAY="MISSION_TO_PLAY";

	public int forceMission=-1;

	void Start() {
		MissionTutorial.isOnTutorial=false;

		// Static, so it must be reset each scene; otherwise a previous flight would skip the taxi
		// pathfinding, leave SKIP active (ending the mission) where no taxi route runs, or keep
		// the altimeter zero of its landing runway (only landing missions set it).
		alreadyTakeOff=false;
		SkipTaxingController.isPathFindingActive=false;
		AltimeterScript.altimeterCorrectionValue=0;
		Resources.UnloadUnusedAssets();
		// Overwriting these inspector fields means the enum choice applies only when no aircraft
		// name was saved, unless another component sets them before loadGame first runs.
		forceAircraft=false;
		forceMission=-1;
		nomeAviao=PlayerPrefs.GetString(MainMenuController.LAST_SELECTED_AIRCRAFT);
		// Polls because the managers may not exist yet when Start runs; loadGame cancels this
		// itself once both are found.
		InvokeRepeating("loadGame",.1f,.1f);
		Invoke("ShowAds",5);
	}

	private void ShowAds() {
		AdController.ShowInterstitial();
	}

	private void loadGame() {
		airportManager=FindObjectOfType(typeof(AirportManager)) as AirportManager;
		approachingVector=FindObjectOfType(typeof(NewApproachingVector)) as NewApproachingVector;

		if(airportManager!=null && approachingVector!=null) {
			ScreenFade.FadeOut();

			// Cancelled before the setup so the mission is built once; if anything below throws,
			// it is not retried on the next tick.
			CancelInvoke("loadGame");

			// Maps the inspector enum to an AircraftInfo name; if no branch matches, the name
			// stays empty.
			if(nomeAviao==string.Empty || forceAircraft) {
				if(aviaoSelecionado==Aviao.C172) {
					nomeAviao=AircraftInfo.C172;
				}
				else if(aviaoSelecionado==Aviao.B747) {
					nomeAviao=AircraftInfo.B747;
				}
				else if(aviaoSelecionado==Aviao.B757) {
					nomeAviao=AircraftInfo.B757;
				}
				else if(aviaoSelecionado==Aviao.L60XR) {
					nomeAviao=AircraftInfo.L60XR;
				}
				else if(aviaoSelecionado==Aviao.A320) {
					nomeAviao=AircraftInfo.A320;
				}
				else if(aviaoSelecionado==Aviao.SPACEBUS) {
					nomeAviao=AircraftInfo.SPACEBUS;
				}
				else if(aviaoSelecionado==Aviao.MQ9) {
					nomeAviao=AircraftInfo.MQ9;
				}
				else if(aviaoSelecionado==Aviao.B777) {
					nomeAviao=AircraftInfo.B777;
				}
				else if(aviaoSelecionado==Aviao.A380) {
					nomeAviao=AircraftInfo.A380;
				}
				else if(aviaoSelecionado==Aviao.B747Cargo) {
					nomeAviao=AircraftInfo.B747CARGO;
				}
				else if(aviaoSelecionado==Aviao.A380) {
					nomeAviao=AircraftInfo.A380;
				}
			}
			// The prefab must exist under this name and carry an AircraftInfo, whose spawn
			// offsets, forced velocity and throttle-on-explosion values the spawn and emergency
			// methods read.
			planeToSpawn=Resources.Load("Aircraft/"+nomeAviao) as GameObject;
			info=planeToSpawn.GetComponent<AircraftInfo>();

			// PlayerPrefs.GetInt returns 0 when the key is absent, so a fresh install starts at
			// the first mission.
			int missionIndex=PlayerPrefs.GetInt(MainMenuController.MISSION_INDEX);

			if(forceMission!=-1) {
				missionIndex=forceMission;
			}

			// loadMission returns null when no file exists. For example, index 12 for an aircraft
			// whose files stop at Mission_05 finds nothing and falls through to index 0.
			mission=loadMission(nomeAviao,missionIndex);
			// An index past this aircraft's missions falls back to its first one and saves it, as
			// the menu does, so that the unlock and the replay go by that mission.
			if(mission==null) {
				PlayerPrefs.SetInt(MainMenuController.MISSION_INDEX,0);
				mission=loadMission(nomeAviao,0);
			}
			// loadMission lowercases the type, so "Landing" in a file also matches here. If the
			// type matches none of these branches, no plane is spawned. NOT_ON_THE_LIST marks the
			// runway a mission does not use.
			if(mission.missionType.Equals("normal")) {
				airportManager.setTakeoffRunway(mission.aeroportoInicial);
				airportManager.setLandingRunway(mission.aeroportoFinal);
				startMissionTakeoffAndLanding();
				approachingVector.createWaypoints(NewApproachingVector.MissionType.Normal);
			}
			else if(mission.missionType.Equals("landing")) {
				airportManager.setTakeoffRunway(AirportManager.AirportRunways.NOT_ON_THE_LIST.ToString());
				airportManager.setLandingRunway(mission.aeroportoFinal);
				startMissionOnlyLanding();
				approachingVector.createWaypoints(NewApproachingVector.MissionType.Landing);
			}
			else if(mission.missionType.Equals("takeoff")) {
				airportManager.setTakeoffRunway(mission.aeroportoInicial);
				airportManager.setLandingRunway(AirportManager.AirportRunways.NOT_ON_THE_LIST.ToString());
				startMissionOnlyTakeoff();
				approachingVector.createWaypoints(NewApproachingVector.MissionType.Takeoff);
			}
			else if(mission.missionType.Equals("emergency")) {
				airportManager.setTakeoffRunway(mission.aeroportoInicial);
				airportManager.setLandingRunway(mission.aeroportoFinal);
				startMissionTakeoffAndLanding();
				// Must come after startMissionTakeoffAndLanding, because causeEmergency reads the
				// aircraft and both runway positions that it sets; the first tick runs after one
				// second.
				InvokeRepeating("causeEmergency",1,1);
				approachingVector.createWaypoints(NewApproachingVector.MissionType.Emergency);
			}
			else if(mission.missionType.Equals("waypoints")) {
				airportManager.setTakeoffRunway(mission.aeroportoInicial);
				airportManager.setLandingRunway(mission.aeroportoFinal);
				createWaypoints();
				startMissionTakeoffAndLanding();
				approachingVector.createWaypoints(NewApproachingVector.MissionType.Waypoint);
			}
		}

		PauseController.ShowCalibrationPanel();
	}

	/// <summary>
	/// Places one ring per mission waypoint; iTween's RotateBy counts y in full turns, so each ring
	/// spins once every 10 s and loops.
	/// </summary>
	private void createWaypoints() {
		foreach(MissionWaypoint obj in mission.waypoints) {
			GameObject ring=Instantiate(waypointRing,obj.position,Quaternion.identity) as GameObject;
			iTween.RotateBy(ring,iTween.Hash("y",1.0f,"loopType",iTween.LoopType.loop,"easeType",iTween.EaseType.linear, "time",10.0f, "isLocal", true));
		}
	}

	///<summary>
	///Método responsável por causar emergência no meio do vôo ao aluno
	///</summary>
	private void causeEmergency() {
		// The first tick only computes the trigger distance as a percentage of the
		// runway-to-runway distance: with variavelEvento "40" and runways 10000 units apart it is
		// 4000, so the fire starts once the plane is closer than 4000 to the landing position.
		if(distanceToExplode<0) {
			float distance=Vector3.Distance(takeoffPosition,landingPosition);
			distanceToExplode=(float.Parse(mission.variavelEvento,CultureInfo.InvariantCulture)/100f)*distance;
		}
		else {
			float distanceToPlane=Vector3.Distance(aircraft.transform.position,landingPosition);
			if(distanceToPlane<distanceToExplode) {
				Engine[] motores=aircraft.GetComponentsInChildren<Engine>();
				// Random.Range with int arguments excludes the maximum, so any engine index can be
				// picked; a single engine always gets index 0.
				int indiceParaExplodir=motores.Length==1?0:UnityEngine.Random.Range(0,motores.Length);

				ExplosionManager em=aircraft.gameObject.GetComponent<ExplosionManager>();
				GameObject flame=Instantiate(em.flameOnBirdColision,motores[indiceParaExplodir].transform.position,Quaternion.identity) as GameObject;
				// These static values pass to the throttle logic which engine burns and what
				// throttle it is held at; a throttle of 0 also switches that engine off.
				ThrottleController.indiceOnFire=indiceParaExplodir;
				ThrottleController.forcedThrottleOnFire=info.throttleOnEngineExplosion;
				if(info.throttleOnEngineExplosion==0) {
					motores[indiceParaExplodir].CurrentEngineState=Engine.EngineState.Off;
				}
				// Parenting, the shared layer and the identity local rotation make the flame move
				// with the aircraft and keep its prefab orientation relative to it.
				flame.transform.parent=aircraft.transform;
				flame.layer=aircraft.gameObject.layer;
				flame.transform.localRotation=Quaternion.identity;
				// Stops polling so only one engine fire happens per flight.
				CancelInvoke("causeEmergency");
			}
		}
	}

	///<summary>
	///Método que inicializa a aeronave em cima da pista do aeroporto de decolagem
	///</summary>
	private void startMissionOnlyTakeoff() {
		Debug.Log("startMissionOnlyTakeoff: "+0);
		airportManager.TurnAirportsOn();
		// The returned array holds x, y, z and a runway heading at index 3; the spawn height adds
		// the prefab's own y so its authored offset above the ground is kept.
		float[] startPos=airportManager.getStartOrEndPosition(airportManager.runwayTakeoff,info);
		takeoffPosition=airportManager.GetTakeOffPosition(Vector3.zero);
		Vector3 pos=new Vector3(startPos[0],(startPos[1]+this.planeToSpawn.transform.position.y),startPos[2]);

		GameObject plane=Instantiate(planeToSpawn,pos,Quaternion.identity) as GameObject;
		float angle=float.Parse(mission.angle,CultureInfo.InvariantCulture);
		// -999 is what loadMission stores when the file's angle contains an underscore, meaning
		// the runway heading is used instead.
		angle=angle==-999?startPos[3]:angle;
		plane.transform.localEulerAngles=new Vector3(0,angle,0);
		aircraft=plane.GetComponent<Aircraft>();

		// Builds the pathfinding for whichever airport is the takeoff one (LFPG, otherwise LFPO)
		// and polls every 0.2 s until liftoff removes it.
		if(!alreadyTakeOff) {
			if(airportManager.airportTakeoff==AirportManager.Airports.LFPG) {
				astarTakeoff=Instantiate(LFPG_Astar) as GameObject;
			}
			else {
				astarTakeoff=Instantiate(LFPO_Astar) as GameObject;
			}
			InvokeRepeating("checkIfAircraftHasTakeoff",0.2f,0.2f);
		}
		// Only takeoff-only missions poll altitude; they end as soon as the goal height is passed.
		InvokeRepeating("altitudeCheck",.5f,.5f);
		Debug.Log("startMissionOnlyTakeoff: "+1);
	}

	private void altitudeCheck() {
		Debug.Log("Checking: "+AltimeterScript.y+" vs "+mission.variavelEvento);
		// Here variavelEvento is a whole-number altitude goal: with "3000", the mission ends on
		// the first check where the altimeter reads above 3000.
		if(AltimeterScript.y>int.Parse(mission.variavelEvento)) {
			CancelInvoke("altitudeCheck");
			endMission();

		}
	}

	///<summary>
	///Método que inicializa a aeronave em cima da pista de pouso do aeroporto de pouso
	///</summary>
	private void startMissionOnlyLanding() {
		Debug.Log("startMissionOnlyLanding: "+0);
		airportManager.TurnAirportsOn();
		// Landing missions spawn at the first waypoint, so their files must list at least one.
		MissionWaypoint mw=(MissionWaypoint)mission.waypoints[0];
		float[] startPos=airportManager.getStartOrEndPosition(airportManager.runwayLanding,info);
		landingPosition=new Vector3(startPos[0],startPos[1],startPos[2]);
		// Uses the landing runway's height as the altimeter zero, so the altitude shown is
		// relative to that runway.
		AltimeterScript.altimeterCorrectionValue=startPos[1];

		// The waypoint altitude in the file is in feet above the runway: it is divided by the
		// metres-to-feet factor and then raised by the runway height.
		mw.position.y=mw.position.y/Conversions.MetersToFeet+AltimeterScript.altimeterCorrectionValue;
		GameObject plane=Instantiate(planeToSpawn,mw.position,Quaternion.identity) as GameObject;

		float angle=float.Parse(mission.angle,CultureInfo.InvariantCulture);
		if(angle!=-999) {
			plane.transform.localEulerAngles=new Vector3(0,angle,0);
		}
		else {
			// With no angle in the file, the nose is pointed at the landing runway object.
			plane.transform.LookAt(airportManager.getLandingRunway().transform.position);
		}

		aircraft=plane.GetComponent<Aircraft>();

		// Starts the plane already moving at the aircraft's forced speed with throttle at 0.8, so
		// it is flying from the first frame; marking it as taken off skips the taxi logic tied to
		// that flag.
		aircraft.rigidbody.velocity=aircraft.transform.forward*info.forcedVelocity;
		ThrottleController.forcedInput0to1=0.8f;

		alreadyTakeOff=true;

		Debug.Log("startMissionOnlyLanding: "+1);
	}

	///<summary>
	///Método que inicializa a aeronave em cima da pista do aeroporto de decolagem
	///</summary>
	private void startMissionTakeoffAndLanding() {
		Debug.Log("startMissionTakeoffAndLanding: "+0);
		airportManager.TurnAirportsOn();

		/**Pega os dados para teleportar o aviao**/
		float[] startPosTakeOff=airportManager.getStartOrEndPosition(airportManager.runwayTakeoff,info);
		// checkIfAircraftHasTakeoff measures liftoff against this position's height.
		takeoffPosition=airportManager.GetTakeOffPosition(Vector3.zero);

		/**Pega os dados para teleportar o aviao**/
		float[] startPos=airportManager.getStartOrEndPosition(airportManager.runwayLanding,info);
		// causeEmergency measures both the route length and the plane's remaining distance against
		// this point.
		landingPosition=new Vector3(startPos[0],startPos[1],startPos[2]);


		/**Teleporta o aviao**/
		Vector3 pos=new Vector3(startPosTakeOff[0],(startPosTakeOff[1]+this.planeToSpawn.transform.position.y),startPosTakeOff[2]);

		GameObject plane=Instantiate(planeToSpawn,pos,Quaternion.identity) as GameObject;
		float angle=float.Parse(mission.angle,CultureInfo.InvariantCulture);
		angle=angle==-999?startPosTakeOff[3]:angle;
		plane.transform.localEulerAngles=new Vector3(0,angle,0);
		aircraft=plane.GetComponent<Aircraft>();

		/**inicia o astar-path-finding para o aviao sair de perto do aeroporto**/
		if(!alreadyTakeOff) {
			if(airportManager.airportTakeoff==AirportManager.Airports.LFPG) {
				astarTakeoff=Instantiate(LFPG_Astar) as GameObject;
			}
			else {
				astarTakeoff=Instantiate(LFPO_Astar) as GameObject;
			}
			InvokeRepeating("checkIfAircraftHasTakeoff",0.2f,0.2f);
		}
		Debug.Log("startMissionTakeoffAndLanding: "+1);
	}

	private void checkIfAircraftHasTakeoff() {
		// Liftoff means being more than 10 units above the takeoff position. The pathfinding is
		// stopped before its object is destroyed, and SKIP is cleared; a null reference means
		// there is nothing to tear down.
		if(aircraft.transform.position.y>(takeoffPosition.y+10)) {
			alreadyTakeOff=true;
			if(astarTakeoff!=null) {
				Pathfinding pf=astarTakeoff.GetComponent<Pathfinding>();
				pf.endFinding();
				Destroy(astarTakeoff);
				SkipTaxingController.isPathFindingActive=false;
				astarTakeoff=null;
			}

			CancelInvoke("checkIfAircraftHasTakeoff");
		}
	}

	///<summary>
	///este método é responsável por pegar os campos do arquivo de missão, e repassar-lós para um objeto que a representa
	///</summary>
	///<returns>
	///Retorna um objeto que representa a missão
	///</returns>
	public static Mission loadMission(string nomeAviao, int index) {
		Mission newMission=new Mission();
		newMission.aircraft=nomeAviao;

		// Pads the index to two digits: 3 gives "03" and 12 gives "12", for a path such as
		// Mission/<aircraft>/Mission_03.
		string missionNumber=index<10?"0"+index:string.Empty+index;

		string RELATIVE_PATH="Mission/"+nomeAviao+"/Mission_"+missionNumber+string.Empty;
		TextAsset missionFile=Resources.Load(RELATIVE_PATH) as TextAsset;

		if(missionFile==null) {
			return null;
		}

		// The file is read as eight key=value lines in a fixed order. Each value is the text after
		// the first '='; anything after a second '=' is dropped, and a short file or a line
		// without '=' throws.
		string[] infos=missionFile.text.Split('\n');

		int idx=0;
		newMission.textMission=infos[idx++].Split('=')[1];
		newMission.missionType=infos[idx++].Split('=')[1].ToLower();
		newMission.hour=infos[idx++].Split('=')[1];
		newMission.aeroportoInicial=infos[idx++].Split('=')[1];
		newMission.aeroportoFinal=infos[idx++].Split('=')[1];
		newMission.variavelEvento=infos[idx++].Split('=')[1];
		newMission.waypoints=new ArrayList();
		string wayponitsString=infos[idx++].Split('=')[1];
		string angleString=infos[idx++].Split('=')[1];
		// Any underscore in the angle turns it into the "-999" marker that the spawn methods read
		// as "use the runway heading".
		newMission.angle=angleString.IndexOf("_")>=0?"-999":angleString;

		// Waypoints are parsed only when the field contains a comma, as "a,b,alt;a,b,alt". The
		// first two numbers go through Mission.GetRealWorldPoint and the third becomes y; an entry
		// without exactly three parts is still added with its default position.
		if(wayponitsString.IndexOf(",")>=0) {
			string[] ponts=wayponitsString.Split(';');
			for(int i=0;i<ponts.Length;i++) {
				MissionWaypoint wayponit=new MissionWaypoint();
				string[] elementos=ponts[i].Split(',');
				if(elementos.Length==3) {
					Mission.GetRealWorldPoint(out wayponit.position,float.Parse(elementos[0],CultureInfo.InvariantCulture),float.Parse(elementos[1],CultureInfo.InvariantCulture));
					wayponit.position.y=float.Parse(elementos[2],CultureInfo.InvariantCulture);
				}
				newMission.waypoints.Add(wayponit);
			}
		}

		newMission.imprimir();
		return newMission;
	}

	/// <summary>
	/// Counts a collision as a landing only if the collider's parent name contains the landing
	/// airport's code. The runway number is the part of the runway enum name after its first
	/// underscore; for example, a name "ABCD_26" gives "26", and a parent name containing "26"
	/// counts as the correct runway. Returns false on every path.
	/// </summary>
	public bool checkMissionCompleted(GameObject colider) {

		string identificadorProprioAeroporto=string.Empty;
		if(airportManager.airportLanding==AirportManager.Airports.LFPG) {
			identificadorProprioAeroporto="LFPG";
		}
		else {
			identificadorProprioAeroporto="LFPO";
		}

		Debug.Log("checkMissionCompleted: "+colider.name);
		//AQUI VAI FICAR ASSIM: ELE PEGA O PARENT, QUE TEORICAMENTE É UMA RUNWAY
		if(colider.transform.parent!=null) {

			string gName=colider.transform.parent.name;
			Debug.Log("0: "+gName+" ap: "+identificadorProprioAeroporto);
			//SE O IDENTIFICADOR DO AEROPORTO ESTA CONTIDO NO NOME, O OBJETO ATUAL ESTA NESTE AEROPORTO
			if(gName.IndexOf(identificadorProprioAeroporto)>=0) {
				//PEGA O NOME DA RUNWAY ESCOLHIDA COMO DESTINO
				string runway=airportManager.runwayLanding.ToString().Split('_')[1];//POSSUI FORÇAMENTE O NÚMERO DA PISTA
				Debug.Log("1: "+runway);
				//SE O NOME DO OBJETO (RUNWAY ACHADA NA COLISÃO) CONTIVER A PISTA DESEJADA, CONSIDERA COMO PISTA CERTA
				if(gName.IndexOf(runway)>=0) {
					missionLandedOnCorrectRunway=true;
					Debug.Log("Pousou na pista certa "+gName+" runway:"+runway);
				}
				else {
					missionLandedOnCorrectRunway=false;
					Debug.Log("Pousou no aeroporto certo");
				}
				Debug.Log("2: "+missionLandedOnCorrectRunway+" vs "+missionLandedOnCorrectRunway);
				// Shows the completion text after 5 s and builds the landing airport's pathfinding
				// for taxiing after touchdown, reusing the astarTakeoff field.
				Invoke("TurnMissionCompleteOn",5);

				if(airportManager.airportLanding==AirportManager.Airports.LFPG) {
					astarTakeoff=Instantiate(LFPG_Astar) as GameObject;
				}
				else {
					astarTakeoff=Instantiate(LFPO_Astar) as GameObject;
				}
			}
		}
		return false;
	}

	private void TurnMissionCompleteOn() {
		// The text stays visible for 12 s before being hidden.
		missionCompletedText.SetActive(true);
		Invoke("TurnMissionCompleteOff",12);
	}

	private void TurnMissionCompleteOff() {
		missionCompletedText.SetActive(false);
	}

	private void UpdateGas() {
		// A balance of 8 or less earns 2 and anything higher earns 1, so 8 becomes 10 and 9 also
		// becomes 10.
		if(Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS)<=8) {
			Unibiller.CreditBalance(UnibillController.CURRENCY_GAS,2);
		}
		else {
			Unibiller.CreditBalance(UnibillController.CURRENCY_GAS,1);
		}
	}

	///<summary>
	///Finaliza a missão
	///</summary>
	public void endMission() {
		string missionDetails="missionStartTaxiComplete: "+missionStartTaxiComplete;
		missionDetails+="\nmissionLandedOnCorrectRunway: "+missionLandedOnCorrectRunway;
		missionDetails+="\nmissionEndTaxiComplete: "+missionEndTaxiComplete;
		Debug.Log(missionDetails);

		// The key is one-based: mission index 0 for aircraft "X" stores "X_1". It reads the saved
		// index, so after the fallback in loadGame it is 0, and forceMission is not reflected.
		string missionLastPlayed=nomeAviao+"_"+(PlayerPrefs.GetInt(MainMenuController.MISSION_INDEX)+1);
		PlayerPrefs.SetInt(missionLastPlayed,1);

		UpdateGas();
		// A recorded flight ends in its replay, whose MAIN MENU button goes on to the menu.
		ReplayManager replay=ReplayManager.sharedInstance();
		if(replay!=null && replay.isRecording()) {
			replay.showReplayScreen(true);
			return;
		}
		// Stores "MainMenu" under TO_LOAD and saves the preferences to disk before the Loading
		// scene replaces this one.
		PlayerPrefs.SetString("TO_LOAD","MainMenu");
		PlayerPrefs.Save();
		Application.LoadLevel("Loading");
	}

	/// <summary>
	/// Returns the direction from p1 to p2 in degrees, measured from the +x axis and ranging from
	/// -180 to 180; for example, (0,0) to (0,1) gives 90.
	/// </summary>
	float Angle(Vector2 p1, Vector2 p2)
	{
		float xDiff = p2.x - p1.x;
		float yDiff = p2.y - p1.y;
		return Mathf.Atan2(yDiff, xDiff) * 180 / Mathf.PI;
	}
}

///<summary>
///Classe da seleção de avião
///</summary>
public class MissionPlane {
	public string prefabName;//este do prefab, e o do nome exibido no menu
	public string name;
	public string price;
	public string group;
	public string bundleId;
	/// <summary>
	/// Created empty so callers can add missions without a null check.
	/// </summary>
	public ArrayList missions=new ArrayList();
}
