// Stand-in for NGUI (UI library): UIGrid, lays its active children out in cells, in child order (NGUI's unsorted grid).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Start() {
		Reposition();
	}

	// One line of cells, in child order, skipping inactive children; each keeps its depth (z).
	public void Reposition() {
		List<Transform> list = new List<Transform>();
		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf) {
				list.Add(child);
			}
		}

		for (int i = 0; i < list.Count; i++) {
			float depth = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * i, 0f, depth) : new Vector3(0f, -cellHeight * i, depth);
		}
	}
}
