/*
 * Checks the menu scene after button taps: the texts, sprites and active objects shown and the
 * player data saved. Each MenuTests case starts from GameTest's fresh scene and empty data folder,
 * so the player is new and has no diamonds. Tap runs one frame after each click, which completes
 * any scene load that the click asks for before the asserts run.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class StartTests
{
	#region Expiry

	[Fact]
	public void ExpiryHasPassedSoBackDoorSwitchesToSceneOne()
	{
		// An empty folder has no PlayerData.json, so GameManager starts a new player.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Program.RegisterScenes();
		Engine.Load(0);
		// BackDoor asks for scene 1 during the first frame. LoadScene only sets the pending index,
		// so the load completes at the start of the second frame.
		Engine.Frame();
		Engine.Frame();

		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		// Load destroyed every object of scene 0, and scene 1 builds none.
		Assert.Null(Object.FindObjectOfType(typeof(UiManager)));
		Assert.Null(Object.FindObjectOfType(typeof(GameManager)));
	}

	#endregion
}

public class MenuTests : GameTest
{
	#region Start and Tap to Start

	[Fact]
	public void StartOpensTheMenuForANewPlayer()
	{
		Assert.True(ui.Menu_Panel.activeSelf);
		Assert.False(ui.Header_Obj.activeSelf);
		Assert.Equal("0", ui.Diamond_Txt.text);
		Assert.Equal("BEST : 0", ui.BestScore_Txt.text);
		Assert.Same(ui.SoundOn_sprite, ui.Sound_Img.sprite);
		Assert.Same(ui.VibrationOn_sprite, ui.Vibration_Img.sprite);
		Assert.True(ui.Cars[0].CarObj.activeSelf);
		// The selected, owned car shows a tick in place of its price.
		Assert.Equal("✓", ui.ShopPrice_Txt.text);
		Assert.Equal("CURRENT CAR", ui.SelectCar_Txt.text);
	}

	[Fact]
	public void TapToStartHidesThePanelsAndShowsTheHeader()
	{
		Tap(ui.TapToStart_Btn);

		Assert.False(ui.Menu_Panel.activeSelf);
		Assert.True(ui.Header_Obj.activeSelf);
		Assert.False(ui.MenuButtons_Obj.activeSelf);
	}

	[Fact]
	public void EveryButtonSendsItsEvent()
	{
		// The clicks go straight to onClick with no frames between them. Matching each name with
		// its newline keeps, for example, Shop from matching inside Shop-NextCar.
		string log = Logged(() =>
		{
			foreach (UnityEngine.UI.Button button in new[] { ui.TapToStart_Btn, ui.Sound_Btn, ui.Vibration_Btn, ui.NextLevel_Btn, ui.Restart_Btn, ui.Continue_Btn, ui.Shop_Btn, ui.NoAds_Btn, ui.NoAdsBuy_Btn, ui.NoAdsRestore_Btn, ui.ShopNext_Btn, ui.SelectCar_Btn, ui.ShopPrevious_Btn, ui.ShopBack_Btn })
			{
				button.onClick.Invoke();
			}
		});

		foreach (string name in new[] { "TapToStart", "Sound", "Vibration", "NextLevel", "Restart", "Continue", "Shop", "NoAds", "NoAds-Buy", "NoAds-Restore", "Shop-NextCar", "SelectCar", "Shop-PreviousCar", "Shop-BackBtn" })
		{
			Assert.Contains("BtnClick: " + name + "\n", log);
		}
	}

	#endregion


	#region Sound, Vibration, Hack and Restart

	[Fact]
	public void SoundAndVibrationTogglesAreSavedAcrossARestart()
	{
		// GameManager saves each toggle, so the new GameManager built by the reload reads the off
		// states back from the file.
		Tap(ui.Sound_Btn);
		Tap(ui.Vibration_Btn);
		Assert.Same(ui.SoundOff_sprite, ui.Sound_Img.sprite);
		Assert.Same(ui.VibrationOff_sprite, ui.Vibration_Img.sprite);

		Tap(ui.Restart_Btn);
		ui = Find<UiManager>();
		Assert.Same(ui.SoundOff_sprite, ui.Sound_Img.sprite);
		Assert.Same(ui.VibrationOff_sprite, ui.Vibration_Img.sprite);

		Tap(ui.Sound_Btn);
		Assert.Same(ui.SoundOn_sprite, ui.Sound_Img.sprite);
	}

	[Fact]
	public void FifthHackTapAddsDiamondsAndSavesThem()
	{
		// Four taps leave the count at 0; the fifth is expected to add HackDiamonds, shown and
		// saved.
		for (int tap = 0; tap < 4; tap++) { Tap(ui.HackDiamond_Btn); }
		Assert.Equal("0", ui.Diamond_Txt.text);

		Tap(ui.HackDiamond_Btn);
		Assert.Equal(GameManager.Instance.HackDiamonds.ToString(), ui.Diamond_Txt.text);
		PlayerData saved = Saved();
		Assert.Equal(GameManager.Instance.HackDiamonds, saved.DiamondCount);
	}

	[Fact]
	public void RestartAndNextLevelReloadTheSceneWithThePlayersData()
	{
		// Hack adds 1000 diamonds, enough for car 1 at 250, so the select tap buys car 1 and saves
		// it as the selected car before the reload.
		GameManager.Instance.Hack();
		Tap(ui.Shop_Btn);
		Tap(ui.ShopNext_Btn);
		Tap(ui.SelectCar_Btn);
		string diamonds = ui.Diamond_Txt.text;

		UiManager before = ui;
		Tap(ui.Restart_Btn);
		ui = Find<UiManager>();
		// The destroyed UiManager held here equals null through Object's == operator.
		Assert.True(before == null);
		Assert.True(ui.Menu_Panel.activeSelf);
		Assert.Equal(diamonds, ui.Diamond_Txt.text);
		// The new GameManager read SelectedCar 1 from the file, so car 1 is the one shown.
		Assert.True(ui.Cars[1].CarObj.activeSelf);

		Tap(ui.NextLevel_Btn);
		Assert.True(ui == null);
		ui = Find<UiManager>();
		Assert.Equal(diamonds, ui.Diamond_Txt.text);
		Assert.Equal("CURRENT CAR", ui.SelectCar_Txt.text);
	}

	#endregion


	#region Shop

	[Fact]
	public void ShopBrowsesTheCarsAndBackShowsTheSelectedOne()
	{
		Tap(ui.Shop_Btn);
		Assert.True(ui.Shop_Panel.activeSelf);
		Assert.False(ui.Menu_Panel.activeSelf);
		Assert.False(ui.Header_Obj.activeSelf);
		Assert.False(ui.MenuButtons_Obj.activeSelf);
		Assert.True(ui.ShopCarAnim.enabled);
		Assert.True(ui.ShopCarAnim.parameters["Active"]);

		// Car 1 costs 250 and isn't owned, so its price replaces the tick.
		Tap(ui.ShopNext_Btn);
		Assert.False(ui.Cars[0].CarObj.activeSelf);
		Assert.True(ui.Cars[1].CarObj.activeSelf);
		Assert.Equal(ui.Cars[1].CarPrice.ToString(), ui.ShopPrice_Txt.text);
		Assert.Equal("SELECT CAR", ui.SelectCar_Txt.text);

		Tap(ui.ShopBack_Btn);
		Assert.True(ui.Menu_Panel.activeSelf);
		Assert.False(ui.Shop_Panel.activeSelf);
		Assert.True(ui.MenuButtons_Obj.activeSelf);
		Assert.False(ui.ShopCarAnim.parameters["Active"]);
		Assert.True(ui.Cars[0].CarObj.activeSelf);
		Assert.False(ui.Cars[1].CarObj.activeSelf);
		Assert.Equal("CURRENT CAR", ui.SelectCar_Txt.text);
	}

	[Fact]
	public void ShopWrapsAtBothEnds()
	{
		// GameScene builds four cars, so last is 3. Previous from car 0 wraps to car 3, and next
		// from car 3 wraps back to car 0.
		int last = ui.Cars.Length - 1;
		Tap(ui.Shop_Btn);
		Tap(ui.ShopPrevious_Btn);
		Assert.True(ui.Cars[last].CarObj.activeSelf);
		Assert.Equal(ui.Cars[last].CarPrice.ToString(), ui.ShopPrice_Txt.text);

		Tap(ui.ShopNext_Btn);
		Assert.True(ui.Cars[0].CarObj.activeSelf);
		Assert.False(ui.Cars[last].CarObj.activeSelf);
		Assert.Equal("✓", ui.ShopPrice_Txt.text);
		Assert.Equal("CURRENT CAR", ui.SelectCar_Txt.text);
	}

	[Fact]
	public void SelectCarBuysItWithEnoughDiamonds()
	{
		GameManager.Instance.Hack();
		Tap(ui.Shop_Btn);
		Tap(ui.ShopNext_Btn);
		Tap(ui.SelectCar_Btn);

		// 1000 hack diamonds less car 1's 250 leaves 750, which is both shown and saved.
		int left = GameManager.Instance.HackDiamonds - ui.Cars[1].CarPrice;
		Assert.Equal(left.ToString(), ui.Diamond_Txt.text);
		Assert.Equal("SELECTED", ui.SelectCar_Txt.text);
		Assert.Equal("✓", ui.ShopPrice_Txt.text);
		PlayerData saved = Saved();
		Assert.Equal(left, saved.DiamondCount);
		Assert.Equal(1, saved.SelectedCar);
		Assert.Equal(new[] { 0, 1 }, saved.PurchasedCars);
	}

	[Fact]
	public void SelectCarWithTooFewDiamondsIsRefusedAndFlashesThePriceRed()
	{
		// A new player's 0 diamonds are fewer than car 1's 250, so PurchaseCar returns false
		// before changing or saving anything.
		Tap(ui.Shop_Btn);
		Tap(ui.ShopNext_Btn);
		Tap(ui.SelectCar_Btn);

		Assert.Equal(Color.red, ui.ShopPrice_Txt.color);
		Assert.Equal("SELECT CAR", ui.SelectCar_Txt.text);
		Assert.Equal("0", ui.Diamond_Txt.text);
		Assert.Equal(0, GameManager.Instance.playerData.SelectedCar);
		// After the tap's frame, the price is still red 27 frames (0.45 s) later and white again 6
		// frames after that.
		Run(0.45f);
		Assert.Equal(Color.red, ui.ShopPrice_Txt.color);
		Run(0.1f);
		Assert.Equal(Color.white, ui.ShopPrice_Txt.color);
	}

	[Fact]
	public void SelectCarOwnedIsFreeAndTheCurrentCarDoesNothing()
	{
		GameManager.Instance.Hack();
		Tap(ui.Shop_Btn);
		Tap(ui.ShopNext_Btn);
		Tap(ui.SelectCar_Btn);
		Tap(ui.ShopPrevious_Btn);
		string diamonds = ui.Diamond_Txt.text;

		Tap(ui.SelectCar_Btn);
		Assert.Equal("SELECTED", ui.SelectCar_Txt.text);
		Assert.Equal(diamonds, ui.Diamond_Txt.text);
		Assert.Equal(0, GameManager.Instance.playerData.SelectedCar);

		// Tapping the car that is already selected logs no SelectCar event.
		Assert.DoesNotContain("SelectCar", Logged(() => Tap(ui.SelectCar_Btn)));
	}

	#endregion
}
