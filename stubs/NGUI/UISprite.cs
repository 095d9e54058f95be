// Stand-in for NGUI (UI library): UISprite, a widget that shows a sprite of an atlas by name.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName = "";
	public float alpha = 1f;
}
