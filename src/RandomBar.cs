/*
 * Once a second, after a one-second delay, sets the scale to its starting value plus scaleAxis
 * times a random amount.
 */
using UnityEngine;

public class RandomBar : MonoBehaviour {
	public float time = 1.0f;
	public float maxScale = 1;
	public Vector3 scaleAxis;
	private Vector3 scaleInicial;
	private Vector3 newScale;

	void Start () {
		scaleInicial = transform.localScale;
		newScale = scaleInicial;
		InvokeRepeating("scaleRandomico",1.0f,1);
	}
	
	void scaleRandomico()
	{
		float newValue = Random.Range(0f,10f)*maxScale;

		// newValue/10 lies between 0 and maxScale, so maxScale 1 and scaleAxis (0,2,0) add between
		// 0 and 2 on y.
		newScale.x = scaleInicial.x + (scaleAxis.x * (newValue/10));
		newScale.y = scaleInicial.y + (scaleAxis.y * (newValue/10));
		newScale.z = scaleInicial.z + (scaleAxis.z * (newValue/10));

		transform.localScale = newScale;
	}
}
