/*
 * Records the target's position, Euler angles, airspeed and gear value on every second physics
 * step. Each time the buffer reaches 1500 samples it is written to the next chunk file:
 * filename_0.dat, filename_1.dat and so on. commitReplay flushes the rest and creates an empty
 * filename.dat marker that makes the replay available. Playback applies one sample per step or
 * skips ahead by speed; going forward it loads chunks in order, and going backward it stays within
 * the loaded chunk.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ReplayManager : MonoBehaviour {
	public enum Action{idle, record, play_forward, play_backward,  pause, done};
	public static string REPLAY_MODE = "REPLAY_MODE";
	
	public GameObject minimap;
	public Camera currentCamera;
	public TextMesh labelReplay;
	public Transform buttonPlay, buttonPause, buttonSpeed;
	PropelerController[] listOfPropelerController;
	Aircraft aircraft;

	public Transform target;	
	public int landingGear;
	public ButtonsController buttonsController;
	
	Action action;
	System.Collections.ArrayList listOfSamples;
	int sampleIndex;	
	static ReplayManager instance;
	/// <summary>
	/// Counts from 0 to 61 and wraps, so FixedUpdate acts on every second physics step.
	/// </summary>
	int fixedStepCount = 0;
	string filename;
	int replayFileIndex = 0;
	int speed = 1;

	/// <summary>
	/// When the buffer reaches this size, it is written to the next chunk file and then emptied.
	/// </summary>
	int maxBufferSize = 1500;
	
	void Awake()
	{
		ReplayManager.instance = this;		
	}

	public void setFilename(string filename){
		this.filename = filename;
	}
	
	public static ReplayManager sharedInstance(){
		return instance;
	}

	public bool isRecording(){
		return action == Action.record;
	}

	private void hideMissionCompleted(){
		GameObject missioncompleted = GameObject.Find ("MissionCompleted");
		if (missioncompleted != null) {
			missioncompleted.SetActive (false);
		}
	}

	private void clearScene()	{
		Invoke ("hideMissionCompleted", 2);

		foreach (GameObject go in GameObject.FindGameObjectsWithTag ("Flames")) {
			Destroy(go);
		}		
	}

	/// <summary>
	/// Checks for the empty marker that commitReplay writes; e.g. prefab Jet and mission 3 give
	/// Jet3.dat.
	/// </summary>
	public static bool isReplayAvailable(string prefabName, int missionIndex){		
		string _filename = prefabName+missionIndex + ".dat" ;
		
		return File.Exists(Application.persistentDataPath+"/" +_filename);
	}
	
	/// <summary>
	/// With commit, the rest of the recording is flushed and the buffer is left empty, so the first
	/// playForward loads filename_0.dat. The target turns kinematic so physics does not fight the
	/// poses written each step.
	/// </summary>
	public void showReplayScreen(bool commit){

		minimap.SetActive(false);
		buttonsController.enabled = true;
		
		int missionIndex = PlayerPrefs.GetInt(MainMenuController.MISSION_INDEX);	
		setFilename(MissionCreator.mission.aircraft+missionIndex);		
		if(commit){
			commitReplay ();	
			replayFileIndex = 0;
			sampleIndex = 0;
		}
		
		GameObject instruments = GameObject.Find ("Instruments");
		if(instruments!=null)
			instruments.SetActive (false);

		GameObject controls = GameObject.Find ("Controls");
		if(controls!=null)
			controls.SetActive (false);
		
		currentCamera.gameObject.SetActive(true);
		
		target.rigidbody.isKinematic = true;

		listOfPropelerController = FindObjectsOfType<PropelerController> ();

		aircraft = target.GetComponent<Aircraft> ();

		clearScene ();

		setAction (Action.play_forward);
	}
	
	public void setAction(Action action){
		Action oldAction = this.action;
		this.action = action;
		
		// Pressing play again during playback sets the speed back to 1; after the end the whole
		// replay starts again from its first chunk, and coming from anything but pause starts the
		// current chunk from the start.
		if(this.action == Action.play_forward){
			if(oldAction == Action.play_forward){
				speed = 1;
			}else if(oldAction == Action.done){
				replayFileIndex = 0;
				loadReplay();
				sampleIndex = 0;
			}else if(oldAction != Action.pause || sampleIndex < 0){
				sampleIndex = 0;
			}
		}else if(this.action == Action.play_backward){
			if(oldAction == Action.play_backward){
				speed = 1;
			}else if(oldAction != Action.pause || sampleIndex >= listOfSamples.Count){
				sampleIndex = listOfSamples.Count-1;
			}			
		}else if(this.action == ReplayManager.Action.record){
			deleteOldReplay();
			listOfSamples = null;
			listOfSamples = new ArrayList();
			replayFileIndex = 0;
		}
	}
	
	//delete all the faild and existent files
	private void deleteOldReplay()
	{
		// Deletes chunks from index 0 upward and stops at the first missing number. It then
		// removes the marker so the replay no longer counts as available.
		replayFileIndex = 0;
		string _file = Application.persistentDataPath+"/" +filename+"_"+replayFileIndex+".dat" ;
		while(File.Exists(_file))
		{
			File.Delete(_file);
			replayFileIndex ++;
			_file = Application.persistentDataPath+"/" +filename+"_"+replayFileIndex+".dat" ;			
		}

		string markerFile = Application.persistentDataPath+"/" +filename +".dat";

		if(File.Exists(markerFile))
			File.Delete(markerFile);
	}
	
	/// <summary>
	/// Going idle first stops recording. The leftover buffer becomes the last chunk even with zero
	/// samples, and then the empty marker is created.
	/// </summary>
	public void commitReplay(){
		setAction (Action.idle);
		saveReplay();	
		
		FileStream file = File.Create (Application.persistentDataPath+"/" +filename+".dat");
		file.Close();		
	}
	
	/// <summary>
	/// A chunk is a 4-byte count followed by 32 bytes per sample, seven floats then the gear int,
	/// so a full chunk is 48004 bytes; readSamples reads in this order.
	/// </summary>
	private void writeSamples(BinaryWriter writer){
		int count = listOfSamples == null ? 0 : listOfSamples.Count;
		writer.Write(count);
		for(int i = 0; i < count; i++){
			Sample sample = (Sample)listOfSamples[i];
			writer.Write(sample.x);
			writer.Write(sample.y);
			writer.Write(sample.z);
			writer.Write(sample.eulerX);
			writer.Write(sample.eulerY);
			writer.Write(sample.eulerZ);
			writer.Write(sample.speed);
			writer.Write(sample.landingGear);
		}
	}
	
	private ArrayList readSamples(FileStream file){
		ArrayList samples = new ArrayList();
		// A file under 4 bytes, such as the empty marker, yields no samples.
		if(file.Length < 4)
			return samples;
		
		BinaryReader reader = new BinaryReader(file);
		int count = reader.ReadInt32();
		for(int i = 0; i < count; i++){
			Vector3 position = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			Vector3 eulerAngles = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
			float sampleSpeed = reader.ReadSingle();
			int sampleLandingGear = reader.ReadInt32();
			samples.Add(new Sample(position, eulerAngles, sampleSpeed, sampleLandingGear));
		}
		return samples;
	}
	
	private void saveReplay(){

		
		FileStream file = File.Create (Application.persistentDataPath+"/" +filename+"_"+replayFileIndex+".dat");
		BinaryWriter writer = new BinaryWriter(file);
		
		writeSamples(writer);			
		writer.Close();
		file.Close();
		
		
		replayFileIndex ++;	
		
		listOfSamples.Clear();
	}
	
	/// <summary>
	/// Loads chunk replayFileIndex and advances the index. With chunks 0 and 1, successive calls
	/// load 0, then 1, then return false, which ends playback. If chunk 0 is missing, the marker is
	/// read as a zero-sample chunk.
	/// </summary>
	public bool loadReplay(){
		string _file_record =  Application.persistentDataPath+"/" +filename+".dat";
		string _file_replay = Application.persistentDataPath+"/" +filename+"_"+replayFileIndex+".dat";

		Debug.Log("Replay pack: "+_file_record);
		
		//the record file was created, so there are at least 1 replay
		if(File.Exists(_file_record) && File.Exists (_file_replay)){
			Debug.Log("Current replay file: "+_file_replay);
			FileStream file = File.Open (_file_replay, FileMode.Open);
			listOfSamples = null;
			listOfSamples = readSamples(file);
			file.Close();
			
			replayFileIndex ++;	
			
			return true;
		}else if (File.Exists(_file_record) && replayFileIndex == 0){
			Debug.Log("Current replay file: "+_file_record);
			
			FileStream file = File.Open (_file_record, FileMode.Open);
			listOfSamples = null;
			listOfSamples = readSamples(file);
			file.Close();
			
			replayFileIndex ++;	
			
			return true;
		}	
		return false;
	}
	
	/// <summary>
	/// The gear value is stored and then zeroed, so a nonzero value reaches only one sample until
	/// it is set again.
	/// </summary>
	private void record(){
		if(aircraft == null)
			aircraft = target.GetComponent<Aircraft>();

		Sample sample = new Sample(target.position, target.eulerAngles, aircraft.GetAirspeedKnots(), landingGear);
		landingGear = 0;
		listOfSamples.Add(sample);		
		
		if(listOfSamples.Count >= maxBufferSize){
			saveReplay();
		}		
	}

	private void animatePropeler(float speedNots){
		if(listOfPropelerController!=null){
			foreach(PropelerController controller in listOfPropelerController){
				// Propellers are scaled against 5 knots: 2 knots gives a ratio of 0.4, and from 5
				// knots up the fades stop changing.
				controller.updateSpeed(speedNots, 5);
			}
		}		
	}
	
	private void playForward(){
		
		if(sampleIndex < listOfSamples.Count)
		{
			Sample sample = (Sample)listOfSamples[sampleIndex];		
			target.position = sample.getPosition();
			target.eulerAngles = sample.getEulerAngles();
			// A speed of 2 to 4 still flips the gear for a change on a sample it skips.
			for(int i = sampleIndex; i < sampleIndex + speed && i < listOfSamples.Count; i++)
				if(((Sample)listOfSamples[i]).landingGear!=0)
					GearControl.changeState = true;

			animatePropeler(sample.speed);
			
			sampleIndex += speed;

		}else if(loadReplay()){
			sampleIndex = 0;
		}else{	
			action = Action.done;
		}
	}
	
	/// <summary>
	/// Steps back only through the loaded chunk and applies no gear changes; going below index 0
	/// ends playback.
	/// </summary>
	private void playBackward(){
		
		if(sampleIndex >= 0)
		{
			Sample sample = (Sample)listOfSamples[sampleIndex];			
			target.position = sample.getPosition();
			target.eulerAngles = sample.getEulerAngles();
			
			Debug.Log(sample.speed);
			animatePropeler(sample.speed);
			
			sampleIndex -= speed;
		}else{	
			action = Action.done;
		}
	}
	
	void FixedUpdate () {
		if (fixedStepCount % 2 == 0) {
						
			if(action == Action.record){
				record();
			}else if(action == Action.play_forward){
				playForward();
			}else if(action == Action.play_backward){
				playBackward();
			}
		}
		fixedStepCount = fixedStepCount > 60 ? 0 : fixedStepCount + 1;		
	}
	
	
	private void onButtonPlayClicked(){
		AudioListener.pause = false;

		// setAction resets speed to 1 when already playing forward, so the label is set after it.
		setAction(Action.play_forward);
		
		if(speed>1){
			labelReplay.text = "Replay "+speed+"x";
		}else{
			labelReplay.text = "Replay";
		}
	}
	
	private void onButtonPauseClicked(){
		AudioListener.pause = true;
		setAction(Action.pause);
	}
	
	/// <summary>
	/// Cycles speed through 1, 2, 3 and 4, then back to 1; the label then reads e.g. Replay 3x.
	/// </summary>
	private void onButtonSpeedClicked(){
		speed++;
		if(speed > 4){
			speed = 1;
		}
		
		if(speed>1){
			labelReplay.text = "Replay "+speed+"x";
		}else{
			labelReplay.text = "Replay";
		}
	}
	
	private void onButtonMainMenuClicked(){
		// The scene name to load is saved before switching to the Loading scene.
		PlayerPrefs.SetString("TO_LOAD", "MainMenu");
		PlayerPrefs.Save();
		
		Application.LoadLevel("Loading");
	}
	
}
