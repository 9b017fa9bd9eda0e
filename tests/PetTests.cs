/*
 * Drives the pet's needs, rewards, level-ups, idle desire bubble, coin feedback, talking recorder,
 * background notifications and the objects kept across scenes through Play commands. Each test
 * starts from Play.InRoom, which begins on a fresh data folder, closes the training and walks
 * right to the wanted room. It then sets fields on Play.Pet directly or sends click, press, wait
 * and frames commands, and reads back Pet fields, scene objects or the "show" dump. Play.Do fails
 * on any engine-reported or host error, so each command sequence also checks that the game ran
 * cleanly. The tests share static state such as playerProperties.myProp and
 * EtceteraAndroid.Scheduled, which is why the assembly runs them one at a time.
 */
using System;
using System.Linq;
using P31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PetTests
	{
		[Fact]
		public void NeedsFallAtTheirRates()
		{
			var play = Play.InRoom(1);
			play.Do("wait 30");
			// 1% of the level's 100 a minute: half a point in 30 s.
			Assert.InRange(Play.Pet.radost, 19.4f, 19.6f);
			// The band takes a starting 20 less the half point, with a tenth either way for frame
			// timing.
			Assert.InRange(Play.Pet.tonus, 19.4f, 19.6f);
			Assert.InRange(Play.Pet.sitost, 19.4f, 19.6f);
		}

		[Fact]
		public void FullNeedAfterThresholdPaysCoinsAndExperienceOnce()
		{
			var play = Play.InRoom(3);
			// Opens the kitchen's food panel and presses the sixth food item, which fills a need
			// past its threshold.
			play.Do("click Kitchen/FoodBtn", "frames 3", "press Food/Down/MPanel/ButtonBox/Grid/Food5Btn", "frames 2");
			// 100 starting coins, less the item's 80, plus a 10-coin reward for the full need.
			Assert.Equal(100 - 80 + 10, Play.Pet.kolMonet);
			Assert.Equal(20, Play.Pet.myOpit);
			// The 2.1 s wait lets the first item be eaten, because a second item waits until then.
			play.Do("wait 2.1", "press Food/Down/MPanel/ButtonBox/Grid/Food0Btn", "frames 2");
			// 30 less the 5-coin price of the first food item: the need is already full, so no
			// second 10-coin reward is paid.
			Assert.Equal(30 - 5, Play.Pet.kolMonet);
		}

		[Fact]
		public void LevelUpShowsPanelWithDropPicturesAndGrowsUpAtFive()
		{
			var play = Play.InRoom(1);
			// Experience of 100 is enough for level 2; the next frames apply the level-up.
			Play.Pet.myOpit = 100;
			play.Do("frames 2");
			Assert.Equal(2, Play.Pet.myLevel);
			string shown = play.Do("show");
			Assert.Contains("panel LevelUpPanel 1", shown);
			Assert.Contains("label LevelUpPanel/Centr/Msg: 2", shown);
			Assert.Contains("sound level_up", shown);
			Assert.Equal("(69.0, 128.0, 1.0)", play.Get("LevelUpPanel/Centr/UnlockItems", "Transform.localScale"));
			// Closing the panel still leaves the small pet model in place.
			play.Do("click LevelUpPanel/OkBtn", "frames 25");
			Assert.False(play.Shows("LevelUpPanel"));
			Assert.True(GameObject.Find("Ender_small") != null);
			Play.Pet.myLevel = 4;
			// Sets level 4 and experience to the entry at index 3 of opitPtInLevArray, so the next
			// frames take the pet to level 5.
			Play.Pet.myOpit = Play.Pet.opitPtInLevArray[3];
			play.Do("frames 2");
			Assert.Null(GameObject.Find("Ender_small"));
			Assert.NotNull(GameObject.Find("Ender_middle"));
			Assert.Null(GameObject.Find("LevelUpPanel/Centr/UnlockItems"));
		}

		[Fact]
		public void IdlePetShowsItsLowestNeedAndAnActionHidesIt()
		{
			var play = Play.InRoom(1);
			Play.Pet.radost = 50f;
			Play.Pet.sitost = 35f;
			Play.Pet.tonus = 40f;
			// The needs stay untouched for 15.5 s, so the pet counts as idle and shows a bubble
			// for its lowest need.
			play.Do("wait 15.5");
			// Joy 50%, fullness 35%, energy 40%, cleanliness 70%: the pet wants food.
			Assert.True(play.Shows("sprite CloudCollection/Desire: cloud_icon_3"));
			Assert.True(play.Shows("sprite CloudCollection/Cloud_3: cloud_3"));
			// Any action, here the coin button, counts as activity and hides the bubble.
			play.Do("click labelsPanel/CoinBtn", "wait 1");
			Assert.False(play.Shows("CloudCollection"));
			// A hide while the next bubble still grows ends it too.
			play.Do("click CloseBtnPanel/CloseBtn", "wait 14.9");
			// Steps at most 100 frames until the first small cloud appears, so the next click
			// lands while the bubble is still growing.
			for (int i = 0; i < 100 && !play.Shows("CloudCollection/Cloud_1"); i++) play.Do("frames 1");
			play.Do("frames 2", "click labelsPanel/CoinBtn", "wait 1");
			Assert.False(play.Shows("CloudCollection"));
		}

		[Fact]
		public void CoinChangeFlashesTheLabelAndPlaysTheCoinFrames()
		{
			var play = Play.InRoom(3);
			// The first food item costs 5, so the coin count falls from 100 to 95.
			play.Do("click Kitchen/FoodBtn", "frames 3", "press Food/Down/MPanel/ButtonBox/Grid/Food0Btn", "frames 12");
			Assert.True(play.Shows("label labelsPanel/CoinsLabel: 95"));
			Assert.True(play.Shows("sound coins"));
			Assert.Equal(Color.red, GameObject.Find("CoinsLabel").GetComponent<UILabel>().color);
			// The coin button's sprite name is a frame number, which should lie between 11 and 20
			// while the coin animation plays.
			Assert.InRange(int.Parse(GameObject.Find("CoinBtn").GetComponent<UIImageButton>().target.spriteName), 11, 20);
			Assert.InRange(GameObject.Find("IndGolod").GetComponent<UISliderAdv>().sliderValue, 0.39f, 0.4f);
			Assert.True(GameObject.Find("IndGolod").GetComponent<UISliderAdv>().flash);
		}

		[Fact]
		public void TalkingPetRecordsWhileHeldAndPlaysItBack()
		{
			var play = Play.InRoom(1);
			// A press without a release holds the talk button down, which starts recording.
			play.Do("press labelsPanel/SpeechOffBtn", "frames 2");
			Assert.True(Play.Pet.isRecord);
			Assert.True(play.Shows("sprite labelsPanel/RecordIndicator: rec_1"));
			play.Do("wait 0.3");
			// After 0.3 s the indicator has switched sprites, so it blinks while recording.
			Assert.True(play.Shows("sprite labelsPanel/RecordIndicator: rec_0"));
			Assert.False(play.Shows("sound music"));
			// Releases after about 1 s of recording. Playback then starts and is over 1.2 s later.
			play.Do("wait 0.7", "release labelsPanel/SpeechOffBtn", "frames 2");
			Assert.False(Play.Pet.isRecord);
			Assert.True(Play.Pet.isPlay);
			play.Do("wait 1.2");
			Assert.False(Play.Pet.isPlay);
			Assert.True(play.Shows("sound music"));
			// Recording stops by itself after 20 s. Talking holds the idle time: no desire bubble
			// while the pet records and plays back; after that idle time counts again.
			play.Do("press labelsPanel/SpeechOffBtn", "wait 20.1");
			Assert.False(Play.Pet.isRecord);
			// Recording stopped itself at 20 s. Playback is still running 19.5 s later and done 1
			// s after that, about the length of the recording.
			play.Do("wait 19.5");
			Assert.True(Play.Pet.isPlay);
			Assert.False(play.Shows("CloudCollection"));
			play.Do("wait 1");
			Assert.False(Play.Pet.isPlay);
			Assert.True(Play.Pet.timeBezdeistv > 0);
		}

		[Fact]
		public void GoingToBackgroundSchedulesNotificationsAndComingBackCancelsThem()
		{
			var play = Play.InRoom(1);
			play.Do("pause");
			// Pausing schedules four notifications.
			Assert.Equal(4, EtceteraAndroid.Scheduled.Count);
			// Energy runs out first: 20% at 1% a minute is 20 minutes, moved to at least an hour.
			Assert.Equal("Your pet is tired!", EtceteraAndroid.Scheduled[0].text);
			Assert.All(EtceteraAndroid.Scheduled, n =>
			{
				// 3599 rather than 3600 allows for rounding to whole seconds.
				Assert.True(n.secondsFromNow >= 3599);
				// Whole seconds: the time may fall up to a second short of 10:00.
				Assert.InRange(DateTime.Now.AddSeconds(n.secondsFromNow + 1).Hour, 10, 22);
			});
			Assert.NotEqual(string.Empty, Load.LoadString(settings.keyQuitDateTime));
			// Moves the saved quit time back ten minutes, so resuming applies ten minutes of need
			// loss.
			Save.SaveString(settings.keyQuitDateTime, DateTime.Now.AddMinutes(-10).ToString());
			play.Do("resume", "frames 1");
			Assert.Empty(EtceteraAndroid.Scheduled);
			// 20 less 1% a minute for ten minutes leaves about 10.
			Assert.InRange(Play.Pet.sitost, 9.9f, 10.1f);
			Assert.Equal(50f, Play.Pet.dirtyArray[0]);
		}

		[Fact]
		public void OneSoundObjectAndControllerLiveAcrossScenes()
		{
			var play = Play.InRoom(1);
			var sound = GameObject.FindGameObjectWithTag("soundTag");
			var controller = GameObject.FindGameObjectWithTag("tagNotDestrContr");
			// Leaves the room for the memory game and comes back to it with the exit button.
			play.Do("load MemoryGame", "frames 2", "click ExitBtn", "frames 2");
			Assert.Equal("Room", Application.loadedLevelName);
			// The very objects made at the start, the music playing on.
			Assert.Same(sound, Assert.Single(GameObject.FindGameObjectsWithTag("soundTag")));
			Assert.Same(controller, Assert.Single(GameObject.FindGameObjectsWithTag("tagNotDestrContr")));
			Assert.True(play.Shows("sound music"));
			play.Do("click GameRoom/GameBtn", "frames 1");
			// The kept sound object still plays the button sound after the scene round trip.
			Assert.True(play.Shows("sound button"));
		}
	}
}
