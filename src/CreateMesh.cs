/*
 * Builds one building as a textured cube with a set position, randomised height, yaw and random
 * material. The cube's UVs are rewritten so that side textures repeat with height, and its
 * collider is removed. MoveMesh shifts every mesh vertex by one offset.
 */
using UnityEngine;

public class CreateMesh : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	public static void CreateCube(string name,Vector3 currentPosition,Vector3 currentScale,Transform parent,float rotation,int layer){
		
		GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		cube.transform.parent=parent;
		
		cube.name=name;
		 
		cube.transform.position=currentPosition;				
		currentScale.y=currentScale.y*2;
		// Example: a y scale of 50 doubles to 100, then becomes a random value between 99.5 and
		// 101.5.
		currentScale.y=Random.Range(currentScale.y-0.5f,currentScale.y+1.5f);
		cube.transform.localScale=currentScale;
		cube.transform.localEulerAngles= new Vector3(cube.transform.localEulerAngles.x,rotation,cube.transform.localEulerAngles.z);
		// Reads the array that BuildingCreator.Start fills; the integer Random.Range excludes its
		// upper bound, so every index is valid.
		cube.renderer.material = BuildingCreator.listOfMaterialsStatic[Random.Range(0,BuildingCreator.listOfMaterialsStatic.Length)];
		
		 
		
		Vector3 posicao = cube.transform.localPosition; 
		posicao.y+= cube.transform.localScale.y /2; //move pro y
		MeshFilter meshFilter = cube.GetComponent<MeshFilter>();
		Mesh mesh =meshFilter.mesh;
		Vector2[] uv = mesh.uv;
		float sizeUvY=25;
		// Only the UVs use this value: with a height of 100, the faces that use it run v from 0 to
		// -4, repeating the texture every 25 units.
		currentScale.y=currentScale.y /sizeUvY;
		uv[9]=new Vector2(-0.5f,0); uv[8]=new Vector2(0,0); uv[5]=new Vector2(-0.5f,1); uv[4]=new Vector2(0,1); //esquerda
		uv[11]=new Vector2(0.5f,0); uv[10]=new Vector2(0,0); uv[7]=new Vector2(0.5f,-1*currentScale.y); uv[6]=new Vector2(0,-1*currentScale.y); //direita
		uv[23]=new Vector2(0.5f,0); uv[21]=new Vector2(0,0); uv[20]=new Vector2(0.5f,-1*currentScale.y); uv[22]=new Vector2(0,-1*currentScale.y); //baixo
		uv[2]=new Vector2(0.5f,0); uv[3]=new Vector2(0,0); uv[0]=new Vector2(0.5f,-1*currentScale.y); uv[1]=new Vector2(0,-1*currentScale.y); // topo
		uv[19]=new Vector2(0.5f,0); uv[17]=new Vector2(0,0); uv[16]=new Vector2(0.5f,-1*currentScale.y); uv[18]=new Vector2(0,-1*currentScale.y); //frente
		
		mesh.uv=uv;
		
		
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		mesh.Optimize();
		cube.layer=layer;
		MeshRenderer r =cube.GetComponent<MeshRenderer>();
		r.castShadows=true;
		r.receiveShadows=false;
		cube.isStatic=true;
		BoxCollider b = cube.GetComponent<BoxCollider>();
		// Removing the primitive's collider leaves the cube with no physics contact.
		Destroy(b);
		
		
	}
	
	
	
	static void MoveMesh(ref Mesh mesh, Vector3 offset, Matrix4x4 matrix)
	{
		
		Vector3[] vertices = mesh.vertices;
		
		for(int i = 0; i < mesh.vertexCount; i++)
		{
			
			// MultiplyVector ignores the matrix's translation, so only its rotation and scale act
			// on offset.
			vertices[i] += matrix.MultiplyVector(offset);
			
		}
		
		mesh.vertices = vertices;
		
		mesh.RecalculateBounds();
		
	}
	
}
