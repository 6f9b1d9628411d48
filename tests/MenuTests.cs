/*
 * These tests cover the menu: the cloud book loader, the shop slots and pages, balance rules,
 * skill upgrades and localized texts. Several tests build bare objects through Engine.Build and
 * set private fields through Scenes.SetPrivate. Fired watches an event around an action. Money
 * comes from the saved "%MONEY%" pref that buying and SaveVariable change.
 */
using System;
using System.IO;
using System.Linq;
using BraroLia.LANRIDORShop;
using BraroLia.LANRIDORShop.ItemsShop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, its cloud book and its shops.</summary>
public class MenuTests : Harness
{
	/// <summary>
	/// This adds a listener, runs the action, removes the listener, and reports whether the named
	/// event was raised while the action ran.
	/// </summary>
	static bool Fired (string eventName, Action action)
	{
		bool fired = false;
		UnityEngine.Events.UnityAction listener = () => fired = true;
		LANRIDOREventManager.AddEventListener (eventName, listener);
		action ();
		LANRIDOREventManager.RemoveEventListener (eventName, listener);
		return fired;
	}

	[Fact]
	public void CloudBookFillsTheShopAndTheBalance ()
	{
		Find<CustomLoadFromCloud> ("CloudLoader").Restart ();
		// Loading takes two steps: the loading panel is up after the first and gone after the
		// second.
		Player.Wait (Player.Step);
		Assert.NotNull (GameObject.Find ("LoadingPanel"));
		Player.Wait (Player.Step);
		Assert.Null (GameObject.Find ("LoadingPanel"));
		Assert.Equal ("Old wrench", Shown ("Slot1Title"));
		Assert.Equal ("Worktime: 2.5s", Shown ("Slot2Description"));
		Assert.True (LANRIDORShopBalance.Instance.IsInited);

		// The test copies the game sheets into a temporary book and replaces the crowbar sheet
		// with one row: Cloud wrench, costing 5, with worktime 1.
		string book = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Directory.CreateDirectory (Path.Combine (book, "game"));
		foreach (string sheet in Directory.GetFiles (Path.Combine (LANRIDORCloud.folder, "game")))
			File.Copy (sheet, Path.Combine (book, "game", Path.GetFileName (sheet)));
		File.WriteAllText (Path.Combine (book, "game", "shop_crowbars.csv"), "name,cost,worktime\nCloud wrench,5,1\n");
		LANRIDORCloud.folder = book;
		// The stored selection 2 points past the one row, yet after the reload Slot1 is selected
		// and its worktime 1 is saved.
		PlayerPrefs.SetInt ("shop_crowbars_selected", 2);
		var loader = Find<CustomLoadFromCloud> ("CloudLoader");
		Assert.True (Fired (LANRIDOREvent.CLOUD_LOADED, () => { loader.UpdateData (); Player.Wait (Player.Step); }));
		Assert.Equal ("Cloud wrench", Shown ("Slot1Title"));
		Assert.Null (GameObject.Find ("Slot2Title"));
		Assert.NotNull (GameObject.Find ("Slot1Selected"));
		Assert.Equal (1, PlayerPrefs.GetFloat ("shop_crowbars_worktime"));

		// If the folder does not exist, no CLOUD_LOADED event is raised, a connection message is
		// logged, and the slots keep their last data.
		LANRIDORCloud.folder = Path.Combine (book, "nothing");
		Assert.False (Fired (LANRIDOREvent.CLOUD_LOADED, () => { loader.UpdateData (); Player.Wait (Player.Step); }));
		Assert.Contains ("Не удалось подключиться к облаку", Log);
		Assert.Equal ("Cloud wrench", Shown ("Slot1Title"));
		Directory.Delete (book, true);
	}

	/// <summary>
	/// Two rows are tested. One is a book with a characters sheet, which lists each character with
	/// its numbers. The other is a missing book, which reports that the cloud is out of reach and
	/// has no data. Both show the ads message.
	/// </summary>
	[Theory]
	[InlineData ("testads", "Облако доступно\nЗагружены данные из <b>облака</b>\n0 - Mechanic (30) <color=red>100</color>\n1 - Master (45) <color=red>150.5</color>")]
	[InlineData ("missing", "<color=red>Облако недоступно</color>\nДанных в файле нет")]
	public void TestAdsListsTheCharactersSheetAndTheAdsAnswer (string bookId, string listed)
	{
		Text chars = null;
		GameObject panel = null;
		Engine.Build (() => {
			var ads = new GameObject ("TestAds").AddComponent<TestAds> ();
			panel = new GameObject ("Panel");
			chars = new GameObject ("Chars").AddComponent<Text> ();
			Scenes.SetPrivate (ads, "loadingPanel", panel);
			Scenes.SetPrivate (ads, "charText", chars);
			Scenes.SetPrivate (ads, "bookId", bookId);
		});
		// The panel is shown after the first step and hidden once the listing is written after the
		// second.
		Player.Wait (Player.Step);
		Assert.True (panel.activeSelf);
		Player.Wait (Player.Step);
		Assert.Contains (listed, chars.text);
		Assert.Contains ("Не загружены данные по Crosspromo и Youtube", chars.text);
		Assert.False (panel.activeSelf);
	}

	[Fact]
	public void AwardsFallBackToDefaultsWithoutASheet ()
	{
		// Four empty awards are given. With an empty sheet name, each is filled with a win of 10
		// and a message is logged.
		AwardDownloader.awards = new AwardDownloader.Award[4];
		Engine.Build (() => new GameObject ("Awards").AddComponent<AwardDownloader> ().sheetName = "");
		Player.Wait (Player.Step);
		Assert.Contains ("Sheetname is empty!", Log);
		Assert.All (AwardDownloader.awards, award => Assert.Equal (10, award.win));
	}

	[Fact]
	public void BuyingPaysOrIsRefusedAndSelectingSetsToolAndCar ()
	{
		// With 400, Slot2 costs 100 and leaves 300, moving the selection from Slot1 to Slot2.
		// CarSlot3 is then refused with NO_MONEY, and CarSlot2 takes the remaining 300.
		PlayerPrefs.SetFloat ("%MONEY%", 400);
		Assert.NotNull (GameObject.Find ("Slot1Selected"));
		Run ("click Slot2Buy");
		Assert.Equal (300, Money);
		Assert.Equal ("300", Shown ("Money"));
		Assert.Equal (1, PlayerPrefs.GetInt ("HAS Wrench"));
		Assert.Null (GameObject.Find ("Slot2Buy"));
		Assert.NotNull (GameObject.Find ("Slot2Selected"));
		Assert.Null (GameObject.Find ("Slot1Selected"));
		Assert.Contains ("Ad placement: buyitem", Log);
		Assert.Contains ("Analytics event: Buy Item = Wrench", Log);

		Run ("click CarsTab");
		Assert.True (Fired (LANRIDOREvent.NO_MONEY, () => Run ("click CarSlot3Buy")));
		Assert.Equal (300, Money);
		Run ("click CarSlot2Buy", "click Play");
		Assert.Equal (0, Money);
		// In the garage, the bought wrench works for 2.5 s and the screwdriver for 2 s, and only
		// the second car body is active.
		Assert.Equal (2.5f, Find<Instrument> ("Wrench").workTime);
		Assert.Equal (2, Find<Instrument> ("Screwdriver").workTime);
		Assert.Equal (new[] { false, true, false }, Find<CarSelector> ("CarSelector").carBodies.Select (body => body.activeSelf));
		Run ("click Menu", "click Slot1Select");
		// Selecting Slot1 again saves worktime 3 and selected index 0.
		Assert.Equal (3, PlayerPrefs.GetFloat ("shop_crowbars_worktime"));
		Assert.Equal (0, PlayerPrefs.GetInt ("shop_crowbars_selected"));
	}

	[Fact]
	public void ShopPagesStopAtBothEnds ()
	{
		Assert.Null (GameObject.Find ("Prev"));
		// Three Next clicks reach the last page, where Next is hidden and slots 4–6 show. Calling
		// NextPage there leaves pageIndex at 3.
		Run ("click Next", "click Next", "click Next");
		Assert.Null (GameObject.Find ("Next"));
		Assert.Equal (new[] { "Slot4Title", "Slot5Title", "Slot6Title" }, UnityEngine.Object.FindObjectsOfType<LANRIDORItemSlot> ().Select (slot => slot.titleText.name));
		var shop = Find<LANRIDORItemsShop> ("ItemsShop");
		shop.NextPage ();
		Assert.Equal (3, shop.pageIndex);
		Run ("click Prev", "click Prev", "click Prev");
		Assert.Null (GameObject.Find ("Prev"));
		Assert.NotNull (GameObject.Find ("Slot1Title"));
		// The page survives a reload of scene 0: after one Next, Slot4Title shows and Slot1Title
		// does not.
		Run ("click Next", "scene 0");
		Assert.Null (GameObject.Find ("Slot1Title"));
		Assert.NotNull (GameObject.Find ("Slot4Title"));
	}

	[Fact]
	public void BalanceRulesReadTheBooksSheets ()
	{
		LANRIDORShopBalance balance = LANRIDORShopBalance.Instance;
		// For speed, levels 0, 1 and 3 give values 10, 12 and 20, and level 4 gives 0. Costs for
		// levels 0–2 are 50, 100 and 200, and level 3 gives 0. An unknown skill costs 0.
		Assert.Equal (new[] { 10, 12, 20, 0 }, new[] { 0, 1, 3, 4 }.Select (level => balance.GetSkillValue ("speed", level)));
		Assert.Equal (new[] { 50, 100, 200, 0 }, new[] { 0, 1, 2, 3 }.Select (level => balance.GetSkillCost ("speed", level)));
		Assert.Equal (0, balance.GetSkillCost ("nothing", 0));
		CharacterSkill master = balance.GetCharacterSkill ("Master", "accuracy");
		Assert.Equal ((1, 3, 1), (master.minLevel, master.maxLevel, master.currentLevel));
		// An unknown skill or character gives null.
		Assert.Null (balance.GetCharacterSkill ("Master", "nothing"));
		Assert.Null (balance.GetCharacterSkill ("Nobody", "speed"));
		Assert.Equal (0, PlayerPrefs.GetInt ("HAS Master"));
		Assert.Equal (1, PlayerPrefs.GetInt ("HAS Mechanic"));

		// Three upgrades from level 1 stop at the maximum of 3, and that level is saved under the
		// character_skill_LEVEL key.
		master.Upgrade ();
		master.Upgrade ();
		master.Upgrade ();
		Assert.Equal (3, master.currentLevel);
		Assert.Equal (3, PlayerPrefs.GetInt ("Master_accuracy_LEVEL"));
		// A new skill reads the saved level back: 3 with last argument 5, but 2 with last argument
		// 2.
		Assert.Equal (3, new CharacterSkill ("accuracy", "Master", 0, 5).currentLevel);
		Assert.Equal (2, new CharacterSkill ("accuracy", "Master", 0, 2).currentLevel);
	}

	[Fact]
	public void SkillSlotShowsLevelsAndUpgradesForMoney ()
	{
		Sprite active = new Sprite (), available = new Sprite (), disabled = new Sprite ();
		LANRIDORSkillSlot slot = null;
		Engine.Build (() => {
			slot = new GameObject ("SkillSlot").AddComponent<LANRIDORSkillSlot> ();
			slot.activeLevel = active;
			slot.availableLevel = available;
			slot.disabledLevel = disabled;
			slot.levelIndicators = Enumerable.Range (0, 4).Select (i => new GameObject ("Level" + i).AddComponent<Image> ()).ToArray ();
			slot.descriptionText = new GameObject ("SkillName").AddComponent<Text> ().gameObject.AddComponent<LANRIDORTextLocalizator> ();
			slot.costText = new GameObject ("SkillCost").AddComponent<Text> ().gameObject.AddComponent<LANRIDORTextLocalizator> ();
			slot.buyButton = new GameObject ("Upgrade");
			slot.costObject = new GameObject ("CostObject");
		});
		// With 120, the first upgrade costs 50 and leaves 70, and the next level then costs 100.
		PlayerPrefs.SetFloat ("%MONEY%", 120);
		CharacterSkill skill = LANRIDORShopBalance.Instance.GetCharacterSkill ("Mechanic", "speed");
		slot.ShowSkill (skill, 0, true);
		Assert.Equal ("speed", Shown ("SkillName"));
		Assert.Equal ("50", Shown ("SkillCost"));

		Assert.True (Fired (LANRIDOREvent.BUY, slot.Upgrade));
		Assert.Equal (70, Money);
		Assert.Equal ("70", Shown ("Money"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Mechanic_speed_LEVEL"));
		Assert.Equal ("100", Shown ("SkillCost"));
		// The four indicators show level 1 as active, the next two as available and the last as
		// disabled.
		Assert.Equal (new[] { active, available, available, disabled }, slot.levelIndicators.Select (image => image.sprite));

		// 70 is less than 100, so the upgrade is refused: NO_MONEY is raised and the level and
		// money stay as they were.
		Assert.True (Fired (LANRIDOREvent.NO_MONEY, slot.Upgrade));
		Assert.Equal (1, skill.currentLevel);
		Assert.Equal (70, Money);
	}

	[Fact]
	public void TextsShowTheirKeyWithVariablesAndFollowThem ()
	{
		LANRIDORTextLocalizator text = null;
		Engine.Build (() => text = new GameObject ("Note").AddComponent<Text> ().gameObject.AddComponent<LANRIDORTextLocalizator> ());
		text.TextKey = "Cost: %PRICE% of %MONEY%";
		// A variable that has not been set shows as 0.
		Assert.Equal ("Cost: 0 of 0", Shown ("Note"));
		// SetVariable changes only the shown value, while SaveVariable also writes the pref, so
		// Money reads 42 and "%PRICE%" stays 0. The text follows both changes.
		LANRIDORVariables.Instance.SetVariable ("%PRICE%", 5);
		LANRIDORVariables.Instance.SaveVariable ("%MONEY%", 42);
		Assert.Equal ("Cost: 5 of 42", Shown ("Note"));
		Assert.Equal (42, Money);
		Assert.Equal (0, PlayerPrefs.GetFloat ("%PRICE%"));
		// A key without variables is shown as it stands.
		text.TextKey = "Speed";
		Assert.Equal ("Speed", Shown ("Note"));
	}
}
