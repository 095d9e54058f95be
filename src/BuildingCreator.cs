/*
 * Sets up building streaming on a 15 by 15 grid of tiles. Each cell gets five trigger objects, one
 * per building file, and a sphere named AirplaneColisor follows the aircraft so that touching a
 * tile's box loads its buildings. Start publishes the materials statically and builds the
 * triggers; if it had to create the sphere, it then polls every half second for an Aircraft.
 * remakeFileWithHeights loads each file, writes the terrain height under every building into y via
 * getAltura, and saves the file again.
 */
using UnityEngine;
using System.Collections;

public class BuildingCreator : MonoBehaviour {

	public Material[] listOfMaterials;
	public static Material[]  listOfMaterialsStatic;
	string diretorio;
	public Terrain[] terrenos;
	// Use this for initialization
	void Start () {
		// Must run before any tile loads, since every cube picks its material from this static
		// array.
		listOfMaterialsStatic=listOfMaterials;
		createColiders();
		objColisor = GameObject.Find("AirplaneColisor");
		// An existing sphere with this name is reused, and no polling starts.
		if(objColisor == null)
		{
			 objColisor = new GameObject("AirplaneColisor");
			
			InvokeRepeating("findAircraft",0.5f,0.5f);
		}
	}
	
	public float offsetX=-30023;
	public float offsetZ=-30301;
	
	public float colisorRadius=10000;
	void createColiders()
	{
		int terrenoTotal = 15;
		int nrTiles= terrenoTotal*terrenoTotal;
		
		
		for(int ctd=0;ctd < nrTiles ;ctd++)
		{
			
			string[] nameAlti={"OSM/OSM-"+ctd+".xml_00_10.bytes", "OSM/OSM-"+ctd+".xml_10_30.bytes","OSM/OSM-"+ctd+".xml_30_50.bytes","OSM/OSM-"+ctd+".xml_50_70.bytes","OSM/OSM-"+ctd+".xml_70_100.bytes"};
			
			for(int ctdAlti=0;ctdAlti <nameAlti.Length ;ctdAlti++)
			{
				// This makes 1125 tile objects in all: five per cell, differing only in file.
				GameObject gameObj = new GameObject(nameAlti[ctdAlti]);
				gameObj.layer=this.gameObject.layer;
				float largura =3752.7f;//60045.2f/16f;//94.4,8
				float comprimento =3780.7f; // 60485.2
				
				gameObj.transform.localScale = new Vector3(1,1,1);
				gameObj.transform.localEulerAngles = new Vector3(0,0,0);
				// Tiles run down columns. ctd 17 gives column 1 and row 2, so with the default
				// offsets its centre is x = 3752.7 - 30023 + 1876.35 = -24393.95 and z = 7561.4 -
				// 30301 + 1890.35 = -20849.25.
				int column = ctd / 15;
				gameObj.transform.position = new Vector3((largura * column )+ offsetX + (largura/2),
															0,
															(comprimento * ((ctd)%(15)))+ offsetZ +(comprimento/2) 
															);
								
				BuildingColisor buildCol= gameObj.AddComponent<BuildingColisor>();
				buildCol.filename=nameAlti[ctdAlti];
				buildCol.tamanhoBox= new Vector3(largura,1,comprimento);
				buildCol.createBoxColider();
				
			}
		} 
	}
	
	/// <summary>
	/// Remakes the file with heights. Use it if need update some file
	/// </summary>
	public void remakeFileWithHeights()
	{
		int terrenoTotal = 15;
		int nrTiles= terrenoTotal*terrenoTotal;		
		for(int ctd=0;ctd < nrTiles ;ctd++)
		{
			
			string[] nameAlti={"OSM-"+ctd+".xml_00_10.bytes", "OSM-"+ctd+".xml_10_30.bytes","OSM-"+ctd+".xml_30_50.bytes","OSM-"+ctd+".xml_50_70.bytes","OSM-"+ctd+".xml_70_100.bytes"};
			
			for(int ctdAlti=0;ctdAlti <nameAlti.Length ;ctdAlti++)
			{
				GameObject gameObj = new GameObject(nameAlti[ctdAlti]);				
				float largura =3752.7f;//60045.2f/16f;//94.4,8
				float comprimento =3780.7f; // 60485.2
				
				gameObj.transform.localScale = new Vector3(1,1,1);
				gameObj.transform.localEulerAngles = new Vector3(0,0,0);
				int column = ctd / 15;
				gameObj.transform.position = new Vector3((largura * column )+ offsetX + (largura/2),
															0,
															(comprimento * ((ctd)%(15)))+ offsetZ +(comprimento/2) 
															);
								
				BuildingColisor buildCol= gameObj.AddComponent<BuildingColisor>();
				buildCol.filename=nameAlti[ctdAlti];
				buildCol.tamanhoBox= new Vector3(largura,1,comprimento);
				buildCol.createBoxColider();
				
				
				// Reads the file under the OSM/ prefix but saves it below without that prefix.
				FileSerializableManager f = new FileSerializableManager("OSM/"+nameAlti[ctdAlti]);
				ArrayList listOfData = new ArrayList();
				
				if(f.loadFileFromResourses()){
					listOfData = f.listOfData;
					
					GameObject buildings = new GameObject("Buildings: "+nameAlti[ctdAlti]);
					buildings.transform.parent=gameObj.transform;
					
					FileSerializableManager fileSave = new FileSerializableManager(nameAlti[ctdAlti]);
					
					for(int ctdList=0;ctdList < listOfData.Count;ctdList++)
					{
						BuildingPersist building = (BuildingPersist)listOfData[ctdList];
						 
						createObj (null, building, buildings);
						 
					}
					// As in BuildingColisor, this moves the placeholders by the tile centre, so
					// getAltura samples at their world positions.
					buildings.transform.localPosition=Vector3.zero;
					ArrayList newListOfBuildings = new ArrayList();
					
					JunkComponent[] jkcs=buildings.GetComponentsInChildren<JunkComponent>();
					
					for(int ctdChilds=0;ctdChilds < jkcs.Length ;ctdChilds++)
					{
						BuildingPersist build=jkcs[ctdChilds].infosBuilding;
						// Overwrites y with the terrain height beneath the placeholder's world
						// position.
						build.y=getAltura(jkcs[ctdChilds].gameObject);
						newListOfBuildings.Add(build)	;
					}
					
					fileSave.saveFile(newListOfBuildings);
					Destroy(buildings);
					
				}
			}
		} 
		Debug.Log("Terminou");
	}
	
	public void createObj(GameObject obj, BuildingPersist building, GameObject parentToObj){	 
		GameObject gameObj = new GameObject("b");
		gameObj.transform.position = new Vector3(building.x, 0 , building.z);
		gameObj.transform.parent=parentToObj.transform;
		JunkComponent jk =gameObj.AddComponent<JunkComponent>();
		jk.infosBuilding=building;
	}
	
	public float getAltura(GameObject predio)
	{
		float x = predio.transform.position.x;
		float z = predio.transform.position.z;
		float x2 = x + 30000;
		float z2 = z + 30000;
		// Shifting by 30000 and dividing by 15000 picks a terrain cell: x = -20000, z = 10000
		// gives fileX 0 and fileZ 2, so the match text is 0x1. The cast truncates toward zero.
		int fileX=(int) (x2/15000);
		int fileZ=(int) (z2/15000);
		
		 
		
		for(int ctd=0;ctd < terrenos.Length;ctd++)
		{
			string filname = fileX + "x" + (3-fileZ);
			// Takes the first terrain in the array whose name contains that text; if none matches,
			// the method returns 0.
			if(terrenos[ctd].gameObject.name.IndexOf(filname) >= 0)
			{
				
				GameObject gameObj = new GameObject("teste");
				gameObj.transform.position = new Vector3(x,0,z);
				gameObj.transform.parent = terrenos[ctd].transform;
				// The temporary child yields the point in the terrain's local space, and dividing
				// by 15000 maps it onto GetInterpolatedHeight's 0 to 1 range.
				float normalizedX = gameObj.transform.localPosition.x/15000;
				float normalizedY= gameObj.transform.localPosition.z/15000;
				 
				float height = terrenos[ctd].terrainData.GetInterpolatedHeight(normalizedX,normalizedY);
				Destroy(gameObj);
				return height;
			}
		}
		
		return 0;
		
	}
	Aircraft aircraft;
	GameObject objColisor;
	void findAircraft()
	{
		aircraft =FindObjectOfType<Aircraft>() ;
		
		if(aircraft != null)
		{
			objColisor.transform.position=aircraft.transform.position;
			// A trigger sphere of colisorRadius plus a gravity-free Rigidbody lets the tiles'
			// trigger boxes receive OnTriggerEnter from it.
			SphereCollider cols = objColisor.AddComponent<SphereCollider>();
			cols.radius=colisorRadius;			
			cols.isTrigger=true;
			Rigidbody rb =objColisor.AddComponent<Rigidbody>();
			rb.useGravity=false;
			objColisor.layer=this.gameObject.layer;
			CancelInvoke("findAircraft");
			InvokeRepeating("updateColisorPosition",0.5f,0.5f);
		}
	}
	
	void updateColisorPosition()
	{
		objColisor.transform.position=aircraft.transform.position;
	}
}
