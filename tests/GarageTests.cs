/*
 * These tests drive the garage through text commands, as a player would, then check the scene
 * objects, the saved prefs, the log and the time scale. Each test starts in the garage because the
 * constructor clicks Play after the harness loads the menu. OpenHood and HasAura are shared steps.
 * The tests check rewards, bolts and blockers, the held part's behaviour, advice auras, the timer,
 * the buttons, the camera and the tutorial.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The garage, played from the menu as a player would.</summary>
public class GarageTests : Harness
{
	public GarageTests () { Run ("click Play"); }

	/// <summary>
	/// Opening takes a press and a release on Hood, then one second so the hood has finished
	/// opening before the next command.
	/// </summary>
	void OpenHood () { Run ("press Hood", "release", "wait 1"); }

	/// <summary>
	/// This is true when any colorizator on the named item has the given aura type; an item with no
	/// colorizators gives false.
	/// </summary>
	static bool HasAura (string item, Colorizator.AuraType type)
	{
		return Find<Item> (item).myColorizators.Any (c => c.auraType == type);
	}

	[Fact]
	public void RepairPaysEachStepAndWins ()
	{
		OpenHood ();
		Run ("drag PartA Table2");
		// Money climbs 10, 30, 80 and then 190 as each repair step pays out.
		Assert.Equal (10, Money);
		Assert.Equal ("+10", Shown ("AwardText"));
		Assert.True (Find<RectTransform> ("AwardSign").anchoredPosition.y > 0);
		// PartB has to be off PlaceB before the wrench can work on CorruptedPart. The tool bar and
		// its sound are checked mid-release, and the three-second wait outlasts the release.
		Run ("drag PartB Table3", "press Wrench", "move CorruptedPart", "release");
		Assert.Equal ("Releasing...", Shown ("ToolText"));
		Assert.Equal ("WrenchIcon", Find<Image> ("ToolIcon").sprite.name);
		Assert.True (Find<AudioSource> ("Sounds").isPlaying);
		Assert.Equal (-150, GameObject.Find ("Sparks").transform.position.x);
		Run ("wait 3");
		Assert.Null (GameObject.Find ("ToolBar"));
		Assert.False (Find<Item> ("CorruptedPart").isConnected);
		Assert.Equal (30, Money);
		Run ("drag CorruptedPart Trash", "drag GoodPart PlaceC", "drag Wrench GoodPart", "wait 3", "drag PartA PlaceA", "drag PartB PlaceB");
		Assert.Equal (80, Money);
		Assert.Null (GameObject.Find ("WinPanel"));
		Run ("drag Wrench PartA", "wait 3");
		Assert.Equal (190, Money);
		Assert.Equal (1, PlayerPrefs.GetInt ("completed_1"));
		// The win panel's reward texts line up with their names in order, and the parts reward of
		// 90 plus the repair reward of 100 give the total of 190.
		Assert.Equal (new[] { "+90", "+100", "+190", "190" }, new[] { "PartsReward", "RepairReward", "CarReward", "TotalCash" }.Select (Shown));
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("Analytics event: Win Level 1", Log);
		// The award sign is gone four seconds after the win, even though the time scale is 0.
		Run ("wait 4");
		Assert.Null (GameObject.Find ("AwardSign"));
		Run ("click Menu");
		Assert.Equal ("190", Shown ("Money"));
	}

	[Fact]
	public void ClosedHoodLayersBoltsToolsAndBlockersKeepPartsInPlace ()
	{
		Item partA = Find<Item> ("PartA"), corrupted = Find<Item> ("CorruptedPart"), good = Find<Item> ("GoodPart");
		// With the hood still closed, the drag is refused and PartA stays on PlaceA.
		Run ("drag PartA Table2");
		Assert.Equal ("PlaceA", partA.myLastPlace.name);
		OpenHood ();
		// While PartB still sits on it, pressing CorruptedPart adds no aura.
		Run ("drag PartA Table2", "press CorruptedPart", "release");
		Assert.Empty (corrupted.myColorizators);
		Run ("drag PartB Table3", "press CorruptedPart");
		Assert.True (HasAura ("CorruptedPart", Colorizator.AuraType.detailConnected));
		// A bolted part dropped elsewhere goes back to PlaceC.
		Run ("move Table4", "release");
		Assert.Equal ("PlaceC", corrupted.myLastPlace.name);
		// The screwdriver is the wrong tool here: a warning shows the wrench icon and the part
		// stays bolted.
		Run ("drag Screwdriver CorruptedPart");
		Assert.NotNull (GameObject.Find ("WrongToolWarning"));
		Assert.Equal ("WrenchIcon", Find<Image> ("RightToolIcon").sprite.name);
		Assert.True (corrupted.isConnected);
		// With PartA back on PlaceA in front of it, the wrench cannot bolt GoodPart; PartA gets
		// the blocker aura instead.
		Run ("drag Wrench CorruptedPart", "wait 3", "drag CorruptedPart Trash", "drag GoodPart PlaceC", "drag PartA PlaceA", "drag Wrench GoodPart");
		Assert.True (HasAura ("PartA", Colorizator.AuraType.blockerDetail));
		Assert.False (good.isConnected);
	}

	[Fact]
	public void HeldPartFollowsTheCursorToTheNearestPlaceThatTakesIt ()
	{
		OpenHood ();
		Run ("press PartA", "move Table4");
		Item partA = Find<Item> ("PartA");
		// The held part follows the cursor, so its x ends near Table4's position.
		Assert.InRange (partA.transform.position.x, 115, 125);
		Assert.True (HasAura ("Table4", Colorizator.AuraType.possibleDetailPlace));
		Assert.False (HasAura ("Table1", Colorizator.AuraType.possibleDetailPlace));
		// PlaceD does not take PartA, so the part goes back to its last place.
		Run ("move PlaceD", "release");
		Assert.Equal ("PlaceA", partA.myLastPlace.name);
		// Dropped on Table1, the part lands on Table2 instead.
		Run ("drag PartA Table1");
		Assert.Equal ("Table2", partA.myLastPlace.name);
		Run ("drag PartA Table4");
		Assert.Equal ("Table4", partA.myLastPlace.name);
		Assert.Same (partA, Find<ItemPlace> ("Table4").item);
		Assert.Null (Find<ItemPlace> ("PlaceA").item);
	}

	[Fact]
	public void AdviceAurasFadeInPulseAndFadeOut ()
	{
		MissionController.Instance.detailsLayers[0].details.Add (null);
		OpenHood ();
		Run ("press PartA", "move Table2");
		Input.SetMouseButton (false);
		Player.Wait (0.04f);
		Colorizator advice = Find<Item> ("PartB").myColorizators.Single (c => c.auraType == Colorizator.AuraType.advice);
		Material material = advice.GetComponent<Renderer> ().material;
		// This takes 60 samples 0.04 s apart, 2.4 s in all. The first sample is still fading in.
		// After the first 20 samples (0.8 s), the alpha pulses between a low of 0.45–0.6 and a
		// high above 0.9.
		float[] alphas = Enumerable.Range (0, 60).Select (i => { Run ("wait 0.04"); return material.color.a; }).ToArray ();
		Assert.True (alphas[0] < 0.2f);
		Assert.InRange (alphas.Skip (20).Min (), 0.45f, 0.6f);
		Assert.True (alphas.Skip (20).Max () > 0.9f);
		// Once PartB is placed, the advice moves on to CorruptedPart, and the old advice object is
		// destroyed within two seconds.
		Run ("drag PartB Table3");
		Assert.True (HasAura ("CorruptedPart", Colorizator.AuraType.advice));
		Run ("wait 2");
		// A destroyed Unity object tests false.
		Assert.False (advice);
		Assert.Empty (Find<Item> ("PartB").myColorizators);
	}

	[Fact]
	public void NoAdviceAurasAtDifficultyZero ()
	{
		PlayerPrefs.SetInt ("difficulty", 0);
		// The restart makes the difficulty 0 setting take effect. The advisor still focuses PartB
		// but shows no aura, and there is no timer.
		Run ("click Restart");
		OpenHood ();
		Run ("drag PartA Table2");
		Assert.Contains (Find<Item> ("PartB"), ColorizatorAdvisor.Instance.focusedItems);
		Assert.Empty (Find<Item> ("PartB").myColorizators);
		Assert.Null (GameObject.Find ("Timer"));
	}

	[Fact]
	public void TimerCountsDownAndRunsOut ()
	{
		Run ("wait 1");
		// One second in, the timer reads 1:28. After 89 more seconds (90 since Play), the level is
		// lost.
		Assert.Equal ("1:28", Shown ("Timer"));
		Run ("wait 89");
		Assert.Equal ("Out of time", Shown ("WinHeader"));
		Assert.Contains ("Analytics event: Lose Level 1", Log);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void ButtonsPauseResumeRestartAndLeave ()
	{
		Run ("click Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.Contains ("Ad placement: pause", Log);
		Run ("click Resume");
		Assert.Equal (1, Time.timeScale);
		OpenHood ();
		Assert.Null (GameObject.Find ("AreYouSureFinish"));
		Run ("drag PartA Table2", "click Restart");
		Assert.Equal ("PlaceA", Find<Item> ("PartA").myLastPlace.name);
		Assert.Contains ("Analytics event: Replay Level 1", Log);
		OpenHood ();
		// The first press on the hood asks for no confirmation, but the second one brings up the
		// finish prompt.
		OpenHood ();
		Assert.NotNull (GameObject.Find ("AreYouSureFinish"));
		Run ("click Finish");
		Assert.NotNull (GameObject.Find ("ItemsShop"));
	}

	[Fact]
	public void CameraPansAtTheEdgesAndZooms ()
	{
		Transform camera = Camera.main.transform;
		// Holding the pointer near the left edge for a second pans the camera to an x below -40.
		Run ("press 50 300", "wait 1", "release");
		Assert.True (camera.position.x < -40);
		Run ("click ZoomIn", "wait 1", "click ZoomStop", "wait 1");
		// Zoom moves the camera along z: in brings it above -10.5, and out takes it below -19.5.
		Assert.True (camera.position.z > -10.5f);
		Run ("click ZoomOut", "wait 2", "click ZoomStop", "wait 1");
		Assert.True (camera.position.z < -19.5f);
	}

	[Fact]
	public void TutorialStepsPassOnlyWhenDone ()
	{
		Run ("scene 2");
		Assert.Equal ("Trainee #1", Shown ("TaskId"));
		Assert.False (Find<CameraMovement> ("MainCamera").freeMove);
		// Next does nothing until the step's task is done. Opening the hood passes step 1, and
		// putting PartA on a table passes step 2 and wins.
		Run ("click Next");
		Assert.Equal ("Trainee #1", Shown ("TaskId"));
		OpenHood ();
		Assert.Equal ("Trainee #2", Shown ("TaskId"));
		Assert.Equal ("Put part A on the table", Shown ("TaskText"));
		Run ("click Next");
		Assert.Equal ("Trainee #2", Shown ("TaskId"));
		Run ("drag PartA Table3", "click Next");
		Assert.Contains ("Win!", Log);
		Assert.NotNull (GameObject.Find ("WinPanel"));
	}
}
