/*
 * Checks the garage and location shops. It covers stepping between cars with fade animations,
 * stats and lock display, buying with saved cash, and the buy-cash dialog that opens with the
 * shortfall and pays 500 for a watched video. Results are read from GameData, scene labels and
 * logged analytics lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest {

	[Fact]
	public void BrowsingStepsOneCarStopsAtEitherEndAndSavesOnlyUnlockedCars() {
		// With nothing saved, the garage opens on Hatchback.
		Load("Garage");
		Assert.True(Shown("Shop_Hatchback"));
		Assert.False(Shown("Shop_Coupe"));
		// Pressing Previous on the first car starts no animation. Each 0.2 s wait lets the step's
		// fade animations begin before they are read.
		Run("click CarShop ButtonPreviousCar", "wait 0.2");
		Assert.Null(Get<Animation>("Shop_Hatchback").playing);
		Run("click CarShop ButtonNextCar", "wait 0.2");
		Assert.Equal("FadeOutLeft", Get<Animation>("Shop_Hatchback").playing);
		Assert.Equal("FadeInRight", Get<Animation>("Shop_Coupe").playing);
		// Browsing onto the locked Coupe leaves the saved car empty. Returning to the unlocked
		// Hatchback saves it.
		Assert.Equal("", GameData.GetCharacterSelected());
		Run("click CarShop ButtonNextCar", "wait 0.2", "click CarShop ButtonNextCar", "wait 0.2");
		Assert.Equal("FadeInRight", Get<Animation>("Shop_Supercar").playing);
		Run("click CarShop ButtonPreviousCar", "wait 0.2", "click CarShop ButtonPreviousCar", "wait 0.2");
		Assert.Equal("FadeInLeft", Get<Animation>("Shop_Hatchback").playing);
		Assert.Equal("Hatchback", GameData.GetCharacterSelected());
	}

	[Fact]
	public void ACarShowsItsStatsPriceAndLockAndOneBoughtEarlierOpensUnlocked() {
		// A saved unlocked and selected Coupe makes the garage open on it without its lock.
		// Handling 7.5 fills its slider to 0.75.
		GameData.SetCarUnloked("Coupe");
		GameData.SetCharacterSelected("Coupe");
		Load("Garage");
		Assert.False(Shown("Shop_Hatchback"));
		Assert.Equal(new[] { "50", "7.5", "30" }, new[] { Text("Shop_Coupe/textSpeed"), Text("Shop_Coupe/textHandling"), Text("Shop_Coupe/textBraking") });
		Assert.Equal(0.75f, Get<Slider>("Shop_Coupe/sliderHandling").value);
		Assert.False(Shown("Shop_Coupe/objLock"));
		Run("click CarShop ButtonNextCar", "wait 0.2");
		Assert.True(Shown("Shop_Supercar/objLock"));
		Assert.Equal("3,000", Text("Shop_Supercar/textPrice"));
	}

	[Fact]
	public void BuyingACarSpendsTheCashOrOpensTheDialogWithTheShortfall() {
		// Buying Coupe takes 1200 down to 200, so it costs 1000. Supercar at 3000 then leaves a
		// shortfall of 3000 − 200 = 2800, shown in the dialog, and it stays locked.
		GameData.SetCash(1200);
		Load("Garage");
		Run("click CarShop ButtonNextCar", "wait 0.2", "click Shop_Coupe Unlock");
		Assert.Equal(200, GameData.GetCash());
		Assert.True(GameData.GetCarUnloked("Coupe"));
		Assert.Equal("Coupe", GameData.GetCharacterSelected());
		Assert.False(Shown("Shop_Coupe/objLock"));
		// The purchase also refreshes the cash label on Hatchback's panel.
		Assert.Equal("200", Text("Shop_Hatchback/textCurrentCash"));
		Assert.Contains("[analytics] CarPurchased car=Coupe", output.ToString());
		Run("click CarShop ButtonNextCar", "wait 0.2", "click Shop_Supercar Unlock");
		Assert.True(Shown("objDialog"));
		Assert.Equal("2,800", Text("textCashNeeded"));
		Assert.False(GameData.GetCarUnloked("Supercar"));
	}

	[Fact]
	public void ALocationIsEnteredOnlyOnceBought() {
		// With 1000 cash, entering Highway does nothing and buying it shows a shortfall of 500, so
		// it costs 1500. A watched video adds 500, making 1500, which the purchase spends down to
		// 0.
		GameData.SetCash(1000);
		Load("Locations");
		Assert.False(Get<Button>("Location_Highway/btnGoToScene").interactable);
		Run("click Location_Highway GoToScene", "click Location_Highway UnlockScene");
		Assert.Equal("Locations", Scene);
		Assert.Equal("500", Text("textCashNeeded"));
		Run("click BuyCashDialog ButtonWatchVideo", "click Location_Highway UnlockScene");
		Assert.Equal(0, GameData.GetCash());
		Assert.Equal("0", Text("Location_City/textCurrentCash"));
		Assert.True(Get<Button>("Location_Highway/btnGoToScene").interactable);
		Assert.False(Shown("Location_Highway/objLock"));
		Assert.Contains("[analytics] LocationPurchased location=Highway", output.ToString());
		// Called directly so the loading panel can be seen before Program.Frame finishes loading
		// Highway.
		Get<LocationToBuy>("Location_Highway").GoToScene();
		Assert.True(Shown("Location_Highway/loadingPanel"));
		Program.Frame();
		Assert.Equal("Highway", Scene);
	}

	[Fact]
	public void AWatchedVideoPays500AndRefreshesEveryCashLabel() {
		Load("Garage");
		// The amount passed in is shown with a thousands comma. Closing the dialog hides it
		// without paying.
		Run("click BuyCashDialog OpenDialog 1800");
		Assert.True(Shown("objDialog"));
		Assert.Equal("1,800", Text("textCashNeeded"));
		Run("click BuyCashDialog ButtonCloseDialog");
		Assert.False(Shown("objDialog"));
		// Starting from 0 cash, the video pays 500 and updates the cash label on both the dialog
		// and the car panel. Its button stays usable.
		Run("click BuyCashDialog OpenDialog 1800", "click BuyCashDialog ButtonWatchVideo");
		Assert.False(Shown("objDialog"));
		Assert.Equal(500, GameData.GetCash());
		Assert.Equal("500", Text("BuyCashDialog/textCurrentCash"));
		Assert.Equal("500", Text("Shop_Hatchback/textCurrentCash"));
		Assert.True(Get<Button>("btnWatchVideo").interactable);
		Assert.Contains("[analytics] GetCashRewardedVideoPushed pushed=True", output.ToString());
		Assert.Contains("[sound] MusicSoundManager plays", output.ToString());
	}
}
