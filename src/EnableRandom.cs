using UnityEngine;

public class EnableRandom : MonoBehaviour {
	public float time = 1.0f;
	public float randomTime = 2;

	// Use this for initialization
	void Start () {
		// Range(0,10) gives 0 to 9, five of them even, so it starts visible half the time.
		transform.renderer.enabled = Random.Range(0,10)%2 == 0;
		Invoke("enableGameObject",time+randomTime);
	}
	
	void enableGameObject(){
		transform.renderer.enabled = !transform.renderer.enabled;
		// The extra delay is drawn again each time, from 0 to randomTime.
		float delay = Random.Range(0,randomTime);
		Invoke("enableGameObject",time+delay);   
	}
}
