// Stand-in for NGUI (UI library): UITexture, a widget that shows a texture.
using UnityEngine;

public class UITexture : MonoBehaviour {
	public Texture mainTexture;
}
