/*
 * Opens a pack offer when a locked level is clicked. It shows the pack object for the plane's
 * group, hides the one shown before and fills in the title and price. It then moves rendering from
 * the Aircraft Camera to the popup camera, placed at that camera's exact view. Closing reverses
 * the camera swap and relies on the aircraft camera found during the click.
 */
using UnityEngine;

public class PopUpBuyPackController : MonoBehaviour {
	public Camera popupCamera;	
	public GameObject popUpBuyAircraft;
	public UILabel labelAircraftName;
	public UILabel labelPackName;
	public UILabel labelListOfAircraft;
	public UILabel labelAircraftPrice;
	public UILabel labelPackPrice;
	public GameObject packSmall;
	public GameObject packComercial;
	public GameObject packCargo;
	public GameObject packJet;
	GameObject aircraftCamera;
	GameObject lastPack;

	// Use this for initialization
	void Start () {
	
	}
	
	public void onButtonClosePopUpClicked(){
		//set animation off and animate the camera
		aircraftCamera.GetComponent<Camera>().enabled = true;	
		popupCamera.gameObject.SetActive (false);	
	}

	/// <summary>
	/// Matches store items by name, ignoring case; when several match, the last one's price wins,
	/// and with no match the label keeps its old text.
	/// </summary>
	public void updatePackPrice(string pack){
		if(UnibillController.isBillerReady){		
			for(int i = 0 ; i < Unibiller.AllPurchasableItems.Length; i++){			
				if(Unibiller.AllPurchasableItems[i].name.ToLower().Contains(pack.ToLower())){
					labelPackPrice.text = Unibiller.AllPurchasableItems[i].localizedPriceString;		
				}
			}
		}else{
			labelPackPrice.text = "Buy Pack";
		}
	}


	public void onLockedLevelClicked(MissionPlane missionPlane){
		// Jet planes are offered as the Army pack, so both the title and the price search use
		// Army.
		string group = missionPlane.group == "Jet" ? "Army": missionPlane.group;
		labelPackName.text =  "Full "+group+" Aircraft pack";

		if(lastPack != null){
			lastPack.SetActive (false);		
		}

		if(missionPlane.group == "Small"){
			packSmall.SetActive (true);
			lastPack = packSmall;
			updatePackPrice(group);
		}else if(missionPlane.group ==  "Comercial"){
			packComercial.SetActive (true);
			lastPack = packComercial;		
			updatePackPrice(group);
		}else if(missionPlane.group ==  "Cargo"){
			packCargo.SetActive (true);
			lastPack = packCargo;
			updatePackPrice(group);
		}else if(missionPlane.group ==  "Jet"){
			packJet.SetActive (true);
			lastPack = packJet;
			updatePackPrice(group);
		}

		//animate the camera to
		popupCamera.gameObject.SetActive (true);

		//desable the aircraft camera .. place the a camera
		aircraftCamera = GameObject.Find ("Aircraft Camera");

		//close the actual camera object
		aircraftCamera.GetComponent<Camera>().enabled = false;
		popupCamera.transform.parent = aircraftCamera.transform;
		popupCamera.transform.localPosition = Vector3.zero;
		popupCamera.transform.localRotation = Quaternion.identity;

	}
}
