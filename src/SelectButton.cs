/*
 * Shows the selection indicator when the button is selected and hides it when deselected.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class SelectButton : MonoBehaviour {
	public GameObject selectionIndicator;

	public void selected () {	
		selectionIndicator.SetActive (true);	
	}	

	public void deselected (){
		selectionIndicator.SetActive (false);	
	}	
}
