// Plays Unity's part: builds the scenes that the game loads by index, in code, with the values an
// inspector would hold. Art is blank placeholders. 0: the menu, 1: the garage, 2: the garage with the tutorial.
using System;
using System.Linq;
using System.Reflection;
using BraroLia.LANRIDORShop.ItemsShop;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Player's constructor points SceneManager.sceneLoader at Build, so each LoadScene call builds
/// that scene's objects here.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index 0 is the menu. Any other index builds the garage, with the tutorial only for 2: scene
	/// 1 gives Garage(false), and an unknown index such as 5 also gives a plain garage.
	/// </summary>
	public static void Build (int index)
	{
		if (index == 0) Menu ();
		else Garage (index == 2);
	}

	/// <summary>
	/// Sets the position before parenting and deactivates last, so components are added while the
	/// object is still active.
	/// </summary>
	static T Make<T> (string name, Vector3 position = default, Transform parent = null, bool active = true) where T : Component, new()
	{
		var go = new GameObject (name);
		// A GameObject already carries its Transform, so asking for Transform returns that one.
		// Other types, RectTransform included, go through AddComponent.
		T component = typeof (T) == typeof (Transform) ? (T)(Component)go.transform : go.AddComponent<T> ();
		go.transform.position = position;
		if (parent != null) go.transform.SetParent (parent);
		if (!active) go.SetActive (false);
		return component;
	}

	/// <summary>
	/// Player's show command prints only enabled Text whose text is not empty, so labels made with
	/// "" stay out of its output until filled.
	/// </summary>
	static Text Label (string name, string text, Transform parent = null, bool active = true)
	{
		Text label = Make<Text> (name, default, parent, active);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Player's click command finds this object by name with GameObject.Find and invokes onClick
	/// once, so names must differ within a scene.
	/// </summary>
	static Button Button (string name, Action onClick, Transform parent = null)
	{
		Button button = Make<Button> (name, default, parent);
		button.onClick.AddListener (() => onClick ());
		return button;
	}

	/// <summary>
	/// Looks only at instance, non-public fields of the runtime type. A name that type doesn't
	/// declare gives a null FieldInfo, and SetValue then throws.
	/// </summary>
	public static void SetPrivate (object target, string field, object value)
	{
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);
	}

	static void Menu ()
	{
		// Made first: setting TextKey on the next line runs Show, which reads
		// LANRIDORVariables.Instance through FindObjectOfType and would get null without this
		// object.
		Make<LANRIDORVariables> ("Variables");
		// The whole key is one match of Show's pattern, so the text becomes the number alone, such
		// as 150 when %MONEY% holds 150, or else the saved value.
		Localized ("Money", null).TextKey = "%MONEY%";

		// Shop tabs: only the open window is active, so the slots and the cloud loader find its shop.
		LANRIDORTopPanelHelper tabs = Make<LANRIDORTopPanelHelper> ("ShopTabs");
		tabs.tabOn = new Sprite { name = "TabOn" };
		tabs.tabOff = new Sprite { name = "TabOff" };
		// Window order is SetTab order. 0 is ItemsShop on shop_crowbars, with six slots and bare
		// names (Slot1, Prev). 1 is CarsShop on shop_trains, with three slots and names starting
		// with Car (CarSlot1, CarPrev), so the windows share no object name.
		tabs.shopWindows = new[] { Shop ("ItemsShop", "shop_crowbars", 6, ""), Shop ("CarsShop", "shop_trains", 3, "Car") };
		tabs.shopTabs = new[] { Button ("ToolsTab", () => tabs.SetTab (0)), Button ("CarsTab", () => tabs.SetTab (1)) }.Select (tab => tab.gameObject.AddComponent<Image> ()).ToArray ();

		CustomLoadFromCloud loader = Make<CustomLoadFromCloud> ("CloudLoader");
		// Both fields are private on the loader, so SetPrivate writes them by name, and renaming
		// either field makes this throw.
		SetPrivate (loader, "loadingPanel", Label ("LoadingPanel", "Loading...").gameObject);
		SetPrivate (loader, "bookId", GBNHZinit.cloudAdsIdPubl);
		Button ("Play", () => SceneManager.LoadScene (1));
	}

	/// <summary>A shop window on the sheet with one slot a row; its names start with the prefix.</summary>
	static GameObject Shop (string name, string sheet, int slots, string prefix)
	{
		LANRIDORItemsShop shop = Make<LANRIDORItemsShop> (name);
		shop.sheetName = sheet;
		shop.slotCountTotal = slots;
		shop.buttonPrev = Button (prefix + "Prev", shop.PrevPage, shop.transform).gameObject;
		shop.buttonNext = Button (prefix + "Next", shop.NextPage, shop.transform).gameObject;
		shop.items = new LANRIDORItemSlot[slots];
		for (int i = 0; i < slots; i++) {
			// Slot numbers start at 1: i = 0 with prefix Car gives CarSlot1, whose buy button is
			// CarSlot1Buy.
			string slotName = prefix + "Slot" + (i + 1);
			LANRIDORItemSlot slot = Make<LANRIDORItemSlot> (slotName, default, shop.transform);
			// No key is set on these texts, and Show skips a null key, so they change only once a
			// TextKey is given.
			slot.titleText = Localized (slotName + "Title", slot.transform);
			slot.costText = Localized (slotName + "Cost", slot.transform);
			slot.descriptionText = Localized (slotName + "Description", slot.transform);
			slot.buttonBuyItem = Button (slotName + "Buy", slot.BuyItem, slot.transform).gameObject;
			slot.buttonSelectItem = Button (slotName + "Select", slot.SelectItem, slot.transform).gameObject;
			slot.buttonSelectedItem = Label (slotName + "Selected", "Selected", slot.transform).gameObject;
			shop.items[i] = slot;
		}
		return shop.gameObject;
	}

	/// <summary>
	/// Show writes through GetComponent&lt;Text&gt;() on its own object, so the localizator joins
	/// the Text's object, after the Text.
	/// </summary>
	static LANRIDORTextLocalizator Localized (string name, Transform parent)
	{
		Text text = Make<Text> (name, default, parent);
		return text.gameObject.AddComponent<LANRIDORTextLocalizator> ();
	}

	static Item Solid (Item item, float width)
	{
		// GameController.detailsOnly selects this layer, so parts, tools and the hood are in that
		// mask while places are not.
		item.gameObject.layer = LayerMask.NameToLayer ("Details");
		item.transform.localScale = new Vector3 (width, 40, 0.5f);
		item.gameObject.AddComponent<BoxCollider> ();
		return item;
	}

	static T Thing<T> (string name, float x, float y = 0) where T : Item, new()
	{
		T thing = Make<T> (name, new Vector3 (x, y, 0));
		thing.gameObject.AddComponent<Renderer> ().material = new Material { name = name };
		return thing;
	}

	/// <summary>
	/// Places never pass through Solid, so they have a renderer but no collider and stay off the
	/// Details layer.
	/// </summary>
	static ItemPlace Place (string name, float x, ItemPlace.PlaceType type, float y = 0)
	{
		ItemPlace place = Thing<ItemPlace> (name, x, y);
		place.placeType = type;
		return place;
	}

	static T Part<T> (string name, ItemPlace place, AwardType award, int instrumentType = 1) where T : Item, new()
	{
		T part = Thing<T> (name, place.transform.position.x, place.transform.position.y);
		Solid (part, 30);
		// Both links matter. With place.item set, ItemPlace.Takes refuses other items: placeA,
		// holding partA, takes partA but not partB.
		part.myLastPlace = place;
		part.awardType = award;
		part.instrumentType = instrumentType;
		place.item = part;
		return part;
	}

	static Instrument Tool (string name, ItemPlace place, int instrumentType, float workTime)
	{
		Instrument tool = Part<Instrument> (name, place, AwardType.none, instrumentType);
		// Instrument.Start replaces this with the float saved under shopSheetName + "_worktime",
		// where one is saved.
		tool.workTime = workTime;
		tool.characteristic.icon = new Sprite { name = name + "Icon" };
		tool.textReleasing = "Releasing...";
		tool.textFixating = "Fixating...";
		tool.soundsWork = new AudioClip { name = name + "Sound" };
		return tool;
	}

	static void Garage (bool tutorial)
	{
		// Camera: pans between the limits, zooms between two points.
		Transform cameraTarget = Make<Transform> ("CameraTarget", new Vector3 (0, 0, -15));
		// Player's Point maps an object to a mouse point from Camera.main's position. With the
		// camera at x 0 and a screen 800 wide, the hood at x -230 gives x 170.
		CameraMovement cameraMovement = Make<CameraMovement> ("MainCamera", new Vector3 (0, 0, -15));
		cameraMovement.gameObject.AddComponent<Camera> ();
		cameraMovement.horizontalSpeed = 2;
		cameraMovement.zoomSpeed = 1;
		cameraMovement.limitL = Make<Transform> ("LimitLeft", new Vector3 (-100, 0, 0));
		cameraMovement.limitR = Make<Transform> ("LimitRight", new Vector3 (100, 0, 0));
		cameraMovement.zoomPoints = new[] { Make<Transform> ("ZoomFar", new Vector3 (0, 0, -20)), Make<Transform> ("ZoomNear", new Vector3 (0, 0, -10)) };
		cameraMovement.targetTransform = cameraTarget;

		// Sits on the Plane layer that raycastPlaneOnly selects, at z -3, scaled 10000 by 10000 to
		// span far past the garage.
		Transform plane = Make<BoxCollider> ("ItemsPlane", new Vector3 (0, 0, -3)).transform;
		plane.gameObject.layer = LayerMask.NameToLayer ("Plane");
		plane.localScale = new Vector3 (10000, 10000, 0.1f);

		// The hood, its two places, the car places (the outer layer above the inner), the table, the trash.
		ItemPlace hoodOpen = Place ("HoodOpen", -230, ItemPlace.PlaceType.OnTable), hoodClosed = Place ("HoodClosed", -230, ItemPlace.PlaceType.OnTable);
		// Both hood places sit at x -230, and only the open one is turned, -80 degrees about x.
		// Neither is in allItemPlaces, so the place search never offers them.
		hoodOpen.transform.rotation = Quaternion.Euler (-80, 0, 0);
		itemSpecial hood = Thing<itemSpecial> ("Hood", -230);
		Solid (hood, 40);
		hood.hoodOpen = hoodOpen;
		hood.hoodClose = hoodClosed;
		hood.myLastPlace = hoodClosed;

		ItemPlace placeA = Place ("PlaceA", -150, ItemPlace.PlaceType.InsideCar), placeB = Place ("PlaceB", -100, ItemPlace.PlaceType.InsideCar);
		// C and D lie 50 lower, each blocked by the place above it, matching detailsLayers 0 and 1
		// below.
		ItemPlace placeC = Place ("PlaceC", -150, ItemPlace.PlaceType.InsideCar, -50), placeD = Place ("PlaceD", -100, ItemPlace.PlaceType.InsideCar, -50);
		placeC.blockedBy = new[] { placeA };
		placeD.blockedBy = new[] { placeB };
		// Four table places 40 apart. A table place takes any item while free, and table[0] starts
		// holding goodPart.
		ItemPlace[] table = { Place ("Table1", 0, ItemPlace.PlaceType.OnTable), Place ("Table2", 40, ItemPlace.PlaceType.OnTable), Place ("Table3", 80, ItemPlace.PlaceType.OnTable), Place ("Table4", 120, ItemPlace.PlaceType.OnTable) };
		ItemPlace wrenchPlace = Place ("WrenchPlace", 160, ItemPlace.PlaceType.OnTable), screwdriverPlace = Place ("ScrewdriverPlace", 200, ItemPlace.PlaceType.OnTable);
		ItemPlace trash = Place ("Trash", 250, ItemPlace.PlaceType.Trash);

		Item partA = Part<Item> ("PartA", placeA, AwardType.part_taken), partB = Part<Item> ("PartB", placeB, AwardType.part_taken);
		Item corrupted = Part<Item> ("CorruptedPart", placeC, AwardType.part_released), partD = Part<Item> ("PartD", placeD, AwardType.part_taken, 2);
		corrupted.isCorrupted = corrupted.isConnected = true;
		// goodPart starts on the table, but placeC lists it beside the corrupted part, so it can
		// take that part's place.
		Item goodPart = Part<Item> ("GoodPart", table[0], AwardType.part_placed);
		placeA.partsItTakes.Add (partA);
		placeB.partsItTakes.Add (partB);
		placeC.partsItTakes.AddRange (new[] { corrupted, goodPart });
		placeD.partsItTakes.Add (partD);
		// The wrench's key is shop_crowbars_worktime. The screwdriver keeps an empty sheet name,
		// so its key is _worktime.
		Tool ("Wrench", wrenchPlace, 1, 3).shopSheetName = "shop_crowbars";
		Tool ("Screwdriver", screwdriverPlace, 2, 2);

		ItemPlacesController places = Make<ItemPlacesController> ("ItemPlacesController");
		// A place wins only when strictly nearer and Takes the item. A part other than goodPart at
		// (20, 0, 0) is 400 from Table1 and Table2 alike, skips Table1, which goodPart holds, and
		// goes to Table2.
		places.allItemPlaces.AddRange (new[] { placeA, placeB, placeC, placeD, wrenchPlace, screwdriverPlace, trash });
		places.allItemPlaces.AddRange (table);

		// Its Start reaches TimerManager.Instance and CarSelector.Instance, so both objects, made
		// further down, must exist by then.
		MissionController mission = Make<MissionController> ("MissionController");
		mission.goodItems.Add (goodPart);
		mission.corruptedItems.Add (corrupted);
		mission.detailsLayers = new[] { new MissionController.DetailsLayer (), new MissionController.DetailsLayer () };
		mission.detailsLayers[0].details.AddRange (new[] { partA, partB, goodPart });
		mission.detailsLayers[1].details.AddRange (new[] { corrupted, partD });
		// With isTutorial set, CheckIfComplete calls the TutorialManager found by
		// FindObjectOfType, which only Tutorial below creates.
		mission.isTutorial = tutorial;

		AllColors colors = Make<AllColors> ("AllColors");
		colors.transpar = new Color (1, 1, 1, 0);
		var auraTypes = (Colorizator.AuraType[])Enum.GetValues (typeof (Colorizator.AuraType));
		// Enum.GetValues covers every AuraType, so each one gets a material, including the place
		// auras ItemPlacesController uses. blockerDetail and detailConnected paint glowingOnce,
		// the rest glowing.
		colors.auras = Array.ConvertAll (auraTypes, type => new AllColors.Aura {
			auraType = type, material = new Material { name = type + "Aura" },
			paintType = type == Colorizator.AuraType.blockerDetail || type == Colorizator.AuraType.detailConnected ? Colorizator.PaintType.glowingOnce : Colorizator.PaintType.glowing
		});
		Make<ColorizatorAdvisor> ("ColorizatorAdvisor");

		CarSelector cars = Make<CarSelector> ("CarSelector");
		cars.carBodies = new[] { Make<Transform> ("Hatchback", default, null, false).gameObject, Make<Transform> ("Sedan", default, null, false).gameObject, Make<Transform> ("Pickup", default, null, false).gameObject };

		// The interface: award sign, tool bar, timer, panels and buttons.
		AwardsManager awards = Make<AwardsManager> ("AwardsManager");
		awards.awardTr = Make<RectTransform> ("AwardSign", default, null, false);
		awards.awardText = Label ("AwardText", "", awards.awardTr);
		awards.goldIcon = Make<Image> ("GoldIcon", default, awards.awardTr);
		Make<AwardDownloader> ("AwardDownloader").sheetName = "awards";

		WorkingWithInstrument working = Make<WorkingWithInstrument> ("WorkingWithInstrument");
		working.barGo = Make<Transform> ("ToolBar", default, null, false).gameObject;
		working.progressBar = Make<Image> ("ToolProgress", default, working.barGo.transform);
		working.instrumentIcon = Make<Image> ("ToolIcon", default, working.barGo.transform);
		working.progressText = Label ("ToolText", "", working.barGo.transform);
		working.sparks = Make<Transform> ("Sparks", new Vector3 (0, -100, 0)).gameObject;
		// The AudioSource comes first because SoundsManager.Awake fetches it from its own object;
		// the other order could leave source null.
		Make<AudioSource> ("Sounds").gameObject.AddComponent<SoundsManager> ();

		TimerManager timer = Make<TimerManager> ("TimerManager");
		timer.timerText = Label ("Timer", "");
		timer.timerGo = timer.timerText.gameObject;

		WinPanel win = Make<WinPanel> ("WinPanel", default, null, false);
		win.textHeader = Label ("WinHeader", "Repair complete", win.transform);
		win.textPartsReplaced = Label ("PartsReplaced", "Parts replaced", win.transform);
		win.textPartsReplacedReward = Label ("PartsReward", "", win.transform);
		win.textCompletedRepair = Label ("RepairReward", "", win.transform);
		win.textThisCarReward = Label ("CarReward", "", win.transform);
		win.textTotalCash = Label ("TotalCash", "", win.transform);

		GameController game = Make<GameController> ("GameController");
		game.detailsOnly = LayerMask.GetMask ("Details");
		game.raycastPlaneOnly = LayerMask.GetMask ("Plane");
		game.planeForItemsInHands = plane;
		game.hood = hood;
		game.wrongInstrumentWarning = Make<DeactivateAfterTime> ("WrongToolWarning", default, null, false).gameObject;
		game.wrongInstrumentIcon = Make<Image> ("RightToolIcon", default, game.wrongInstrumentWarning.transform);
		game.winPanel = win;
		game.areYouSureFinishPanel = Label ("AreYouSureFinish", "Finish the repair?", null, false).gameObject;
		Button ("Finish", game.BTN_BackToMenu, game.areYouSureFinishPanel.transform);
		Button ("Continue", () => game.areYouSureFinishPanel.SetActive (false), game.areYouSureFinishPanel.transform);
		Button ("Pause", game.BTN_Pause);
		Button ("Resume", game.BTN_Resume);
		Button ("Restart", game.BTN_Restart);
		Button ("Menu", game.BTN_BackToMenu);
		Button ("ZoomIn", () => cameraMovement.StartZooming (true));
		Button ("ZoomOut", () => cameraMovement.StartZooming (false));
		// Player's click invokes onClick once and holds no button, so ZoomStop stands in for
		// letting go and stops both directions.
		Button ("ZoomStop", () => { cameraMovement.StopZooming (true); cameraMovement.StopZooming (false); });

		// Built last, after the hood, partA and the table places its steps point at.
		if (tutorial) Tutorial (cameraMovement, hood, hoodOpen, partA, table);
	}

	static void Tutorial (CameraMovement cameraMovement, itemSpecial hood, ItemPlace hoodOpen, Item partA, ItemPlace[] table)
	{
		TutorialManager tutorial = Make<TutorialManager> ("TutorialManager");
		tutorial.cameraMovement = cameraMovement;
		tutorial.tutorialPanel = Make<Transform> ("TutorialPanel", default, null, false).gameObject;
		tutorial.taskId = Label ("TaskId", "", tutorial.tutorialPanel.transform);
		tutorial.taskText = Label ("TaskText", "", tutorial.tutorialPanel.transform);
		tutorial.buttonHelp = Button ("Next", tutorial.BTN_Next, tutorial.tutorialPanel.transform).gameObject;
		Step open = Make<Step> ("StepOpenHood", default, tutorial.transform);
		open.targetItem = hood;
		open.whereItShouldBe = hoodOpen;
		open.missionInfo = "Tap the hood to open it";
		open.cameraPosition = Make<Transform> ("HoodView", new Vector3 (-100, 0, -12));
		Step takeOff = Make<Step> ("StepTakeOff", default, tutorial.transform);
		takeOff.targetItem = partA;
		takeOff.whereItShouldBe = table[1];
		takeOff.alternateItemPlace = table[2];
		takeOff.missionInfo = "Put part A on the table";
		takeOff.freeCameraAfter = true;
		tutorial.steps = new[] { open, takeOff };
	}
}
