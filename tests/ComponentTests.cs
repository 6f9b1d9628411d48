using System.Linq;
using BraroLia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The small parts, each hosted on the engine stand-in as its scene would hold it.</summary>
public class ComponentTests : Harness
{
	/// <summary>
	/// The inspector callback runs inside the build, so its values are set before the component's
	/// Awake and OnEnable, which Build sends once the callback returns.
	/// </summary>
	static T Host<T> (System.Action<T> inspector = null) where T : MonoBehaviour, new()
	{
		T component = null;
		Engine.Build (() => {
			component = new GameObject (typeof (T).Name).AddComponent<T> ();
			inspector?.Invoke (component);
		});
		return component;
	}

	[Fact]
	public void EventsReachTheirListenersUntilRemoved ()
	{
		// The same listener is added twice and two calls are expected, so duplicates count
		// separately; triggering an event nobody listens to, or removing from an unknown one, must
		// not throw.
		int calls = 0;
		UnityEngine.Events.UnityAction listener = () => calls++;
		LANRIDOREventManager.TriggerEvent ("nobody_listens");
		LANRIDOREventManager.AddEventListener ("test_event", listener);
		LANRIDOREventManager.AddEventListener ("test_event", listener);
		LANRIDOREventManager.TriggerEvent ("test_event");
		Assert.Equal (2, calls);
		LANRIDOREventManager.RemoveEventListener ("test_event", listener);
		LANRIDOREventManager.RemoveEventListener ("test_event", listener);
		LANRIDOREventManager.RemoveEventListener ("unknown_event", listener);
		LANRIDOREventManager.TriggerEvent ("test_event");
		Assert.Equal (2, calls);
	}

	[Fact]
	public void TextStylesApplyFromTheTableAndLiveInTestMode ()
	{
		// styles[1] serves TitleContent here: the text takes its size 30, grey colour and shadow
		// offset, and gets no Outline because useOutline is off.
		var styles = new[] { new TStyle (), new TStyle { textSize = 30, textColor = Color.grey, useOutline = false, shadowOffset = new Vector2 (1, -1) } };
		Text text = null;
		TextStyle style = null;
		Engine.Build (() => {
			new GameObject ("Styles").AddComponent<TextStylesBase> ().styles = styles;
			text = new GameObject ("Title").AddComponent<Text> ();
			style = text.gameObject.AddComponent<TextStyle> ();
			style.type = TextStyleType.TitleContent;
		});
		Assert.Equal (30, text.fontSize);
		Assert.Equal (Color.grey, text.color);
		Assert.Equal (1, text.GetComponent<Shadow> ().effectDistance.x);
		Assert.Null (text.GetComponent<Outline> ());
		styles[1].textSize = 40;
		Player.Wait (Player.Step);
		// After one wait the text still has size 30, so edits to the table reach it only once
		// isTest is set.
		Assert.Equal (30, text.fontSize);
		style.isTest = true;
		styles[1].useShadow = false;
		Player.Wait (Player.Step);
		Assert.Equal (40, text.fontSize);
		Assert.Null (text.GetComponent<Shadow> ());
		styles[1].useOutline = true;
		Player.Wait (Player.Step);
		styles[1].useShadow = true;
		Player.Wait (Player.Step);
		// GetComponents<Shadow> also matches Outline, which derives from Shadow, and lists
		// components in the order they were attached, so Outline must be added before the shadow.
		Assert.Equal (new[] { typeof (Outline), typeof (Shadow) }, text.GetComponents<Shadow> ().Select (effect => effect.GetType ()));
	}

	[Fact]
	public void ShopTabsShowOneWindow ()
	{
		var tabs = Find<LANRIDORTopPanelHelper> ("ShopTabs");
		Assert.Equal (new[] { tabs.tabOn, tabs.tabOff }, tabs.shopTabs.Select (tab => tab.sprite));
		Assert.Equal (new[] { true, false }, tabs.shopWindows.Select (window => window.activeSelf));
		Run ("click CarsTab");
		Assert.Equal (new[] { tabs.tabOff, tabs.tabOn }, tabs.shopTabs.Select (tab => tab.sprite));
		Assert.Equal (new[] { false, true }, tabs.shopWindows.Select (window => window.activeSelf));
	}

	[Fact]
	public void CompletionBarDailyRewardAndCheatsShowTheirState ()
	{
		PlayerPrefs.SetInt ("completed_1", 7);
		Sprite today = new Sprite ();
		GameObject cheat = null;
		Image bar = null, reward = null;
		Engine.Build (() => {
			bar = new GameObject ("Bar").AddComponent<Image> ();
			bar.gameObject.AddComponent<CompletionBar> ().playerPrefName = "completed_1";
			var daily = new GameObject ("Daily").AddComponent<DailyReward> ();
			daily.dayImages = new[] { new GameObject ("Day1").AddComponent<Image> (), new GameObject ("Day2").AddComponent<Image> () };
			daily.dayImages[0].sprite = today;
			daily.todayImage = reward = new GameObject ("Today").AddComponent<Image> ();
			cheat = new GameObject ("Cheat");
			new GameObject ("Cheats").AddComponent<CheatActivator> ().cheats = new[] { null, cheat };
		});
		// The cheat is already off before any frame runs, so that happens in Awake or OnEnable
		// during Build; the null first entry must be passed over without throwing.
		Assert.False (cheat.activeSelf);
		Player.Wait (Player.Step);
		Assert.Equal (0.7f, bar.fillAmount, 3);
		Assert.Same (today, reward.sprite);
	}

	[Fact]
	public void PanelHidesAfterItsTimeEachTimeItIsShown ()
	{
		var panel = Host<DeactivateAfterTime> ();
		// The panel must hide between 2.9 and 3.1 seconds, and after being shown again it stays up
		// for 2.9 seconds more, so its timer restarts.
		Player.Wait (2.9f);
		Assert.True (panel.gameObject.activeSelf);
		Player.Wait (0.2f);
		Assert.False (panel.gameObject.activeSelf);
		panel.gameObject.SetActive (true);
		Player.Wait (2.9f);
		Assert.True (panel.gameObject.activeSelf);
	}

	[Fact]
	public void WorldIsCreatedAndUIEventsReachAnalytics ()
	{
		GameObject world = null;
		Engine.Build (() => {
			world = new GameObject ("World");
			new GameObject ("Sign").AddComponent<Text> ().transform.SetParent (world.transform);
			new GameObject ("Init").AddComponent<InitWorld> ().world = world;
		});
		Player.Wait (Player.Step);
		Assert.Equal (2, Object.FindObjectsOfType<Text> ().Count (text => text.name == "Sign"));
		Host<FlurryHelper> ().pSetEventStr ("Shop opened");
		Assert.Contains ("Analytics event: Shop opened", Log);
	}

	[Fact]
	public void SwipeGivesPerFrameDeltasUntilReleased ()
	{
		var swipe = Host<SimpleSwipe> ();
		Input.mousePosition = new Vector3 (100, 100);
		Input.SetMouseButton (true);
		Player.Wait (Player.Step);
		Input.mousePosition = new Vector3 (110, 95);
		Player.Wait (Player.Step);
		// The mouse moved 10 right and 5 down in one frame, and dx and dy are expected as those
		// moves times Player.Step.
		Assert.Equal (10 * Player.Step, swipe.dx, 4);
		Assert.Equal (-5 * Player.Step, swipe.dy, 4);
		Input.SetMouseButton (false);
		Player.Wait (Player.Step);
		Assert.False (swipe.isOn);
		Input.mousePosition = new Vector3 (200, 95);
		Player.Wait (Player.Step);
		Assert.Equal (0, swipe.dx);
		swipe.SetIsOn (true);
		Input.mousePosition = new Vector3 (250, 95);
		Player.Wait (Player.Step);
		Assert.Equal (0, swipe.dx);
	}

	[Fact]
	public void SwipePanelFollowsTheDragWithinItsBorders ()
	{
		var panel = Host<SwipePanelLevel> (p => { p.leftBorderX = -300; p.speed = 1000; });
		Input.mousePosition = new Vector3 (0, 0);
		panel.SetActiveSwipe (true);
		Input.mousePosition = new Vector3 (200, 0);
		Player.Wait (0.1f);
		// With speed 1000 the panel is expected to reach the mouse's x of 200 within 0.1 s, to one
		// unit.
		Assert.Equal (200, panel.transform.position.x, 1);
		Input.mousePosition = new Vector3 (900, 0);
		Player.Wait (0.1f);
		Assert.Equal (Screen.width / 2, panel.transform.position.x);
		Input.mousePosition = new Vector3 (-900, 0);
		Player.Wait (0.1f);
		Assert.Equal (-300, panel.transform.position.x);
		panel.SetActiveSwipe (false);
		Input.mousePosition = new Vector3 (0, 0);
		Player.Wait (0.1f);
		Assert.Equal (-300, panel.transform.position.x);
	}
}
