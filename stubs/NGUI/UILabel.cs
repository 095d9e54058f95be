// Stand-in for NGUI (UI library): UILabel, a widget that shows a text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}
