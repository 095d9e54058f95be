/*
 * Reads <aircraft>/<aircraft>-Textures.txt under StreamingAssets as semicolon-separated triples
 * and rebuilds the static listOfLivery. Each livery's icon and aircraft textures download
 * asynchronously from <aircraft>/Icons. Start loads "C172". LoadIcons needs Awake to have set
 * instace first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;

 public class LiveryController : MonoBehaviour {

    public LiveryAircraft[] listOfLiveryAircraft;

    static LiveryController instace;
    public static Livery[] listOfLivery;

    private int FIELDS_LINE_COUNT = 3;
    public Material material;

    string textfileContent;


    void Awake() {
        instace = this;
    }

    // Use this for initialization
    void Start() {
        LoadIcons("C172");
    }

    private IEnumerator LoadTexture(string texturePath, string textureName, Texture2D texture2D) {
        string path = "file://" + Application.streamingAssetsPath + "/" + texturePath + "/" + textureName;
        WWW data = new WWW(path);
        yield return data;
        if (string.IsNullOrEmpty(data.error)) {
            data.LoadImageIntoTexture(texture2D);
        }
    }

    public static void LoadTexture() {

    }

    private IEnumerator LoadTextFile(string aircraftName, string filePath) {
        textfileContent = null;

        if (filePath.Contains("://")) {
            WWW www = new WWW(filePath);
            yield return www;
            textfileContent = www.text;
        } else {
            textfileContent = System.IO.File.ReadAllText(filePath);
        }

        if (textfileContent != null) {

            // The content is not trimmed, so any trailing newline stays inside the last field.
            string[] fields = textfileContent.Split(';');

            int liveryCount = fields.Length / FIELDS_LINE_COUNT;
            listOfLivery = null;
            listOfLivery = new Livery[liveryCount];

            int indexOfLivery = 0;
            // i advances by three at the end of each pass, and leftover fields that don't form a
            // full triple are ignored.
            for (int i = 0; i + FIELDS_LINE_COUNT <= fields.Length;) {
                Livery livery = new Livery();

                // Each record puts a new texture on the shared material, so after the loop the
                // material shows the last record's icon.
                material.mainTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                material.mainTexture.anisoLevel = 9;
                material.mainTexture.filterMode = FilterMode.Trilinear;
                material.mainTexture.wrapMode = TextureWrapMode.Clamp;
                livery.iconTexture = (Texture2D)material.mainTexture;

                livery.aircraftTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);

                StartCoroutine(LoadTexture(aircraftName + "/" + "Icons", fields[i], livery.iconTexture));
                StartCoroutine(LoadTexture(aircraftName + "/" + "Icons", fields[i + 1], livery.aircraftTexture));

                // The third field of each record is stored as aircraftName.
                livery.aircraftName = fields[i + 2];
                listOfLivery[indexOfLivery] = livery;

                indexOfLivery++;
                i += FIELDS_LINE_COUNT;
            }
        }
    }

    public static void LoadIcons(string aircraftName) {

        string textfileName = aircraftName + "/" + aircraftName + "-" + "Textures.txt";
        textfileName = Path.Combine(Application.streamingAssetsPath, textfileName);
        instace.StartCoroutine(instace.LoadTextFile(aircraftName, textfileName));
    }	
}
