/*
 * Drives the level-up, shop, customize and achievement scenes by pressing their handlers by name,
 * each test starting from a first run whose profile holds 100 coins. NewPlayerIn, Go and Press
 * advance frames after every press, so each assertion sees the scene after it has reacted. BuyPack
 * works the coin store, Events counts analytics rows in the file the Parse client writes, and
 * SavedAchievements reads the achievement list kept in PlayerPrefs. Reloading the profile with
 * ccProfile.Load checks that changes reached the data folder and were not only held in memory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level up, coin packs, customize and achievements, each reached as a new player reaches them.</summary>
public class ShopTests : GameTest
{
	/// <summary>A first run (nickname, first team) to the main menu, then the handler's scene.</summary>
	static void NewPlayerIn(string handler, string scene)
	{
		FirstRun();
		Go(handler, scene);
	}

	/// <summary>
	/// Runs one more frame after the scene loads, so the scene has started before anything in it is
	/// looked up.
	/// </summary>
	static void Go(string handler, string scene)
	{
		Press(handler);
		RunUntilScene(scene);
		Engine.RunFrame();
	}

	/// <summary>
	/// The handler name is the assertion message, so a handler that cannot be found fails the test
	/// by name instead of being skipped.
	/// </summary>
	static void Press(string handler)
	{
		Assert.True(Scenes.Press(handler), handler);
		Engine.RunFrame();
	}

	/// <summary>Opens the coin store if it is hidden and buys a pack; the store answers at the end of the frame unless the test pays.</summary>
	static ccIapWidget BuyPack(int pack, bool paid)
	{
		var store = Object.FindObjectOfType<ccIapWidget>();
		if (!store.IsVisible) Press("CoinsWidget.HandlePress");
		Assert.True(store.IsVisible);
		// Pack 1, 2 and 3 map to the Small, Medium and Large widgets through index pack - 1; any
		// other number throws.
		Scenes.Press(new[] { "IapWidget_Small", "IapWidget_Medium", "IapWidget_Large" }[pack - 1] + ".HandlePress");
		// Pays with the SKU at the same index as the widget, so the paid pack matches the one
		// pressed.
		if (paid) Unibiller.PayForTest(ccIapManager.IAP_COINPACK_SKUS[pack - 1]);
		Engine.RunFrame();
		return store;
	}

	static int Events(string name)
	{
		// A data file without an "Analytics" key counts as zero events; a missing file makes
		// ReadAllText throw.
		var rows = JObject.Parse(File.ReadAllText(Parse.ParseClient.DataFile))["Analytics"];
		return rows == null ? 0 : rows.Count(r => (string)r["Event"] == name);
	}

	static List<int> SavedAchievements()
	{
		return JsonConvert.DeserializeObject<List<int>>(PlayerPrefs.GetString(ccAchievements.KEY_SAVE));
	}

	[Fact]
	public void LevelUpBuysUpgradesAndABombPackAndSavesTheProfile()
	{
		NewPlayerIn("HandleLevelUpPressed", "LevelUpScene");
		Press("HandleGetCoins");
		BuyPack(1, true);
		for (int i = 0; i < 3; i++)
		{
			Press("Upgrade_Speed.HandlePress");
			Press("Upgrade_Power.HandlePress");
		}
		Press("Inventory_Bomb.HandlePress");

		// speed 4,500 + 12,000 + 23,250, power 5,750 + 12,250 + 22,000, bombs 10,000
		Assert.Equal(100 + 100000 - 79750 - 10000, ccProfile.Current.Coins);
		Assert.Equal("5", Object.FindObjectOfType<ccInvItemPurchaseWidget>().QtyLabel.text);
		// After a reload the coins are still 10,350 (100 + 100,000 − 79,750 − 10,000), so the
		// purchases were saved.
		ccProfile.Load();
		Assert.Equal(10350, ccProfile.Current.Coins);
		// Three purchases each raise the speed and power levels from 1 to 4.
		Assert.Equal(4, ccProfile.Current.SelectedTriclops.LevelSpeed);
		Assert.Equal(4, ccProfile.Current.SelectedTriclops.LevelPower);
		Assert.Equal(5, ccProfile.Current.GetItem(ccInventoryItemType.Bomb).Qty);
		// One event per upgrade: three speed plus three power gives 6.
		Assert.Equal(6, Events("Triclops Upgrades"));
		Assert.Equal(1, Events("Bomb Purchases"));
	}

	[Fact]
	public void UpgradeWithoutTheCoinsIsRefusedAndOpensTheCoinStore()
	{
		NewPlayerIn("HandleLevelUpPressed", "LevelUpScene");
		// The first speed upgrade costs 4,500, so 100 coins are not enough.
		Press("Upgrade_Speed.HandlePress");

		Assert.Equal(100, ccProfile.Current.Coins);
		Assert.Equal(1, ccProfile.Current.SelectedTriclops.LevelSpeed);
		Assert.True(Object.FindObjectOfType<ccIapWidget>().IsVisible);
		Assert.Equal(0, Events("Triclops Upgrades"));

		// with exactly its cost the upgrade spends every coin, and the counter shows none left
		ccProfile.Current.AddCoins(4500 - 100);
		Press("Upgrade_Speed.HandlePress");
		Engine.RunFrame();
		Assert.Equal("0", Object.FindObjectOfType<ccCoinsWidget>().CoinsLabel.text);
	}

	[Fact]
	public void CoinPackIsAnsweredUnpaidAndTheStoreCanBeUsedAgain()
	{
		NewPlayerIn("HandleShopPressed", "ShopScene");
		// Unpaid, the store records a failed purchase, hides itself and adds no coins.
		var store = BuyPack(2, false);

		Assert.Equal(100, ccProfile.Current.Coins);
		Assert.False(store.IsVisible);
		Assert.Equal(ccIapPurchaseResult.Fail, ccIapRecords.History.Purchases.Last().Status);

		// BuyPack reopens the hidden store, and the second attempt is recorded as well.
		BuyPack(3, false);
		Assert.Equal(2, ccIapRecords.History.Purchases.Count);
		Assert.Equal(100, ccProfile.Current.Coins);
	}

	[Fact]
	public void PaidCoinPackAddsItsAmount()
	{
		NewPlayerIn("HandleShopPressed", "ShopScene");
		BuyPack(2, true);

		Assert.Equal(ccIapPurchaseResult.Success, ccIapRecords.History.Purchases.Single().Status);
		ccProfile.Load();
		// Pack 2 adds 500,000 coins.
		Assert.Equal(100 + 500000, ccProfile.Current.Coins);
		Assert.Equal(1, Events("IAPs"));
	}

	[Fact]
	public void StadiumColoursAreUnlockedSelectedShownAndSaved()
	{
		NewPlayerIn("HandleCustomizePressed", "CustomizeScene");
		BuyPack(2, true);
		Press("HandleUnlock");
		Press("Colour3.HandlePress");
		Press("Colour5.HandlePress");

		// Unlocking costs 250,000 of the 500,100 coins.
		Assert.Equal(500100 - 250000, ccProfile.Current.Coins);
		var rows = Object.FindObjectOfType<ccStadium>().Rows;
		Assert.Equal((Color)ccCustomizer.STADIUM_COLORS[3], rows[0].SeatRenderers[0].color);
		Assert.Equal((Color)ccCustomizer.STADIUM_COLORS[5], rows[1].SeatRenderers[0].color);

		Go("HandleBack", "MainScene");
		// The saved code is built with the second pick first: (5, 3) for picks 3 then 5.
		Assert.Equal(ccStadium.GetCustomColorsCode(5, 3), ccCustomizer.GetSelected(ccCustomizationType.Stadium));
		Go("HandleCustomizePressed", "CustomizeScene");
		var widget = Object.FindObjectOfType<ccCustomizeStadiumWidget>();
		Assert.True(widget.IsUnlocked);
		Assert.Equal(new[] { 5, 3 }, widget.SelectedItems.Select(item => item.ColorType));
		Assert.Equal((Color)ccCustomizer.STADIUM_COLORS[3], Object.FindObjectOfType<ccStadium>().Rows[0].SeatRenderers[0].color);
	}

	[Fact]
	public void StadiumUnlockWithoutTheCoinsIsRefusedAndPicksAreNotApplied()
	{
		NewPlayerIn("HandleCustomizePressed", "CustomizeScene");
		Press("HandleUnlock");
		Press("Colour3.HandlePress");

		Assert.False(ccCustomizer.IsUnlocked(ccCustomizationType.Stadium));
		Assert.Equal(100, ccProfile.Current.Coins);
		Assert.True(Object.FindObjectOfType<ccIapWidget>().IsVisible);
		// The refused unlock leaves the tint at colour 0 even after colour 3 is pressed.
		Assert.Equal((Color)ccCustomizer.STADIUM_COLORS[0], Object.FindObjectOfType<ccStadium>().TintColor);
	}

	/// <summary>Stats that meet five achievements: 10 and 50 matches, 1 and 50 wins, 50 goals.</summary>
	static void MeetFiveAchievements()
	{
		var stats = ccPlayerStats.Instance;
		// 60 matches meets both 10 and 50, 50 wins meets both 1 and 50, and 60 goals meets 50.
		stats.NumMatchesPlayed = 60;
		stats.NumMatchWins_Div1 = 50;
		stats.NumGoals_Div1 = 60;
	}

	[Fact]
	public void MetAchievementsPopUpThreeAtATimeAreSavedAndListed()
	{
		NewPlayerIn("HandleLevelUpPressed", "LevelUpScene");
		Engine.RunSeconds(3);
		MeetFiveAchievements();
		var shown = new List<string>();
		// Records each popup's title as it is shown, subscribed before the main menu starts
		// showing them.
		ccAchievementManager.instance.Popup.Shown += popup => shown.Add(popup.TitleLabel.text);
		Go("HandleBack", "MainScene");
		Engine.RunSeconds(12);

		Assert.Equal(new[] { "NEWBIE", "INTERN", "FIRST WIN" }, shown);
		Assert.Equal(3, SavedAchievements().Count);

		Go("HandleAchievements", "AchievementScene");
		Assert.Equal(ccAchievements.GetAvailable().Count, Object.FindObjectsOfType<ccAchievementWidget>().Length);
		// The achievement scene saves the two met achievements that never popped up, while the
		// count of shown popups stays at three.
		Assert.Equal(5, SavedAchievements().Count);
		Assert.Equal(3, shown.Count);
	}

	[Fact]
	public void NoAchievementPopsUpInTraining()
	{
		NewPlayerIn("HandlePracticePressed", "TrainingScene_1");
		MeetFiveAchievements();
		Engine.RunSeconds(5);

		// In training all five stay queued: none is saved and the popup title stays empty.
		Assert.Equal(5, ccAchievementManager.instance.ShowQueue.Count);
		Assert.Empty(SavedAchievements());
		Assert.Equal("", ccAchievementManager.instance.Popup.TitleLabel.text);
	}
}
