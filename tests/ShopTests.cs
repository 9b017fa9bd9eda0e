/*
 * Drives the coin shop, the mini-game shop and the share buttons, and checks coins in memory, in
 * saved prefs and in the keychain prefs. Purchases go through GoogleIAB, whose Paid flag the tests
 * set to choose a paid outcome. Scene changes show in Application.loadedLevelName, and opened
 * links are read from Engine.OpenedUrls.
 */
using System.Linq;
using P31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ShopTests
	{
		/// <summary>
		/// Path prefix of the coin shop's widgets.
		/// </summary>
		const string Shop = "magazinPanel/AnchorTop/";

		[Fact]
		public void CoinShopListsProductsAndUnpaidPurchaseAddsNothing()
		{
			var play = Play.InRoom(1);
			play.Do("click labelsPanel/CoinBtn", "frames 25");
			string shown = play.Do("show");
			Assert.Contains("label " + Shop + "labKolCoins5: 10000", shown);
			Assert.NotNull(GameObject.Find(Shop + "butBuy5"));
			Assert.Null(GameObject.Find(Shop + "Sprite (buy5_no)"));
			// While a purchase is pending, the activity indicator shows and the buy button is
			// hidden. Two frames later both are back as they were.
			play.Do("click " + Shop + "butBuy1");
			Assert.True(ActivityIndicator.activEnabled);
			play.Do("frames 1");
			Assert.Null(GameObject.Find(Shop + "butBuy1"));
			play.Do("frames 2");
			Assert.False(ActivityIndicator.activEnabled);
			Assert.NotNull(GameObject.Find(Shop + "butBuy1"));
			// With GoogleIAB.Paid left unset, the coins stay at the starting 100.
			Assert.Equal(100, Play.Pet.kolMonet);
		}

		[Fact]
		public void PaidPurchaseAddsItsCoinsAndShowsTheMessageForThreeSeconds()
		{
			var play = Play.InRoom(1);
			play.Do("click labelsPanel/CoinBtn", "frames 25");
			GoogleIAB.Paid = true;
			play.Do("click " + Shop + "butBuy2", "frames 2");
			// 100 starting coins plus the second product's 2000, saved as well.
			Assert.Equal(2100, Play.Pet.kolMonet);
			Assert.Equal(2100, Load.LoadInt(settings.keyKolCoins));
			Assert.True(play.Shows("label " + Shop + "Message: Coins added!"));
			// The message is gone after 3.1 s.
			play.Do("wait 3.1");
			Assert.False(play.Shows("Message"));
		}

		[Fact]
		public void MiniGameIsBoughtOnceThenLaunchedAndExitReturnsToTheMenu()
		{
			var play = Play.InRoom(1);
			play.Do("click GameRoom/ShopBtn", "frames 25", "click MiniGame/AnchorTop/RocketBoyGame", "frames 1");
			Assert.Equal("RocketBoyGame", Application.loadedLevelName);
			// Buying the game takes all 100 starting coins and records it in both prefs.
			Assert.Equal(0, Play.Pet.kolMonet);
			Assert.True(Load.LoadBool(settings.keyBuyGame + 2));
			Assert.Equal(1, CryptoPlayerPrefs.GetInt(settings.keyKeychainGame2));
			Assert.True(Play.Pet.isPlayingGame);
			play.Do("click ExitBtn", "frames 25");
			Assert.Equal("Room", Application.loadedLevelName);
			Assert.False(Play.Pet.isPlayingGame);
			Assert.True(play.Shows("panel MiniGame 1"));
			play.Do("click MiniGame/AnchorTop/puzzleWinx", "frames 25");
			Assert.Equal("Room", Application.loadedLevelName);
			// The puzzle game can't be afforded with 0 coins, so the warning opens and the scene
			// stays.
			Assert.True(play.Shows("panel WarningPanel 1"));
			// The game already bought launches again without the warning.
			play.Do("click WarningPanel/NoBtn", "frames 25", "click MiniGame/AnchorTop/RocketBoyGame", "frames 1");
			Assert.Equal("RocketBoyGame", Application.loadedLevelName);
		}

		[Theory]
		[InlineData("Room", "labelsPanel/FSBtn", "facebook", "I look after my pet!")]
		[InlineData("MemoryGame", "socialPanel/TwBtn", "twitter", "I won the memory game!")]
		public void ShareButtonOpensTheNetworksPageWithTheScenesMessage(string scene, string button, string network, string message)
		{
			var play = Play.InRoom(1);
			if (scene != "Room") play.Do("load " + scene, "frames 2");
			// The share buttons start hidden; they take clicks once shown.
			UnityEngine.Engine.SceneObjects.First(go => go.name == button.Split('/')[1]).SetActive(true);
			play.Do("click " + button);
			// Exactly one link is opened, naming the network and carrying the escaped message.
			string url = Assert.Single(UnityEngine.Engine.OpenedUrls);
			Assert.Contains(network, url);
			Assert.Contains(System.Uri.EscapeDataString(message), url);
		}
	}
}
