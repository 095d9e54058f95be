/*
 * Serializable pairing of a material with one of four queue levels.
 */
using UnityEngine;

[System.Serializable]
public class MaterialQueuer
{
	public Material material;
	public enum QueueLevel
	{
		terrain = 1001,
		road= 2002,
		road_line = 3003,
		top = 4100
	};
	public QueueLevel queueLevel;
}
