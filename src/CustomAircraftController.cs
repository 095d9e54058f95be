/*
 * Builds a catalogue of custom aircraft and their liveries from text files, swaps an aircraft
 * material's main texture to a chosen livery, and remembers that choice in PlayerPrefs. The
 * aircraft list is a semicolon-separated set of names, and each aircraft has its own
 * semicolon-separated file of icon, texture and label triples. Start reads both from Resources in
 * order, because the livery pass walks the list that the first pass fills. The StreamingAssets
 * coroutines do the same work from disk or a URL and load textures asynchronously. Every static
 * method goes through the instance set in Awake.
 */
using UnityEngine;
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class CustomAircraftController : MonoBehaviour {

    /// <summary>
    /// Materials are matched to an aircraft by a substring of the material name, and the first
    /// match in array order wins.
    /// </summary>
    public Material[] listOfAircraftMaterial;

    /// <summary>
    /// Holds CustomAircraft objects. Both list loaders append to it, so running a loader twice
    /// duplicates entries.
    /// </summary>
    public ArrayList listOfCustomAircraft = new ArrayList();
    /// <summary>
    /// Replaced as a whole by each CreateTextureBuffer call.
    /// </summary>
    private Texture2D[] listOfIconTexture;

    private string rootDirectory;
    private static string ROOT_DIRECTORY = "AircraftTextures";
    private static string AIRCRAFT_LIST = "AircraftList.txt";
    private static string ICONS_FOLDER = "Icons";
    /// <summary>
    /// AIRCRAFT_NAME is replaced by the prefab name, so "C172" gives "C172-Textures.txt".
    /// </summary>
    private static string TEXTFILE_MASK = "AIRCRAFT_NAME-Textures.txt";
    /// <summary>
    /// PlayerPrefs key prefix; the full key is this value followed by the prefab name.
    /// </summary>
    private static string SAVED_TEXTURE = "SAVED_TEXTURE";
    /// <summary>
    /// Each livery record takes three consecutive fields: icon, texture, label.
    /// </summary>
    private static int TEXTFILE_FIELDS_ROW_COUNT = 3;

    /// <summary>
    /// Assigned in Awake; the static methods dereference it, so they need Awake to have run.
    /// </summary>
    private static CustomAircraftController instance;

    void Awake() {
        // Keeps the loaded catalogue and the instance alive across scene loads.
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    // Use this for initialization
    void Start() {
        // The aircraft list must be loaded first, because the livery pass iterates
        // listOfCustomAircraft.
        LoadAircraftListFromResources();
        LoadTextfileInfoFromResources();
    }

    private void StartCoroutineLoadTextfileInfoFromStreamingAssets() {
        StartCoroutine(LoadTextfileInfoFromStreamingAssets());
    }

    public static ArrayList GetListOfCustomAircrafts() {
        return instance.listOfCustomAircraft;
    }

    /// <summary>
    /// Creates bufferSize 1x1 placeholder textures with shared sampling settings, meant to be
    /// filled later by image loads, and returns the new array.
    /// </summary>
    public static Texture2D[] CreateTextureBuffer(int bufferSize) {
        instance.listOfIconTexture = null;
        instance.listOfIconTexture = new Texture2D[bufferSize];

        for (int i = 0; i < instance.listOfIconTexture.Length; i++) {
            Texture2D texture2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            texture2D.anisoLevel = 9;
            texture2D.filterMode = FilterMode.Trilinear;
            texture2D.wrapMode = TextureWrapMode.Clamp;
            instance.listOfIconTexture[i] = texture2D;
        }

        return instance.listOfIconTexture;
    }

    /// <summary>
    /// Linear search by exact prefab name; returns the first match, or null if there is none.
    /// </summary>
    public static CustomAircraft GetCustomAircraft(string prefabName) {
        foreach (CustomAircraft customAircraft in instance.listOfCustomAircraft) {
            if (customAircraft.prefabName == prefabName) {
                return customAircraft;
            }
        }
        return null;
    }

    private Material GetAircraftMaterial(string prefabName) {
        foreach (Material currentMaterial in listOfAircraftMaterial) {
            // Substring test: for prefabName "C172", a material named "C172_Body" matches, and so
            // would any earlier material whose name contains "C172".
            if (currentMaterial.name.Contains(prefabName)) {
                return currentMaterial;
            }
        }
        return null;
    }

    /// <summary>
    /// Saves the index before applying it. Resources liveries are set synchronously; streaming
    /// liveries get a fresh placeholder at once, which is filled when the download coroutine
    /// finishes.
    /// </summary>
    public static void ChangeAircraftTexture(string prefabName, int indexOfTexture) {
        Material aircraftMaterial = instance.GetAircraftMaterial(prefabName);
        CustomAircraft customAircraft = GetCustomAircraft(prefabName);
        if (aircraftMaterial) {
            SaveCurrentAircraftTexture(prefabName, indexOfTexture);
            if (customAircraft.fromResources) {
                // Below quality level 2 the material is also switched to the mobile diffuse shader
                // before the texture is set.
                if (AutoQuality.qualityLevel < 2) {
                    aircraftMaterial.shader = Shader.Find("Mobile/Diffuse");
                }
                aircraftMaterial.mainTexture = GetTexture(customAircraft.listOfLiveryTexture[indexOfTexture]);
            } else {
                Texture2D texture2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                texture2D.anisoLevel = 9;
                texture2D.filterMode = FilterMode.Trilinear;
                texture2D.wrapMode = TextureWrapMode.Clamp;
                GetTexture(texture2D, customAircraft.listOfLiveryTexture[indexOfTexture]);
                aircraftMaterial.mainTexture = texture2D;
            }
        } else {
            Debug.LogError("No material found for aircraft " + prefabName);
        }
    }

    /// <summary>
    /// Sets rootDirectory, which LoadTextfileInfoFromStreamingAssets later relies on. It reads the
    /// list, appends non-resource entries, then calls SendMessage with callbackTargetFucntion on
    /// callbackTarget once the list is built.
    /// </summary>
    private IEnumerator LoadAircraftListFromStreamingAssets(GameObject callbackTarget, string callbackTargetFucntion) {

        rootDirectory = Path.Combine(Application.streamingAssetsPath, ROOT_DIRECTORY);

        string textfilePath = Path.Combine(rootDirectory, AIRCRAFT_LIST);
        Debug.Log("textfilePath: " + textfilePath);

        string textfileContent;

        // A path containing "://" cannot be read with File, so it is fetched through WWW and the
        // coroutine yields until the download completes.
        if (textfilePath.Contains("://")) {
            WWW www = new WWW(textfilePath);
            yield return www;
            textfileContent = www.text;
        } else {
            textfileContent = System.IO.File.ReadAllText(textfilePath);
        }

        if (textfileContent != null) {
            // "C172; B737;" splits into "C172", " B737" and "". The empty piece is skipped and the
            // other names are trimmed.
            string[] listDirectoryInfo = textfileContent.Trim().Split(';');

            foreach (string directoryName in listDirectoryInfo) {
                if (directoryName.Trim().Length > 0) {
                    CustomAircraft customAircraft = new CustomAircraft();
                    customAircraft.fromResources = false;
                    customAircraft.prefabName = directoryName.Trim();
                    listOfCustomAircraft.Add(customAircraft);
                }
            }

            callbackTarget.SendMessage(callbackTargetFucntion);
        } else {
            Debug.LogError("Aircraft list not found at: " + textfilePath);
        }
    }

    private void LoadAircraftListFromResources() {
        // Resources.Load paths omit the extension, giving "AircraftTextures/AircraftList".
        string realPath = ROOT_DIRECTORY + "/" + AIRCRAFT_LIST.Replace(".txt", string.Empty);
        TextAsset textFile = (TextAsset)Resources.Load(realPath, typeof(TextAsset));

        if (textFile != null) {
            string[] listDirectoryInfo = textFile.text.Trim().Split(';');
            foreach (string directoryName in listDirectoryInfo) {
                if (directoryName.Trim().Length > 0) {
                    CustomAircraft customAircraft = new CustomAircraft();
                    customAircraft.fromResources = true;
                    customAircraft.prefabName = directoryName.Trim();
                    listOfCustomAircraft.Add(customAircraft);
                }
            }
        } else {
            Debug.LogError("Aircraft list not found at: " + realPath);
        }
    }

    /// <summary>
    /// Strips ".png" because Resources paths have no extension. The result is null, with an error
    /// logged, if nothing is found.
    /// </summary>
    public static Texture2D GetTexture(string texturePath) {
        texturePath = texturePath.Replace(".png", string.Empty);
        return instance.LoadTextureFromResource(texturePath);
    }

    /// <summary>
    /// Returns immediately; the passed texture is filled only when the coroutine finishes.
    /// </summary>
    public static void GetTexture(Texture2D texture2D, string texturePath) {
        instance.StartCoroutine(instance.LoadTextureFromStreamingAssets(texture2D, texturePath));
    }

    private Texture2D LoadTextureFromResource(string texturePath) {
        Texture2D texture2D = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));

        if (texture2D != null) {
            return texture2D;
        }

        Debug.LogError("Image not found: " + texturePath);
        return null;
    }

    private IEnumerator LoadTextureFromStreamingAssets(Texture2D texture2D, string texturePath) {
        WWW data = new WWW(texturePath);
        yield return data;
        // On error the texture is left as it was, for example a 1x1 placeholder.
        if (String.IsNullOrEmpty(data.error)) {
            data.LoadImageIntoTexture(texture2D);
        } else {
            Debug.LogError(data.error);
        }
    }

    /// <summary>
    /// For each aircraft, loads AircraftTextures/&lt;name&gt;/&lt;name&gt;-Textures from Resources.
    /// An aircraft without that file keeps its livery arrays unset.
    /// </summary>
    private void LoadTextfileInfoFromResources() {
        foreach (CustomAircraft customAircraft in listOfCustomAircraft) {
            string aircraftDirectory = Path.Combine(ROOT_DIRECTORY, customAircraft.prefabName);

            string textfileName = TEXTFILE_MASK.Replace("AIRCRAFT_NAME", customAircraft.prefabName);
            textfileName = textfileName.Replace(".txt", string.Empty);
            string realPath = Path.Combine(aircraftDirectory, textfileName);

            TextAsset textFile = (TextAsset)Resources.Load(realPath, typeof(TextAsset));

            if (textFile != null) {
                string[] listOfData = textFile.text.Trim().Split(';');

                // Integer division drops an incomplete trailing record: 7 fields give 2 records,
                // and field 6 is ignored, matching the loop bound.
                int recordCount = listOfData.Length / TEXTFILE_FIELDS_ROW_COUNT;
                customAircraft.listOfLabels = new string[recordCount];
                customAircraft.listOfLiveryIcons = new string[recordCount];
                customAircraft.listOfLiveryTexture = new string[recordCount];

                int indexOfRecord = 0;
                for (int i = 0; i + TEXTFILE_FIELDS_ROW_COUNT <= listOfData.Length; i += TEXTFILE_FIELDS_ROW_COUNT) {
                    // Field order within a record is icon at i, texture at i+1 and label at i+2.
                    customAircraft.listOfLabels[indexOfRecord] = listOfData[i + 2].Trim();
                    customAircraft.listOfLiveryTexture[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i + 1].Trim());

                    customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(aircraftDirectory, ICONS_FOLDER);
                    // Icon paths become AircraftTextures/<name>/Icons/<icon without .png>, ready
                    // for Resources.Load.
                    customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(customAircraft.listOfLiveryIcons[indexOfRecord], listOfData[i].Trim().Replace(".png", string.Empty));

                    indexOfRecord++;
                }
            }
        }
    }

    /// <summary>
    /// Streaming counterpart of the Resources livery pass; it needs rootDirectory set by
    /// LoadAircraftListFromStreamingAssets. URL reads yield once per aircraft, so the files are
    /// read one after another.
    /// </summary>
    private IEnumerator LoadTextfileInfoFromStreamingAssets() {
        foreach (CustomAircraft customAircraft in listOfCustomAircraft) {
            string aircraftDirectory = Path.Combine(rootDirectory, customAircraft.prefabName);

            string textfileName = TEXTFILE_MASK.Replace("AIRCRAFT_NAME", customAircraft.prefabName);
            string textfilePath = Path.Combine(aircraftDirectory, textfileName);

            string textfileContent;

            if (textfilePath.Contains("://")) {
                WWW www = new WWW(textfilePath);
                yield return www;
                textfileContent = www.text;
            } else {
                textfileContent = System.IO.File.ReadAllText(textfilePath);
            }

            if (textfileContent != null) {
                string[] listOfData = textfileContent.Trim().Split(';');

                int recordCount = listOfData.Length / TEXTFILE_FIELDS_ROW_COUNT;
                customAircraft.listOfLabels = new string[recordCount];
                customAircraft.listOfLiveryIcons = new string[recordCount];
                customAircraft.listOfLiveryTexture = new string[recordCount];

                int indexOfRecord = 0;
                for (int i = 0; i + TEXTFILE_FIELDS_ROW_COUNT <= listOfData.Length; i += TEXTFILE_FIELDS_ROW_COUNT) {
                    customAircraft.listOfLabels[indexOfRecord] = listOfData[i + 2].Trim();

                    if (Application.platform == RuntimePlatform.IPhonePlayer) {
                        customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i].Trim());
                        Debug.Log("Icon: " + customAircraft.listOfLiveryIcons[indexOfRecord]);
                        customAircraft.listOfLiveryTexture[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i + 1].Trim());
                        Debug.Log("Texture: " + customAircraft.listOfLiveryTexture[indexOfRecord]);
                    } else {
                        customAircraft.listOfLiveryIcons[indexOfRecord] = "file://" + Application.streamingAssetsPath + "/" + ROOT_DIRECTORY + "/" + customAircraft.prefabName + "/" + listOfData[i].Trim();
                        customAircraft.listOfLiveryTexture[indexOfRecord] = "file://" + Application.streamingAssetsPath + "/" + ROOT_DIRECTORY + "/" + customAircraft.prefabName + "/" + listOfData[i + 1].Trim();
                    }

                    indexOfRecord++;
                }
            }
        }
    }

    private static void SaveCurrentAircraftTexture(string prefabName, int indexOfTexture) {
        // Stores index + 1 so that 0, which GetInt returns for a missing key, means that nothing
        // was saved; index 0 is stored as 1.
        PlayerPrefs.SetInt(SAVED_TEXTURE + prefabName, indexOfTexture + 1);
    }

    /// <summary>
    /// Reapplies saved choices: a stored 3 calls ChangeAircraftTexture with index 2. The livery
    /// lists must already be loaded.
    /// </summary>
    public static void RestoreSavedAircraftsTexture() {
        foreach (CustomAircraft customAircraft in instance.listOfCustomAircraft) {
            int lastLineryIndex = PlayerPrefs.GetInt(SAVED_TEXTURE + customAircraft.prefabName);
            if (lastLineryIndex > 0) {
                ChangeAircraftTexture(customAircraft.prefabName, lastLineryIndex - 1);
            }
        }
    }
}
