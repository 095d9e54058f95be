/*
 * Builds street geometry on demand. A trigger box waits for the object named AirplaneColisor, and
 * then loadStreets reads StreetPersist points from a Resources asset through
 * FileSerializableManager. It turns each consecutive pair of points into a flat quad under one
 * static "streets" object.
 */
using UnityEngine;
using System.Collections;

public class StreetColisor : MonoBehaviour {
	public string filename;
	GameObject streets;
	public Vector3 tamanhoBox = Vector3.zero;

	// Use this for initialization
	void Start () {
	
	}


	public void createBoxColider(){
		BoxCollider boxcol =  this.gameObject.AddComponent<BoxCollider>();
		boxcol.isTrigger = true;
		// A BoxCollider added this way has unit size, so the scale alone sets the trigger volume.
		this.gameObject.transform.localScale = tamanhoBox;
	}
	
	void OnTriggerEnter (Collider other) {
		// Only the first entry builds the "streets" object; re-entering the zone keeps it.
		if(other.gameObject.name == "AirplaneColisor" && streets == null){
		loadStreets(filename,5);
		}
	}

	void OnTriggerExit (Collider other) {
	}

	public void loadStreets(string filename,int size){
		
		FileSerializableManager fileManager = new FileSerializableManager(filename);
		ArrayList listOfStreetInfo = new ArrayList ();
		
		
		Debug.Log ("Loading: " + filename);
		
		if (fileManager.loadFileFromResourses ()) {
			listOfStreetInfo = fileManager.listOfData;
			
			
			streets = new GameObject("streets: "+filename);
			streets.transform.parent = this.gameObject.transform;
			
			// The loop stops one short because each step pairs point i with point i+1, so fewer
			// than two points build nothing.
			for (int i=0; i<listOfStreetInfo.Count-1; i++) 
			{
				
				StreetPersist ptA = (StreetPersist)listOfStreetInfo[i];
				StreetPersist ptB = (StreetPersist)listOfStreetInfo[i+1];
				
				if(ptB.x==-999 && ptB.z == -999){ // if there is no more points, skip them
					// Skipping the marker as well makes the next pair start after it. For A, B,
					// marker, C, D the segments are only A-B and C-D.
					i++;
					continue;
				}
				
				
				Vector2 ptA_ = new Vector2(ptA.x,ptA.z);
				Vector2 ptB_ = new Vector2(ptB.x,ptB.z);
				
				GameObject obj = new GameObject("obj "+i);
				obj.AddComponent<MeshFilter>();
				obj.AddComponent<MeshRenderer>();
				
				
				// This is half the x/z distance because CreateMesh spans 2*height, so points 30
				// apart give a 30-long quad. Differences in y are ignored.
				float height = Vector2.Distance(ptA_,ptB_)/2;
				
				
				obj.GetComponent<MeshFilter>().mesh = CreateMesh(size,height);
				obj.transform.localPosition = new Vector3(ptA.x,ptA.y,ptA.z);
				obj.transform.LookAt(new Vector3(ptB.x,ptB.y,ptB.z));
				// Adding -90 to the pitch turns the quad's length, which runs along local -y,
				// toward ptB so the quad lies flat.
				obj.transform.localEulerAngles = new Vector3(-90+obj.transform.localEulerAngles.x,obj.transform.localEulerAngles.y,obj.transform.localEulerAngles.z);
				
				obj.transform.parent = streets.transform;
				
				obj.renderer.materials = StreetCreator.listOfMaterialsStatic;
				
				
				
			}
			streets.transform.localPosition = Vector3.zero;
			
			streets.isStatic = true;
			
		}
		
		
	}

	
	
	float Angle(Vector2 p1, Vector2 p2){
		float dy = p2.y - p1.y;
		float dx = p2.x - p1.x;
		return Mathf.Atan2(dy, dx) * 180 / Mathf.PI;
	}
	
	
	/// <summary>
	/// With width 5 from loadStreets, the quad is 10 units wide.
	/// </summary>
	Mesh CreateMesh(float width,float height)
	{        
		Mesh m = new Mesh ();
		m.name = "ScriptedMesh";
		m.vertices = new Vector3[] {
			new Vector3(-width, -height*2, .01f),
			new Vector3(width, -height*2, .01f),
			new Vector3(width, 0, .01f),
			new Vector3(-width, 0, .01f)
		};
		m.uv = new Vector2[] {
			new Vector2 (0, 0),
			new Vector2 (0, 1),
			new Vector2(1, 1),
			new Vector2 (1, 0)
		};
		m.triangles = new int[] { 0, 1, 2, 0, 2, 3};
		m.RecalculateNormals();
		
		return m;
	}
	
}
