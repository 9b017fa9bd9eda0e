/*
 * Checks what a start does to saved data and to the pet, first on a fresh run and then on a
 * restart after time away. Save and CryptoPlayerPrefs keys are written before a restart and read
 * back after it.
 */
using System;
using P31;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartSeedsKeychainSetsUpPetAndShowsTraining()
		{
			var play = new Play();
			string shown = play.Do("frames 2", "show");
			Assert.Equal(100, CryptoPlayerPrefs.GetInt(settings.keyKeychainKolCoins));
			Assert.Equal(1, CryptoPlayerPrefs.GetInt(settings.keyKeychainGame1));
			Assert.Equal(1, CryptoPlayerPrefs.GetInt(settings.keychainKeySkin_0));
			Assert.Equal(1, Play.Pet.myLevel);
			Assert.Equal(20f, Play.Pet.sitost, 1);
			Assert.All(Play.Pet.dirtyArray, d => Assert.Equal(30f, d));
			Assert.Contains("panel TrainingPanel 1", shown);
			Assert.Contains("panel GameRoom 1", shown);
			Assert.Contains("label labelsPanel/CoinsLabel: 100", shown);
			Assert.Contains("label labelsPanel/LabelMain: 1", shown);
		}

		[Fact]
		public void LaterStartAppliesTimeAwayAndPaysEntryRewardOnce()
		{
			var play = new Play();
			// A first run and a restart come first so that saved data exists; both saved times are
			// then overwritten by hand.
			play.Do("frames 2", "pause");
			play.Restart();
			// Two hours away, last entry yesterday.
			Save.SaveString(settings.keyQuitDateTime, DateTime.Now.AddHours(-2).ToString());
			Save.SaveString(settings.keyMaxDateTimeEnter, DateTime.Now.Date.AddDays(-1).ToString());
			play.Restart();
			play.Do("frames 20");
			// 1% of 100 a minute for 120 minutes takes the 20 points of every need to 0.
			Assert.Equal(0f, Play.Pet.tonus);
			// Counted once: the start's OnApplicationPause(false) follows no pause.
			Assert.InRange(Play.Pet.timeToilet, 7200, 7300);
			// The 100 coins seeded at the first start become 150 through the entry reward.
			Assert.Equal(150, Play.Pet.kolMonet);
			Assert.Contains("panel EnterPanel 1", play.Do("show"));
			Assert.DoesNotContain("EnterPanel", play.Do("click EnterPanel/OkBtnEP", "frames 1", "show"));
			// The saved entry date now belongs to today, so a further restart must leave the coins
			// at 150.
			play.Restart();
			play.Do("frames 20");
			Assert.Equal(150, Play.Pet.kolMonet);
		}
	}
}
