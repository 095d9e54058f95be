/*
 * A serializable holder for a list of aircraft prefab names, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuGroup
{
	public string[] listOfPrefabNames;
}
