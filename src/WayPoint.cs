using UnityEngine;

/// <summary>
/// Marks a point of an NPCPath; its children named WayPoint_1..N carry it.
/// </summary>
public class WayPoint : MonoBehaviour {
}
