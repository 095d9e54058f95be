/*
 * Holds the popup and close button references; both handlers do nothing.
 */
using UnityEngine;

public class PopUpBuyMoreMoneyController : MonoBehaviour {
	public GameObject popUpBuyMoreMoney;	
	public GameObject buttonClose;	

	// Use this for initialization
	void Start () {}	
	
	public void onButtonClosePopUpClicked () {}
}
