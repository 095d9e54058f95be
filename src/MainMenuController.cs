/*
 * Runs the main menu where the player picks an aircraft, its livery and a mission, and buys or
 * starts a flight. Start builds the main bar from the inspector list, restores the last aircraft
 * from PlayerPrefs, and schedules centering, cameras and ads. Picking an aircraft or livery goes
 * through a screen fade: the choice is stored in a field, and the fade callback applies it.
 * Selection state lives in PlayerPrefs under the key names below. The static accessors go through
 * the instance set in Awake.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour 
{	
	/// <summary>
	/// Decides how OnMainBarButtonClicked routes a click and whether SetupButton shows the buy
	/// mark.
	/// </summary>
	public enum ButtonType {
		restore_purchase,
		remove_ads,
		pack,
		aircraft,
		mission,
	}

	/// <summary>
	/// Applied to Time.timeScale in Awake, so the menu runs at normal speed whatever the previous
	/// scene left behind.
	/// </summary>
	public static int MENU_TIMESCALE = 1;
	public static string MISSION_INDEX = "MISSION_INDEX";
	
	public static string SPRITE_ICON = "Icon";
	/// <summary>
	/// Main bar icon sprites are named by this prefix plus the button name, for example "icon_" +
	/// "removeads".
	/// </summary>
	public static string ICON_PREFIX = "icon_";

	public static string BUTTON_BUY = "LabelPrice";
	public static string LABEL_PRICE = "BUTTON_BUY";
	public static string SELECTED_OVERLAY = "SpriteSelected";
	public static string BUTTON_RESTORE_PURCHASES = "RestorePurchases";
	public static string BUTTON_REMOVE_ADS = "removeads";
	public static string AIRCRAFT_BUTTONS = "AIRCRAFT_BUTTONS";

	public static string CURRENT_MISSION = "CURRENT_MISSION";
	public static string LAST_SELECTED_AIRCRAFT = "LAST_SELECTED_AIRCRAFT";
	public static string LAST_SELECTED_LIVERY = "LAST_SELECTED_LIVERY";

	/// <summary>
	/// Names of child objects inside each mission button prefab, looked up with FindChild in
	/// SetupMissionButton.
	/// </summary>
	public static string MISSION_LABEL_HOUR =			"LabelHour";
	public static string MISSION_LABEL_FLIGHT =			"LabelFlight";
	public static string MISSION_LABEL_FROM  = 			"LabelFrom";
	public static string MISSION_LABEL_TO    = 			"LabelTo";
	public static string MISSION_ICON_LOCKER = 			"Locker";
	public static string MISSION_SELECTION_MARK  = 		"SpriteSelected";
	
	/// <summary>
	/// Holds the Mission objects of the shown aircraft in load order, so index n matches the
	/// mission grid child n and the id prefab_n.
	/// </summary>
	private ArrayList arrayOfMissions = new ArrayList();

	[HideInInspector]
	public AircraftList aircraftList;

	public GameObject buttonMoreGas;
	public UISprite fuelIndicator;
	public Transform spawnPointsContainer;
	public string[] listOfMainBarItemOrganization;
	public GameObject prefabMainBarButton;
	public GameObject prefabLiveryBarButton;
	public GameObject prefabListOfMissionsButton;
	public GameObject buttonFlyNow;
	public GameObject buttonBuyNow;
	public GameObject buttonQuit;
	public UILabel lableAircraftName;
	public UIGrid mainBarGrid;
	public UIGrid liveryBarGrid;
	public UIGrid missionsGrid;

	public CameraAnimationPlayer cameraAnimationPlayer;
	
	[HideInInspector]
	public TerminalSpawnController terminalSpawnController;

	/// <summary>
	/// Set in Awake and used by every static member, so those members need this component to have
	/// woken first.
	/// </summary>
	private static MainMenuController instance;
	/// <summary>
	/// Overlay of the main bar button that is highlighted now, hidden again when another button is
	/// picked.
	/// </summary>
	private UISprite lastSelectedOverlay;
	/// <summary>
	/// Set by LoadLiveryButtons and consumed by the next LateUpdate, which repositions the livery
	/// grid once.
	/// </summary>
	private bool resetGridObjectPosition;
	private bool mainBarStartPositionSet;
	/// <summary>
	/// Pending selections kept across a screen fade, read by the fade callbacks.
	/// </summary>
	private string nextPrefabName;
	private string[] nextLiveryInfo;
	private bool camerasAtivated;
	private AircraftMainMenuGroupManager aircraftMainMenuGroupManager;

	private void Awake()
	{
		instance = this;
		Time.timeScale = MENU_TIMESCALE;
	}
	
	private void Start () 
	{
		ScreenFade.SetDepth (100);

		if (DevicePlatform.IsMobile())
		{
			buttonQuit.SetActive(false);
		}
		
		// aircraft main menu group manager
		aircraftMainMenuGroupManager = gameObject.GetComponent<AircraftMainMenuGroupManager>();
		
		// aircraft list
		aircraftList = gameObject.AddComponent<AircraftList>();
		// The aircraft list must be loaded before CreateNGUI, which makes one button per terminal
		// aircraft.
		aircraftList.LoadAircrafts();
		gameObject.AddComponent<TriggerListener>();
		
		// terminal spawn controller
		terminalSpawnController = gameObject.AddComponent<TerminalSpawnController>();

		// NGUI
		CreateNGUI();

		string prefabName = GetLastSelectedAircraft();
		// The first selection uses a fade out instead of a fade, and it saves the aircraft again
		// once applied.
		PrepareToSelectAircraft(prefabName, true);

		UpdateProductsStatus();
		UpdateFuelIndicator();

		// Both run a second later, after the grid and the selected aircraft have been set up.
		Invoke("SetMainBarStartPosition", 1f);
		Invoke("ActivateCamera", 1f);

		Invoke ("ShowAds", 5f);
	}

	private void ShowAds()
	{
		AdController.ShowBanner();
		AdController.ShowInterstitial();
	}

	public static void UpdateFuelIndicator()
	{
		// Two-digit sprite names: a balance of 5 gives "Fuel_05", and 12 gives "Fuel_12".
		int fuelAmount = (int)Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS);
		string spriteName = "Fuel_" + (fuelAmount < 10 ? "0" + fuelAmount : "" + fuelAmount);
		instance.fuelIndicator.spriteName = spriteName;
	}

	private void ActivateCamera()
	{
		GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
		GameObject.Find("UI Root Camera").GetComponent<Camera>().enabled = true;
	}

	private void SetMainBarStartPosition()
	{
		string prefabName = GetLastSelectedAircraft();
		
		foreach (Transform child in mainBarGrid.transform)
		{
			// The button for the saved aircraft is centered by sending OnClick to its
			// UICenterOnClick, with the UIButton disabled while the message is sent, then its
			// overlay is marked as the current selection.
			if (child.name == prefabName)
			{
				UIButton uibutton = child.gameObject.GetComponent<UIButton>();
				uibutton.isEnabled = false;
				
				UICenterOnClick uiclick = child.gameObject.GetComponent<UICenterOnClick>();
				uiclick.SendMessage("OnClick");

				uibutton.isEnabled = true;
	
				lastSelectedOverlay = child.FindChild(MainMenuController.SELECTED_OVERLAY).GetComponent<UISprite>();
				lastSelectedOverlay.enabled = true;
				break;
			}
		}
	}

	private string GetLastSelectedAircraft()
	{
		string prefabName = PlayerPrefs.GetString(LAST_SELECTED_AIRCRAFT);
		
		// A missing key gives an empty string, which falls back to AircraftInfo.C172.
		if (prefabName == null || prefabName == string.Empty)
		{
			return AircraftInfo.C172;
		}
		
		return prefabName;	
	}

	private string GetLastSelectedLivery (string prefabName)
	{
		// Livery choice is stored per aircraft, under LAST_SELECTED_LIVERY followed by the prefab
		// name, and defaults to index "0".
		string index = PlayerPrefs.GetString(LAST_SELECTED_LIVERY + prefabName);
		
		if (index == null || index == string.Empty)
		{
			return "0";
		}
		
		return index;	
	}
	
	private void SaveSelectedAircraft(string prefabName)
	{
		PlayerPrefs.SetString(LAST_SELECTED_AIRCRAFT, prefabName);
	}

	private void Update () 
	{
		// Clears any audio pause every frame while the menu is open.
		if(AudioListener.pause)
		{
			AudioListener.pause = false; 
		}
	}
	
	
	private void LateUpdate()
	{
		// Runs after the frame's Update calls, so buttons activated in LoadLiveryButtons are in
		// place before the grid lays them out.
		if (resetGridObjectPosition)
		{
			resetGridObjectPosition = false;
			liveryBarGrid.Reposition();
		}
	}

	private GameObject SetupButton(string buttonName, ButtonType buttonType)
	{
		GameObject newButton = (GameObject)GameObject.Instantiate(prefabMainBarButton, Vector3.zero, Quaternion.identity);

		// The restore button shows neither mark. Every other button starts with the buy mark, and
		// UpdateProductsStatus switches owned ones later.
		if (buttonType == ButtonType.restore_purchase)
		{
			newButton.transform.FindChild("SpriteBuy").GetComponent<UISprite>().enabled = false;;
			newButton.transform.FindChild("SpriteOwned").GetComponent<UISprite>().enabled = false;
		}
		else
		{
			newButton.transform.FindChild("SpriteBuy").GetComponent<UISprite>().enabled = true;
			newButton.transform.FindChild("SpriteOwned").GetComponent<UISprite>().enabled = false;
		}
		
		// The name doubles as the product id for purchases and ownership checks.
		newButton.name = buttonName;
		
		newButton.GetComponent<UISprite>().spriteName = ICON_PREFIX + newButton.name;
		newButton.GetComponent<NGUIButtonListener>().target = gameObject;
		newButton.GetComponent<NGUIButtonListener>().functionTarget = "OnMainBarButtonClicked";
		newButton.GetComponent<NGUIButtonListener>().buttonType = buttonType;
		
		// Scale is reset to one after parenting to the grid.
		newButton.transform.parent= mainBarGrid.transform;
		newButton.transform.localScale = new Vector3(1f, 1f, 1f);

		return newButton;
	}

	private void CreateNGUI()
	{
		// Buttons are made in the order of the inspector list. The AIRCRAFT_BUTTONS entry expands
		// into one button per non-null terminal aircraft. The restore and remove-ads entries get
		// their own types, and the remove-ads button is skipped when ads are off. Any other entry
		// becomes a pack button named by the entry.
		for (int index = 0; index < listOfMainBarItemOrganization.Length; index++)
		{
			if (listOfMainBarItemOrganization[index] == AIRCRAFT_BUTTONS)
			{
				foreach (TerminalAircraft terminal in aircraftList.listOfTerminalAircraft)
				{
					if (terminal != null)
					{
						SetupButton (terminal.prefabName, ButtonType.aircraft);
					}
				}
			}
			else
			{
				ButtonType buttonType;
				bool isVisible = true;

				if (listOfMainBarItemOrganization[index] == BUTTON_RESTORE_PURCHASES)
				{
					buttonType = ButtonType.restore_purchase;
				}
				else if (listOfMainBarItemOrganization[index] == BUTTON_REMOVE_ADS)
				{
					isVisible = AdController.ShouldShowAds();
					buttonType = ButtonType.remove_ads;
				}
				else 
				{
					buttonType = ButtonType.pack;
				}

				if (isVisible)
				{
					SetupButton (listOfMainBarItemOrganization[index], buttonType);
				}
			}
		}
		
		mainBarGrid.Reposition();
	}

	public static string GetCurrentAircraftName()
	{
		// Both return empty values when no terminal aircraft is current.
		if (instance.aircraftList.currentTerminalAircraft != null)
		{
			return instance.aircraftList.currentTerminalAircraft.prefabName;
		}
		
		return string.Empty;
	}
	
	public static GameObject GetCurrentAircraft()
	{
		if (instance.aircraftList.currentTerminalAircraft != null)
		{
			return instance.aircraftList.currentTerminalAircraft.aircraft;
		}
		
		return null;
	}

	public static TerminalAircraft[] GetListOfTerminalAircraft()
	{
		return instance.aircraftList.listOfTerminalAircraft;
	}


	public static void FlyNow()
	{
		instance.OnButtonFlyNowClicked();		
	}
	
	public static void UpdateProductsStatus()
	{
		foreach (Transform child in instance.mainBarGrid.transform)
		{
			// The button name is used as the product id, so main bar names must match product ids.
			// The restore button keeps both marks hidden.
			if (child.GetComponent<NGUIButtonListener>().buttonType == ButtonType.restore_purchase)
			{
				continue;
			}
			if (InAppManager.OwnProduct(child.name))
			{
				child.FindChild("SpriteBuy").GetComponent<UISprite>().enabled = false;
				child.FindChild("SpriteOwned").GetComponent<UISprite>().enabled = true;
			}	
			else
			{
				child.FindChild("SpriteBuy").GetComponent<UISprite>().enabled = true;
				child.FindChild("SpriteOwned").GetComponent<UISprite>().enabled = false;
			}
		}
		
		// update fly now / buy now buttons logic
		
		string lastSelectedPrefabName = instance.GetLastSelectedAircraft();
		
		// Buy now and fly now are shown in turn: exactly one of the two is active.
		bool ownCurrAircraft = InAppManager.OwnProduct(lastSelectedPrefabName);
		
		instance.buttonBuyNow.SetActive(!ownCurrAircraft);
		instance.buttonFlyNow.SetActive(ownCurrAircraft);
	}

	private void SetupLiveryButton(string buttonName, string spriteName, Texture2D iconTexture, bool fromResources)
	{
		GameObject newButton = null;
		// The first inactive child of the livery grid is reused as the slot, so LoadLiveryButtons
		// must hide all slots before filling them.
		foreach(Transform child in liveryBarGrid.transform)
		{
			if (!child.gameObject.activeSelf)
			{
				newButton = child.gameObject;
				break;
			}
		}
		
		newButton.name = buttonName;

		// Embedded liveries use both the texture and the icon sprite by name. External ones show
		// only the texture passed in.
		if (fromResources)
		{
			newButton.GetComponent<UITexture>().mainTexture = CustomAircraftController.GetTexture(spriteName);
			newButton.transform.Find(SPRITE_ICON).GetComponent<UISprite>().enabled = true;
			newButton.transform.Find(SPRITE_ICON).GetComponent<UISprite>().spriteName = spriteName;
		}
		else
		{
			newButton.GetComponent<UITexture>().enabled = true;
			newButton.transform.Find(SPRITE_ICON).GetComponent<UISprite>().enabled = false;
			newButton.GetComponent<UITexture>().mainTexture = iconTexture;
		}
		
		newButton.GetComponent<NGUIButtonListener>().target = gameObject;
		newButton.GetComponent<NGUIButtonListener>().functionTarget = "OnButtonChangeLiveryClicked";

		newButton.SetActive(true);
	}

	private void LoadLiveryButtons(string prefabName)
	{
		CustomAircraft customAircraft = CustomAircraftController.GetCustomAircraft(prefabName);
		
		// Slots are hidden for embedded and external textures alike, so that each can be reused.
		for (int index = 0; index < liveryBarGrid.transform.childCount; index++)
		{
			liveryBarGrid.transform.GetChild(index).gameObject.SetActive(false);
		}
		
		// One texture per livery icon. For external aircraft each buffer entry is filled from its
		// icon path before the button is set up.
		Texture2D[] buffer = CustomAircraftController.CreateTextureBuffer(customAircraft.listOfLiveryIcons.Length);
		
		for (int index = 0; index < buffer.Length; index++)
		{
			if (!customAircraft.fromResources)
			{
				CustomAircraftController.GetTexture(buffer[index], customAircraft.listOfLiveryIcons[index]);
			}

			// Buttons are named prefab_index, for example "X_2". OnButtonChangeLiveryClicked
			// splits this on '_' and reads parts 0 and 1, so it relies on the prefab name holding
			// no underscore.
			SetupLiveryButton(customAircraft.prefabName + "_" + index, customAircraft.listOfLiveryIcons[index], buffer[index], customAircraft.fromResources);
		}
		
		resetGridObjectPosition = true;
	}

	private void SetupMissionButton(GameObject newButton, string missionId, string currentMissionId, int indexOfMission)
	{
		// The parameters are swapped in meaning: currentMissionId is this button's own id, and
		// missionId is the selected one, which gets the selection mark.
		newButton.name = currentMissionId;

		// A locked mission hides its hour and shows the locker icon.
		if (IsMissionLocked (currentMissionId))
		{
			newButton.transform.FindChild(MISSION_LABEL_HOUR).GetComponent<UILabel>().enabled = false;
			newButton.transform.FindChild(MISSION_ICON_LOCKER).GetComponent<UISprite>().enabled = true;
		}
		else
		{
			newButton.transform.FindChild(MISSION_LABEL_HOUR).GetComponent<UILabel>().enabled = true;
			newButton.transform.FindChild(MISSION_ICON_LOCKER).GetComponent<UISprite>().enabled = false;
		}
		
		if (newButton.name == missionId)
		{
			newButton.transform.FindChild(MISSION_SELECTION_MARK).GetComponent<UISprite>().enabled = true;
		}
		else
		{
			newButton.transform.FindChild(MISSION_SELECTION_MARK).GetComponent<UISprite>().enabled = false;
		}
		
		newButton.GetComponent<NGUIButtonListener>().target = gameObject;
		
		newButton.transform.FindChild(MISSION_LABEL_HOUR).GetComponent<UILabel>().text = ((Mission)arrayOfMissions[indexOfMission]).hour;
		newButton.transform.FindChild(MISSION_LABEL_FLIGHT).GetComponent<UILabel>().text = ((Mission)arrayOfMissions[indexOfMission]).textMission;
		// Airport names put an underscore where a line break goes: "A_B" shows as A and B on two
		// lines.
		newButton.transform.FindChild(MISSION_LABEL_FROM).GetComponent<UILabel>().text = ((Mission)arrayOfMissions[indexOfMission]).aeroportoInicial.Replace ("_", "\n");
		newButton.transform.FindChild(MISSION_LABEL_TO).GetComponent<UILabel>().text = ((Mission)arrayOfMissions[indexOfMission]).aeroportoFinal.Replace ("_", "\n");
	}

	private void FillMissionPanel (string prefabName)
	{
		// fill up missions
		arrayOfMissions.Clear ();
		int nextMission = 0;
		Mission currMission = null;
		// Missions are loaded from index 0 upward until loadMission returns null, so the count is
		// the first index with no mission.
		while ((currMission = MissionCreator.loadMission(prefabName, nextMission)) != null)
		{
			arrayOfMissions.Add (currMission);
			nextMission++;
		}
		
		nextMission = 0;
		// MISSION_INDEX is one value shared by all aircraft, not saved per aircraft. A missing key
		// gives 0, and an index past this aircraft's missions falls back to its first mission.
		if (PlayerPrefs.GetInt(MISSION_INDEX) >= arrayOfMissions.Count)
		{
			PlayerPrefs.SetInt(MISSION_INDEX, 0);
		}
		string currentMissionId = prefabName + "_" + PlayerPrefs.GetInt(MISSION_INDEX);
		
		// set current mission name and index
		if (missionsGrid.transform.childCount > 0)
		{
			// Reuses the existing buttons first, then adds new ones for missions that are left
			// over. Extra old buttons are removed below.
			for(; nextMission < missionsGrid.transform.childCount && nextMission < arrayOfMissions.Count; nextMission++)
			{
				string missionId = prefabName + "_" + nextMission;

				SetupMissionButton(missionsGrid.transform.GetChild(nextMission).gameObject, currentMissionId, missionId, nextMission);
			}
		}

		// Example: with 3 missions and 1 old button, button 0 is reused above and buttons 1 and 2
		// are made here, with nextMission carrying on from 1.
		while(missionsGrid.transform.childCount < arrayOfMissions.Count)
		{
			GameObject newButton = (GameObject)GameObject.Instantiate(prefabListOfMissionsButton, Vector3.zero, Quaternion.identity);
			string missionId = prefabName + "_" + nextMission;

			SetupMissionButton(newButton, currentMissionId, missionId, nextMission);

			newButton.transform.parent = missionsGrid.transform;
			newButton.transform.localPosition = Vector3.zero;
			newButton.transform.localScale = new Vector3(1f, 1f, 1f);
			
			nextMission++;
		}
		
		// With 3 missions and 5 buttons, child 3 is removed twice. Each one is unparented first,
		// so childCount drops at once even though Destroy happens later.
		while(missionsGrid.transform.childCount > arrayOfMissions.Count)
		{
			Transform extraButton = missionsGrid.transform.GetChild(arrayOfMissions.Count);
			extraButton.parent = null;
			Destroy(extraButton.gameObject);
		}

		missionsGrid.Reposition();
	}

	private void PrepareToSelectAircraft(string nextPrefabName, bool firstTime=false)
	{
		this.nextPrefabName = nextPrefabName;

		// The first selection fades out at depth 100 set in Start. Later ones fade at depth 9.
		// Either way OnFadeScreenAircraft applies the stored name.
		if (firstTime)
		{
			ScreenFade.FadeOut(gameObject, "OnFadeScreenAircraft", 0.005f);
		}
		else
		{
			ScreenFade.SetDepth(9);
			ScreenFade.Fade(gameObject, "OnFadeScreenAircraft", 0.05f);
		}
	}

	private void OnFadeScreenAircraft()
	{
		SelectAircraft(nextPrefabName);
	}

	private void SelectAircraft(string prefabName)
	{
		// Missions and livery buttons are built before the highlight, because HilightLiveryButton
		// searches the livery grid. nextLiveryInfo is set before SelectLivery, which reads that
		// field.
		SaveSelectedAircraft (prefabName);
		
		// load aircraft missions
		FillMissionPanel (prefabName);
		// load aircraft liveries
		LoadLiveryButtons(prefabName);
		
		string[] liveryInfo = new string[] {prefabName, GetLastSelectedLivery(prefabName)};

		HilightLiveryButton(liveryInfo);

		nextLiveryInfo = liveryInfo;
		SelectLivery();
		
		// spawn aircraft
		aircraftMainMenuGroupManager.ShowGroupByPrefabName(prefabName, terminalSpawnController);
		
		// main menu buttons (buy now / fly now)
		bool ownAircraft = InAppManager.OwnProduct(prefabName);
		
		buttonBuyNow.SetActive(!ownAircraft);
		// The first child of the buy button is its price label.
		buttonBuyNow.transform.GetChild(0).GetComponent<UILabel>().text = InAppManager.GetPrice(prefabName);

		buttonFlyNow.SetActive(ownAircraft);
		
		// selected aircraft name
		TerminalAircraft terminalAircraft = aircraftList.GetAircraft(prefabName);
		lableAircraftName.text = terminalAircraft.aircraft.GetComponent<AircraftInfo>().aircraftName;
		
		CameraAnimator.instance.SetRoot(terminalAircraft.aircraft, prefabName);
		cameraAnimationPlayer.StartCameraAnimation(prefabName);
	}

	public void OnButtonQuitClicked()
	{
		Application.Quit();
	}
	
	public void OnMainBarButtonClicked(object sender)
	{
		GameObject button = (GameObject)sender;
		ButtonType buttonType = button.GetComponent<NGUIButtonListener>().buttonType;
		string name = button.name;
		
		// Restore is checked first. A button tagged BUTTON_BUY buys at once. Any other button
		// moves the highlight: aircraft buttons start a selection fade, and pack or remove-ads
		// buttons start a purchase only when not yet owned.
		if (buttonType == ButtonType.restore_purchase)
		{
			Unibiller.restoreTransactions();
		}
		else if (button.tag == BUTTON_BUY)
		{
			InAppManager.StartPurchase(name);
		}
		else
		{
			if (lastSelectedOverlay != null)
			{
				lastSelectedOverlay.enabled = false;
			}

			UISprite selectedOverlay = button.transform.FindChild(SELECTED_OVERLAY).GetComponent<UISprite>();
			selectedOverlay.enabled = true;
			lastSelectedOverlay = selectedOverlay;

			if (buttonType == ButtonType.aircraft)
			{
				PrepareToSelectAircraft (name);

				// save aircraft name
				if (InAppManager.OwnProduct (name))
				{
					SaveSelectedAircraft(name);
				}
			}
			else if (!InAppManager.OwnProduct(name))
			{
				InAppManager.StartPurchase(name);
			}
		}
	}

	private void HilightLiveryButton(string[] nextLiveryInfo)
	{
		string prefabName = nextLiveryInfo[0];
		// int.Parse throws if the second part is not a number.
		int index = int.Parse(nextLiveryInfo[1]);
		
		string buttonName = prefabName + "_" + index;
		
		foreach (Transform child in liveryBarGrid.transform)
		{
			if (child.name == buttonName)
			{
				// The overlay is switched as a GameObject here, while main bar overlays are
				// switched through their UISprite.
				child.FindChild(SELECTED_OVERLAY).gameObject.SetActive(true);
			}
			else
			{
				child.FindChild(SELECTED_OVERLAY).gameObject.SetActive(false);
			}
		}
	}

	private void SelectLivery()
	{
		string prefabName = nextLiveryInfo[0];
		int index = int.Parse(nextLiveryInfo[1]);
		CustomAircraftController.ChangeAircraftTexture(prefabName, index);
		// Saves the index under the same per-aircraft key GetLastSelectedLivery reads.
		PlayerPrefs.SetString(MainMenuController.LAST_SELECTED_LIVERY + nextLiveryInfo[0], index.ToString());
	}

	private void OnFadeScreenLivery()
	{
		SelectLivery();
	}

	private void PrepareToChangeLivery(string[] nextLiveryInfo)
	{
		// The livery is applied only in OnFadeScreenLivery, once the fade calls it.
		this.nextLiveryInfo = nextLiveryInfo;
		ScreenFade.Fade(gameObject, "OnFadeScreenLivery", 0.05f);
	}

	public void OnButtonChangeLiveryClicked(object sender)
	{
		string[] liveryInfo = ((GameObject)sender).name.Split('_');

		HilightLiveryButton(liveryInfo);

		PrepareToChangeLivery(liveryInfo);
	}

	private bool IsMissionLocked (string missionId)
	{
		// Owning the unlock-all product unlocks every mission. Otherwise index 0 is open, and
		// "X_2" stays locked until the PlayerPrefs int under "X_2" is non-zero (a missing key
		// gives 0).
		if (InAppManager.OwnProduct(InAppManager.IAP_UNLOCK_ALL_AIRCRAFT_LIVERIES_AND_MISSION))
			{return false;}

		// division 0 is always unlocked
		string[] divisions = missionId.Split('_');
		if (divisions[1] == "0")
			{return false;}

		return (PlayerPrefs.GetInt(missionId) == 0);
	}
	
	public void OnButtonMissionClicked(object sender)
	{
		string missionId = ((GameObject)sender).name;
		
		string[] divisions = missionId.Split('_');
		// A button named "X_3" stores 3. Only the matching button keeps its mark.
		PlayerPrefs.SetInt(MISSION_INDEX, int.Parse(divisions[1]));
		
		foreach (Transform child in missionsGrid.transform)
		{
			if (missionId == child.name)
			{
				child.FindChild(MISSION_SELECTION_MARK).GetComponent<UISprite>().enabled = true;
			}
			else
			{
				child.FindChild(MISSION_SELECTION_MARK).GetComponent<UISprite>().enabled = false;
			}
		}
	}

	public void OnButtonMoreGasClicked()
	{
		InAppManager.StartPurchase(InAppManager.IAP_INFINITY_GAS);
	}

	public void OnButtonBuyNowClicked()
	{
		// Reads the key directly, without the C172 default that GetLastSelectedAircraft applies.
		string lastSelectedPrefabName = PlayerPrefs.GetString (LAST_SELECTED_AIRCRAFT);
		InAppManager.StartPurchase(lastSelectedPrefabName);
	}
	
	public void OnButtonFlyNowClicked()
	{
		// Builds the same prefab_index id that the mission buttons carry.
		string missionId = PlayerPrefs.GetString (LAST_SELECTED_AIRCRAFT) + "_" + PlayerPrefs.GetInt (MISSION_INDEX);

		if (IsMissionLocked (missionId))
		{
			OfferController.ShowOffer(OfferController.OfferType.all_aircraft_and_liveries);
		}
		else
		{
			// A flight costs one unit of gas unless the infinity gas pref is non-zero. With no gas
			// the refuel offer is shown.
			if (Unibiller.GetCurrencyBalance (UnibillController.CURRENCY_GAS) > 0)
			{
				// infinity gas
				if (PlayerPrefs.GetInt (InAppManager.IAP_INFINITY_GAS) == 0)
				{
					Unibiller.DebitBalance (UnibillController.CURRENCY_GAS, 1);
				}
				
				// go to loading
				PlayerPrefs.SetString ("TO_LOAD", "CenaBoeing");
				// The scene to load is written out before the Loading scene replaces this one.
				PlayerPrefs.Save();
				Application.LoadLevel("Loading");
			}
			else
			{
				OfferController.ShowOffer(OfferController.OfferType.refuel);
			}
		}
	}

}
