/*
 * Lists which aircraft names a spawn point accepts and whether it is occupied.
 */
using UnityEngine;

public class TerminalSpawnPoint : MonoBehaviour {

    public string[] listOfGrantedsAircrafts;

    public bool occupied;
    
    public TerminalSpawnPoint() {}

}
