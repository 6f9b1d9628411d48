/*
 * Runs the part-handling loop of a level. On a press, FindGrabbed raycasts for a part the level
 * allows, and PickUpItem then taps the hood, highlights blockers, or takes the part. While the
 * button is held, ManageItemInHands slides the part along a plane and, for a tool, marks the part
 * under the pointer as fitting or wrong. On release, ReleaseItemInHands either starts instrument
 * work or drops the part where ItemPlacesController chose. CompleteWorkWithInstrument flips the
 * target part's connection and then runs the release path, and the button methods pause, resume or
 * reload scenes through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BraroLia;
public class GameController : MonoBehaviour {

	private static GameController _instance;

	/// <summary>
	/// Looked up with FindObjectOfType on first access and cached after that; it stays null while
	/// the scene has no GameController.
	/// </summary>
	public static GameController Instance{													//	Singletone GameController
		get {
			if(_instance == null)
				_instance = FindObjectOfType<GameController>();
			return _instance;
		}
	}

	Camera cam;
	GameObject grabbedDetail;
	/// <summary>
	/// Squared camera distance of the best candidate in FindGrabbed's second pass; each call resets
	/// it to 999999.
	/// </summary>
	float dist;
	public LayerMask detailsOnly;
	public LayerMask raycastPlaneOnly;
	public Item closestItem;
	Item closestItemTemp;

	public Transform planeForItemsInHands;
	Item itemInHands;
	/// <summary>
	/// True when the last clicked part is an Instrument; while holding, this decides whether a
	/// target part is also tracked.
	/// </summary>
	bool instrumentInHands;
	bool hoodTaped;
	Vector3 targetPosition;
	Item itemUnderInstrument;
	/// <summary>
	/// While true, Update ignores input and only bobs the held tool, until
	/// CompleteWorkWithInstrument clears it.
	/// </summary>
	bool isWorkingWithInstrument;

	public itemSpecial hood;

	Instrument[] allInstruments;
	public GameObject wrongInstrumentWarning;
	public Image wrongInstrumentIcon;

	[Header("Panels")]
	public WinPanel winPanel;
	public GameObject areYouSureFinishPanel;


	float adsCooldown = 150;



	void Start() {
		// The held part's y and z stay at the plane's starting values; only x follows the pointer.
		targetPosition = planeForItemsInHands.transform.position;
		allInstruments = FindObjectsOfType<Instrument>();
		cam = Camera.main;
	}

	void Update() {
		if (!isWorkingWithInstrument){
			// Presses over UI elements are ignored, so buttons don't also grab parts.
			if (Input.GetMouseButtonDown (0) && !EventSystem.current.IsPointerOverGameObject ()) {
				FindGrabbed ();
				PickUpItem ();
			}
			if (Input.GetMouseButton (0) && itemInHands) {
				ManageItemInHands ();
			}
			if (Input.GetMouseButtonUp (0) && itemInHands) {
				ReleaseItemInHands ();
			}
		}else{
			// The vertical speed is 0.2*sin(5t) units per second, so the tool drifts up and down
			// by roughly 0.04 units around where it was.
			itemInHands.transform.position += Vector3.up * Mathf.Sin(Time.time*5f) *Time.deltaTime*.2f;
		}
	}

	void FindGrabbed(){
		dist = 999999;
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		closestItem = null;
		// The nearest hit within 1000 units is the default pick; the reachability loop below can
		// replace it.
		if (Physics.Raycast (ray, out hit, 1000, detailsOnly)) {
			closestItem = hit.transform.GetComponent<Item> ();
			RaycastHit[] hits = Physics.RaycastAll (ray, 10000, detailsOnly);
			bool reachableFound = false;
			int level = ColorizatorAdvisor.Instance.currentLevel ();
			bool everyPartOnTable = ColorizatorAdvisor.Instance.everyPartIsOnTable ();
			// Every reachable hit overwrites the pick, so the last reachable one in the returned
			// array is kept.
			for (int i = 0; i < hits.Length; i++) {
				Item item = hits[i].transform.GetComponent<Item> ();
				// Reachable means one of two cases. While parts remain off the table, index equals
				// level or is 0; once every part is on the table, only index level+1 counts.
				// Example: with level 2 and parts still off the table, indices 0 and 2 pass and 3
				// does not.
				int itemInd = ColorizatorAdvisor.Instance.getItemLevelIndex (item);
				//порядок важен !!! Проверка на доступность
				if((itemInd == level || itemInd == 0) && !everyPartOnTable || level+1 == itemInd && everyPartOnTable){
					
					
					reachableFound = true;
					closestItem = item;
				}
			}

			// A part in the car with nothing reachable along the ray is never picked.
			if(closestItem.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar && !reachableFound){
				closestItem = null;
				return;
			}

			// If the pointer is over the part already held, take the nearest other part on the ray
			// instead, using the squared distance from the camera to each hit's transform.
			if (closestItem == itemInHands) {
				RaycastHit[] hits1 = Physics.RaycastAll (ray, 10000, detailsOnly);
				float checkDist = 0;
				for (int i = 0; i < hits1.Length; i++) {
					checkDist = (cam.transform.position - hits1[i].transform.position).sqrMagnitude;
					if (checkDist < dist) {
						closestItemTemp = hits1[i].transform.GetComponent<Item> ();
						if (closestItemTemp != null && closestItemTemp != itemInHands) {
							dist = checkDist;
							closestItem = closestItemTemp;
						}
					}
				}
			}
			// This is an exact type match, so only an itemSpecial instance itself counts as the
			// hood.
			hoodTaped = closestItem.GetType () == typeof(itemSpecial);

			if (hoodTaped){
				hood = (itemSpecial)closestItem;
			}

			// Parts in the car can't be picked while the hood is closed. hood must already
			// be set, or this throws.
			if(hood.isOpen == false && !hoodTaped && closestItem.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar){
				closestItem  = null;
			}
		}
	}

	/// <summary>
	/// Puts a blocker aura on each part still in a place listed in blockedBy and returns true if it
	/// finds any, so checking a part also highlights its blockers.
	/// </summary>
	bool HighLightBlockers(Item item){
		bool res = false;
		for(int i = 0; i < item.myLastPlace.blockedBy.Length ; i++){
				if(item.myLastPlace.blockedBy[i].item != null ){
					res = true;
					AllColors.Instance.CreateNewAura(item.myLastPlace.blockedBy[i].item, Colorizator.AuraType.blockerDetail);
				}	


		}
		return res;
	}

	void PickUpItem(){
		if (closestItem != null) {
			// This is set even when the hood or blocker branch runs, so it reflects the last
			// clicked part.
			instrumentInHands = closestItem.GetType () == typeof(Instrument);
			if (hoodTaped) {
				((itemSpecial)closestItem).Tap ();
			} else if(!HighLightBlockers(closestItem)){
				// A connected part can't be lifted; it only shows the connected aura.
				if(closestItem.isConnected){
					AllColors.Instance.CreateNewAura(closestItem, Colorizator.AuraType.detailConnected);

				}else{
					itemInHands = closestItem;
					itemInHands.TakeItem ();
					// ItemPlacesController marks the places the taken part may go.
					ItemPlacesController.Instance.SetGoodPlaces (itemInHands);
				}

			}else{
				// A blocked part gets the connected aura on top of its blockers' auras.
				AllColors.Instance.CreateNewAura(closestItem, Colorizator.AuraType.detailConnected);
			}
		}
	}

	void ManageItemInHands(){
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);

		if (instrumentInHands) {
			// With a tool in hand, FindGrabbed runs every frame, so closestItem follows the part
			// under the pointer and becomes the tool's target on release.
			FindGrabbed ();
			if (closestItem) {
				// Auras are swapped only when the target changes, not every frame.
				if (itemUnderInstrument != closestItem) {
					AllColors.Instance.RemoveAura(itemUnderInstrument, Colorizator.AuraType.detailFitsInstrument);
					AllColors.Instance.RemoveAura(itemUnderInstrument, Colorizator.AuraType.wrongInstrument);
					itemUnderInstrument = closestItem;
					if(closestItem.instrumentType == itemInHands.instrumentType){
						AllColors.Instance.CreateNewAura(itemUnderInstrument, Colorizator.AuraType.detailFitsInstrument);
					}else{
						AllColors.Instance.CreateNewAura(itemUnderInstrument, Colorizator.AuraType.wrongInstrument);
					}
				}
			} else {
				AllColors.Instance.RemoveAura(itemUnderInstrument, Colorizator.AuraType.detailFitsInstrument);
				AllColors.Instance.RemoveAura(itemUnderInstrument, Colorizator.AuraType.wrongInstrument);
				itemUnderInstrument = null;
			}
		}
		RaycastHit hit;
		// Without a hit on the plane layer, the last target is kept.
		if (Physics.Raycast (ray, out hit, 100, raycastPlaneOnly))
			targetPosition = new Vector3 (hit.point.x, targetPosition.y, targetPosition.z);
		// At rate deltaTime*5, each frame at 60 fps closes about 1/12 of the gap.
		itemInHands.transform.position = Vector3.Lerp (itemInHands.transform.position, targetPosition, Time.deltaTime * 5);
		
		// Keeps the drop place current; ReleaseItemInHands reads whereItemWillBeDropped.
		ItemPlacesController.Instance.FindClosestPlaceToReleaseItem (itemInHands);
	}

	void ReleaseItemInHands(){
		ItemPlacesController.Instance.ClearAllPlacesAuras ();
		AllColors.Instance.RemoveAura(closestItem, Colorizator.AuraType.detailFitsInstrument);
		AllColors.Instance.RemoveAura(closestItem, Colorizator.AuraType.wrongInstrument);
		itemUnderInstrument = null;

		// A tool takes effect only on an unblocked part in the car of the same instrument type;
		// otherwise it is simply put down.
		if (instrumentInHands && closestItem && !hoodTaped && closestItem.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar 
			&& closestItem.instrumentType == itemInHands.instrumentType && !HighLightBlockers(closestItem)) {

			isWorkingWithInstrument = true;
			// The tool stays in itemInHands during the work. CompleteWorkWithInstrument clears
			// instrumentInHands before calling this method again, so that call takes the drop
			// path.
			WorkingWithInstrument.Instance.StartWorking ((Instrument)itemInHands,closestItem.isConnected); 
		} else {
			if(instrumentInHands && closestItem && !hoodTaped && closestItem.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar 
				&& closestItem.instrumentType != itemInHands.instrumentType){
				wrongInstrumentWarning.SetActive(true);
				// Shows the icon of an instrument of the part's type; if several match, the last
				// one in allInstruments wins.
				for(int i = 0; i < allInstruments.Length ; i ++){
					if(allInstruments[i].instrumentType == closestItem.instrumentType){
						wrongInstrumentIcon.sprite = allInstruments[i].characteristic.icon;
					}
				}
			}

			// The old place is emptied before the new one is filled, so dropping back on the same
			// place still leaves it occupied.
			itemInHands.myLastPlace.item = null;
			itemInHands.myLastPlace = ItemPlacesController.Instance.whereItemWillBeDropped;
			itemInHands.myLastPlace.item = itemInHands;
			itemInHands.ReleaseItem ();
			// The award depends on the landing place: inside the car counts as placed, anywhere
			// else as taken.
			if (itemInHands.myLastPlace.placeType == ItemPlace.PlaceType.InsideCar) {
				AwardsManager.Instance.FinishWorkWithItem(itemInHands, AwardType.part_placed);
			} else {
				AwardsManager.Instance.FinishWorkWithItem(itemInHands, AwardType.part_taken);
			}
			itemInHands = null;
		}
	}

	public void CompleteWorkWithInstrument(){
		instrumentInHands = false;
		isWorkingWithInstrument = false;
		// The award follows the state before the flip: a connected part counts as released, an
		// unconnected one as fixated.
		if (closestItem.isConnected) {
			AwardsManager.Instance.FinishWorkWithItem(closestItem, AwardType.part_released);
		} else {
			AwardsManager.Instance.FinishWorkWithItem(closestItem, AwardType.part_fixated);
		}

		closestItem.isConnected = !closestItem.isConnected;
		ReleaseItemInHands ();
	}

	/// <summary>
	/// Also used for running out of time. It freezes time, fills the panel, and logs a win or loss
	/// event with the mission difficulty.
	/// </summary>
	public void Win(bool outOfTime = false){
		SetTimeScale (0f);
		winPanel.SetTexts (outOfTime);
		Debug.Log("Win!");
		if(outOfTime){
			LANRIDORFlurry.Instance.pSetEventStr("Lose Level "+MissionController.Instance.difficulty);
		}else{
			LANRIDORFlurry.Instance.pSetEventStr("Win Level "+MissionController.Instance.difficulty);
		}
	}

	public void HoodClosing(){
		areYouSureFinishPanel.SetActive (true);
	}

	public void BTN_Pause(){
		SetTimeScale (0f);
		GBNHZshow.Instance.Show ("pause");
	}

	public void BTN_BackToMenu(){
		SetTimeScale (1f);
		// timeScale is restored first because a pause sets it to 0 and the value carries over into
		// the loaded scene.
		SceneManager.LoadScene (0);
	}

	public void BTN_Resume(){
		SetTimeScale (1f);
	}

	public void BTN_Restart(){
		SetTimeScale (1f);
		LANRIDORFlurry.Instance.pSetEventStr("Replay Level "+MissionController.Instance.difficulty);
		SceneManager.LoadScene (1);
	}

	public void SetTimeScale(float amount){
		Time.timeScale = amount;
	}

}
