/*
 * Streams one tile's buildings in on demand. A trigger box spanning the tile waits for the
 * AirplaneColisor sphere, then loads the tile's file and builds each building that passes the size
 * checks as a cube through CreateMesh.CreateCube.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
 
public class BuildingColisor : MonoBehaviour {
	public string filename;

	GameObject buildings;
	public Vector3 tamanhoBox=Vector3.zero;

	// Use this for initialization
	void Start () {
		
	}
	
	public static int qtde=0;
	public void createBoxColider()
	{
		BoxCollider box=this.gameObject.AddComponent<BoxCollider>();
		box.isTrigger=true;
		// A BoxCollider added to an empty object has unit size, so this scale makes the trigger
		// span tamanhoBox.
		this.gameObject.transform.localScale=tamanhoBox;
	}
	
 
	void OnTriggerEnter (Collider other) 
	{
		// Only the sphere named AirplaneColisor, created by BuildingCreator, starts loading, and
		// only while the tile's buildings are not built yet.
		if(other.name.Equals("AirplaneColisor") && buildings == null)
		{
			 loadBuildings(filename);
			
		}
		
	}

	void OnTriggerExit(Collider other) 
	{
	}
	
	public void loadBuildings(string filename)
	{
		Debug.Log("Crinado buildins "+filename);		
		FileSerializableManager fileManager = new FileSerializableManager(filename);
		ArrayList listOfData = new ArrayList();
		
		// If loading fails, buildings stays null and the next entry retries.
		if(fileManager.loadFileFromResourses()){
			listOfData = fileManager.listOfData;
			
			buildings = new GameObject("Buildings: "+filename);
			buildings.transform.parent=this.gameObject.transform;
			buildings.layer=this.gameObject.layer;
			for(int ctdList=0;ctdList < listOfData.Count;ctdList++)
			{
				BuildingPersist building = (BuildingPersist)listOfData[ctdList];
				 
				createMesh (null, building, buildings);
				
				
			}
			// The container began at the world origin, so this moves every cube by the tile
			// centre, which makes building coordinates offsets from the tile.
			buildings.transform.localPosition=Vector3.zero;
			
		}
	}
	
	float Angle(Vector2 p1, Vector2 p2) {
	  float dy = p2.y - p1.y;
	  float dx = p2.x - p1.x;
	  return Mathf.Atan2(dy, dx) * 180 / Mathf.PI;
	}
	
	void createMesh(GameObject obj, BuildingPersist building, GameObject parentToObj){	 
		Vector3 currentPosition = new Vector3(building.x, building.y + building.scaleY/2 , building.z);
		Vector3 currentScale = new Vector3(building.scaleX,building.scaleY ,building.scaleZ);
		float aream2 = building.scaleX * building.scaleZ * building.scaleY;
		bool isKept =building.scaleY / (building.scaleX * building.scaleZ) > 0.01f;//Gabarito de Altura de um predio
		
		isKept = building.scaleX <= 1 || building.scaleZ <=1 ? false : isKept;
		isKept = aream2 < 15 ? false : isKept;//Sao menores que 15m2, assim ignorados
		
		// Example: scales 4, 10, 5 give a product of 200 and a ratio of 10/20 = 0.5, so the cube
		// is kept and enlarged to 12, 50, 15; a side of 1 or less, or a product under 15, drops
		// it.
		if(isKept){

			currentScale.x =currentScale.x*3;
			currentScale.y=currentScale.y*5;
			currentScale.z=currentScale.z*3;
			
			qtde++; 
			CreateMesh.CreateCube(" "+this.gameObject.name+ " a:"+building.scaleY,
				currentPosition,
				currentScale,
				parentToObj.transform,
				-building.angle,parentToObj.layer);
		}
	}
}
