/*
 * Replaces each placeholder in terrains with a copy of the TerrainRaw/Mobile resource of the same
 * name. The first copy comes after half a second and the rest follow one every quarter second.
 */
using System;
using UnityEngine;

public class TerrainStarter : MonoBehaviour {

    public GameObject[] terrains;

    int pos;

    void Start() {
        Invoke("StartNextTerrain", 0.5f);
    }

    void StartNextTerrain() {

        // pos starts at 0 and goes up once per call; an empty array makes this index throw.
        GameObject currentTerrain = terrains[pos];

        string terrainPath = "TerrainRaw/Mobile/" + currentTerrain.name;

        Debug.Log(terrainPath);

        GameObject terrain = (GameObject)Instantiate(Resources.Load(terrainPath, typeof(GameObject)));
        terrain.transform.parent = currentTerrain.transform.parent;
        terrain.transform.localPosition = currentTerrain.transform.localPosition;
        terrain.transform.localScale = Vector3.one;
        terrain.transform.eulerAngles = new Vector3(0, 180, 0);

        pos ++;
        System.GC.Collect();

        // The next call is scheduled only while placeholders remain, so the chain stops after the
        // last one.
        if(pos < terrains.Length) {
            Invoke("StartNextTerrain", 0.25f);
        }
    }
}
