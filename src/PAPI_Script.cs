/*
 * Every 0.2 seconds, sets the four lamps L0 to L3 red or white from the angle at which the
 * aircraft is seen relative to this object's up and forward axes. It also hides the lamps when the
 * aircraft is near the ground and shrinks them as it comes within 800 units. The Aircraft is found
 * lazily, on the first tick where none is held.
 */
using UnityEngine;

public class PAPI_Script : MonoBehaviour {

	private Aircraft aircraft;
	public GameObject L0, L1, L2, L3;
	public Material materialWhite, materialRed;
	/// <summary>
	/// Full lamp scale, read once from L0's x scale in Start and applied uniformly to all four
	/// lamps at 800 units or more.
	/// </summary>
	private float sMax;

	// Use this for initialization
	void Start () {
		sMax = L0.transform.localScale.x;
		// The first check runs after 0.2 seconds.
		InvokeRepeating("PAPIManager", 0.2f, 0.2f);
	}
	
	void PAPIManager(){
		// While no Aircraft is held, or after it is destroyed, a tick only searches for one, so
		// lamps first update on the following tick.
		if(aircraft){
			// direcao points from the aircraft to this object, so an aircraft above it gives
			// angleUp over 90 degrees.
			Vector3 direcao = gameObject.transform.position - aircraft.transform.position;
			float angleUp = Vector3.Angle(direcao, transform.up);
			float angleForward = Vector3.Angle(direcao, transform.forward);
			float distancia = Vector3.Distance(gameObject.transform.position, aircraft.transform.position);

			// Beyond this distance the lamps keep whatever materials, visibility and scale the
			// last nearer tick left.
			if(distancia > 10000){	//para maior performance, avioes localizados a mais de 10km n√£o influenciam nas PAPIs
				return;
			}

			// Example: angleUp 96 gives diferenca 3, the under-7 band, so L0 and L1 are white and
			// L2 and L3 red; a higher aircraft shows more white lamps.
			float diferenca = (angleUp - 93);

			// More than 20 degrees off the forward axis, all lamps show white regardless of
			// height.
			if(angleForward > 20){
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialWhite;
				L2.renderer.material = materialWhite;
				L3.renderer.material = materialWhite;
			}else if(diferenca < 0){
				L0.renderer.material = materialRed;
				L1.renderer.material = materialRed;
				L2.renderer.material = materialRed;
				L3.renderer.material = materialRed;			
			}else if(diferenca < 2){
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialRed;
				L2.renderer.material = materialRed;
				L3.renderer.material = materialRed;
			}else if(diferenca < 7){
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialWhite;
				L2.renderer.material = materialRed;
				L3.renderer.material = materialRed;
			}else if(diferenca < 10){
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialWhite;
				L2.renderer.material = materialWhite;
				L3.renderer.material = materialRed;
			}else{
				L0.renderer.material = materialWhite;
				L1.renderer.material = materialWhite;
				L2.renderer.material = materialWhite;
				L3.renderer.material = materialWhite;
			}

			// Below a world height of 2 the lamps are deactivated, so the materials chosen above
			// are not seen.
			if(aircraft.transform.position.y < 2)
			{
				L0.SetActive(false);
				L1.SetActive(false);
				L2.SetActive(false);
				L3.SetActive(false);
			} else {
				L0.SetActive(true);
				L1.SetActive(true);
				L2.SetActive(true);
				L3.SetActive(true);

				//controle da visibilidade das luzes (lentes das luzes)
				if(distancia < 800){
					// Scale grows linearly from 2 at distance 0 to sMax at 800; for example, sMax
					// 10 at distance 400 gives 0.5*(10-2)+2 = 6.
					float minS = 2;
					float s = distancia/(800) ;
					s = s*(sMax - minS)+minS;
					L0.transform.localScale = new Vector3(s, s, s);
					L1.transform.localScale = new Vector3(s, s, s);
					L2.transform.localScale = new Vector3(s, s, s);
					L3.transform.localScale = new Vector3(s, s, s);
				}else{
					L0.transform.localScale = new Vector3(sMax, sMax, sMax);
					L1.transform.localScale = new Vector3(sMax, sMax, sMax);
					L2.transform.localScale = new Vector3(sMax, sMax, sMax);
					L3.transform.localScale = new Vector3(sMax, sMax, sMax);
				}
			}
		}else{
			aircraft = FindObjectOfType<Aircraft>();
		}
	}
}
