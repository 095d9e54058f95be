/*
 * Serializable aircraft option: prefab name, resources flag, and label, livery icon and texture
 * lists.
 */
using UnityEngine;

[System.Serializable]
public class CustomAircraft {
    public string prefabName;
    public bool fromResources;
    public string[] listOfLabels;
    public string[] listOfLiveryIcons;
    public string[] listOfLiveryTexture;
}
