/*
 * Drives room navigation and each room's panels and pet actions through Play's command strings,
 * checking positions, panel states and Pet fields. Most tests start in a room reached with
 * Play.InRoom; the training test starts bare with new Play, and the restored-room test uses
 * Restart to start again on the same data folder. Panels are opened with click or press, given
 * about 25 frames to animate, and unwound with the shared close button. GUIcontroller.curentRoom
 * reads one number per room, and two digits while a layer is open over that room, such as 22 or
 * 23. The tests compare Transform positions and button states as the formatted strings that "get"
 * prints.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class RoomTests
	{
		/// <summary>
		/// Commands for the room arrows and the shared close button, reused by the tests below.
		/// </summary>
		const string Right = "click LeftRightBtnPanel/TopRight/RightBtn", Left = "click LeftRightBtnPanel/TopLeft/LeftBtn";
		const string Close = "click CloseBtnPanel/CloseBtn";

		[Fact]
		public void ArrowsAndSwipeMovePetAndCameraOneRoomOver()
		{
			var play = Play.InRoom(1);
			play.Do(Right, "wait 1.1");
			// One room over moves the pet 4.2 units on x from room 1 at 0.
			Assert.Equal("(4.2, 0.0, 0.0)", play.Get("OurPlayer", "Transform.position"));
			// The camera follows on x and keeps y 1 and z -10.
			Assert.Equal("(4.2, 1.0, -10.0)", play.Get("Main Camera", "Transform.position"));
			Assert.True(play.Shows("panel BedRoom 1"));
			// A leftward swipe in the top third moves right.
			play.Do("touch began 800 700", "touch ended 500 700", "wait 1.1");
			Assert.True(play.Shows("panel Kitchen 1"));
			play.Do(Right, "wait 1.1");
			// In the last room the right arrow is disabled.
			Assert.Equal("False", play.Get("LeftRightBtnPanel/TopRight/RightBtn", "UIImageButton.isEnabled"));
			// Right in the last room does nothing, so one Left lands in room 3.
			play.Do(Right, "wait 1.1", Left, "wait 1.1");
			Assert.Equal("3", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			// For the same room, upravleniePlayer.nomKom reads one less than curentRoom.
			Assert.Equal("2", play.Get("OurPlayer", "upravleniePlayer.nomKom"));
		}

		[Fact]
		public void LaterStartPutsPetAndCameraInTheRestoredRoom()
		{
			var play = Play.InRoom(3);
			// Restart quits and starts on the same data folder, so the saved room comes back.
			play.Restart();
			play.Do("frames 2");
			Assert.True(play.Shows("panel Kitchen 1"));
			// Room 3 is two steps of 4.2 from x 0, which gives 8.4.
			Assert.Equal("(8.4, 0.0, 0.0)", play.Get("OurPlayer", "Transform.position"));
			Assert.Equal("(8.4, 1.0, -10.0)", play.Get("Main Camera", "Transform.position"));
			// From the restored room, the arrows move the pet one room at a time as usual.
			play.Do(Left, "wait 1.1");
			Assert.Equal("(4.2, 0.0, 0.0)", play.Get("OurPlayer", "Transform.position"));
			Assert.Equal("(4.2, 1.0, -10.0)", play.Get("Main Camera", "Transform.position"));
		}

		[Fact]
		public void TrainingBlocksSwipesUntilItsPanelIsClicked()
		{
			// A bare Play leaves the training panel open, unlike Play.InRoom.
			var play = new Play();
			// A top-third swipe that would move rooms is blocked while training shows.
			play.Do("frames 2", "touch began 800 700", "touch ended 500 700", "wait 1.1");
			Assert.Equal("1", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			Assert.True(play.Shows("panel TrainingPanel 1"));
			Assert.Equal("True", play.Get("TrainingPanel/Finger", "FingerMover.moving"));
			// The finger pulses: its scale swings while it moves.
			Assert.NotEqual(play.Get("TrainingPanel/Finger", "Transform.localScale"), play.Do("frames 5", "get TrainingPanel/Finger Transform.localScale").Trim());
			play.Do("click TrainingPanel");
			Assert.False(play.Shows("TrainingPanel"));
			Assert.Equal("False", play.Get("TrainingPanel/Finger", "FingerMover.moving"));
			// Below the top third a swipe is no swipe.
			play.Do("touch began 800 300", "touch ended 500 300", "wait 1.1");
			Assert.Equal("1", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			// The same top-third swipe moves one room over once the training is closed.
			play.Do("touch began 800 700", "touch ended 500 700", "wait 1.1");
			Assert.Equal("2", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
		}

		[Fact]
		public void StatusPanelShowsTheNeedsAndCloseButtonHidesIt()
		{
			var play = Play.InRoom(1);
			// The 25 frames let the panel's opening animation finish.
			play.Do("click labelsPanel/StatusBtn", "frames 25");
			// The first need shows its starting 20.
			Assert.True(play.Shows("label StatusPanel/AnchorTop/LRadost: 20"));
			// The dirt slider shows 0.3, the starting dirt of 30 out of 100.
			Assert.Equal("0.3", play.Get("StatusPanel/AnchorTop/SlDirt", "UISliderAdv.sliderValue"));
			Assert.True(play.Shows("panel CloseBtnPanel 1"));
			play.Do(Close, "frames 25");
			Assert.False(play.Shows("panel StatusPanel"));
			// Closing the status panel leaves the pet in the room it was in.
			Assert.Equal("1", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
		}

		[Fact]
		public void AccessoryPanelsStackAndUnwindOneLayerAtATime()
		{
			var play = Play.InRoom(2);
			// The clothes button opens the accessory selector, and the hats button opens the
			// wardrobe over it.
			play.Do("click BedRoom/ClothesBtn", "frames 25");
			Assert.True(play.Shows("panel SelectAccessor 1"));
			play.Do("click SelectAccessor/AnchorTop/HatsBtn", "frames 25");
			Assert.True(play.Shows("panel NewWardrobe 1"));
			play.Do(Close, "frames 25");
			// After one close only the wardrobe is gone, and the room reads 22 while the selector
			// is still open over room 2.
			Assert.Equal("22", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			play.Do(Close, "frames 25");
			Assert.False(play.Shows("panel SelectAccessor"));
			Assert.Equal("2", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
		}

		[Fact]
		public void FoodIsPaidAndFeedsAndDrinkTooDearOpensWarning()
		{
			var play = Play.InRoom(3);
			play.Do("click Kitchen/FoodBtn", "frames 3");
			// The third food item shows a price of 15.
			Assert.True(play.Shows("label Food/Down/MPanel/ButtonBox/Grid/Food2Btn/Price: 15"));
			play.Do("press Food/Down/MPanel/ButtonBox/Grid/Food2Btn", "release Food/Down/MPanel/ButtonBox/Grid/Food2Btn");
			// 100 less 15, and the same count is written under the keychain coin key.
			Assert.Equal(85, Play.Pet.kolMonet);
			Assert.Equal(85, CryptoPlayerPrefs.GetInt(settings.keyKeychainKolCoins));
			// The need rises from 20 to about 70.
			Assert.InRange(Play.Pet.sitost, 69f, 70f);
			// A second item waits until the first is eaten.
			play.Do("press Food/Down/MPanel/ButtonBox/Grid/Food0Btn", "release Food/Down/MPanel/ButtonBox/Grid/Food0Btn");
			Assert.Equal(85, Play.Pet.kolMonet);
			play.Do("wait 2.1", "press Food/Down/MPanel/ButtonBox/Grid/Food0Btn", "release Food/Down/MPanel/ButtonBox/Grid/Food0Btn");
			Assert.Equal(80, Play.Pet.kolMonet);
			// A tap as a finger makes it; No closes the warning, Yes goes on to the coin shop.
			string tap = "Drink/Down/MPanel/ButtonBox/Grid/Drink5Btn";
			// Closes the food panel and opens drinks. The last drink costs 20000, more than the 80
			// coins left, so the tap opens a warning.
			play.Do(Close, "click Kitchen/DrinkBtn", "frames 3", "press " + tap, "release " + tap, "click " + tap, "frames 20");
			Assert.True(play.Shows("panel WarningPanel 1"));
			play.Do("click WarningPanel/NoBtn", "frames 25");
			Assert.False(play.Shows("WarningPanel"));
			Assert.Equal(80, Play.Pet.kolMonet);
			// While the drink panel is open, the room reads 23.
			Assert.Equal("23", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			// The warning's Yes goes on to the coin shop instead.
			play.Do("press " + tap, "release " + tap, "click " + tap, "frames 20", "click WarningPanel/YesBtn", "frames 25");
			Assert.True(play.Shows("panel magazinPanel 1"));
			// Two closes unwind the shop and the drink panel, back to plain room 3.
			play.Do(Close, "frames 25", Close, "frames 25");
			Assert.Equal("3", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			// The shop opened over the warning closes it: the status panel opens after the shop.
			play.Do("click Kitchen/DrinkBtn", "frames 3", "press " + tap, "release " + tap, "click " + tap, "frames 20",
				"click labelsPanel/CoinBtn", "frames 25", Close, "frames 25", "click labelsPanel/StatusBtn", "frames 25");
			Assert.True(play.Shows("panel StatusPanel 1"));
			play.Do(Close, "frames 25", Close, "frames 25");
			Assert.Equal("3", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
		}

		[Fact]
		public void DrinksGiveEnergyJoyOrALevel()
		{
			var play = Play.InRoom(3);
			// 30000 coins cover all three drinks.
			Play.Pet.kolMonet = 30000;
			play.Do("click Kitchen/DrinkBtn", "frames 3");
			// The first drink raises energy to full.
			play.Do("press Drink/Down/MPanel/ButtonBox/Grid/Drink0Btn", "frames 2");
			Assert.InRange(Play.Pet.tonus, 99f, 100f);
			// Waits 2.1 s between drinks, because each item waits until the one before is eaten.
			play.Do("wait 2.1", "press Drink/Down/MPanel/ButtonBox/Grid/Drink4Btn", "frames 2");
			Assert.InRange(Play.Pet.radost, 99f, 100f);
			// The last drink gives a level.
			play.Do("wait 2.1", "press Drink/Down/MPanel/ButtonBox/Grid/Drink5Btn", "frames 2");
			Assert.Equal(2, Play.Pet.myLevel);
			// The three prices paid, and 10 coins each for energy and joy reaching their maximum.
			Assert.Equal(30000 - 200 - 600 - 20000 + 10 + 10, Play.Pet.kolMonet);
		}

		[Fact]
		public void ShowerBrushCleansTheTouchedPartsAfterTimeForClear()
		{
			var play = Play.InRoom(4);
			// A press without a release keeps the shower on.
			play.Do("press BathRoom/ShowerBtn", "frames 1");
			Assert.True(Play.Pet.isWash);
			// The brush touches the head and the left hip colliders.
			play.Do("trigger enter BrushCollider(Clone) collider_head", "trigger enter BrushCollider(Clone) collider_hip_l", "wait 0.5");
			// After 0.5 s the first entry still holds 30, because the time for clear has not yet
			// passed.
			Assert.Equal(30f, Play.Pet.dirtyArray[0]);
			Assert.True(play.Shows("sound brush"));
			play.Do("wait 0.6");
			// After 1.1 s in all, entries 0, 4 and 5 are zero while 1 to 3 still hold 30.
			Assert.Equal(new[] { 0f, 30f, 30f, 30f, 0f, 0f }, Play.Pet.dirtyArray);
			// Releasing ends washing, removes the brush and stops its sound.
			play.Do("release BathRoom/ShowerBtn", "frames 1");
			Assert.False(Play.Pet.isWash);
			Assert.Null(GameObject.Find("BrushCollider(Clone)"));
			Assert.False(play.Shows("sound brush"));
		}

		[Fact]
		public void BallHitsAddJoyAndTheBallGoesAfterGameTime()
		{
			var play = Play.InRoom(1);
			// The game button starts ball play and spawns the ball.
			play.Do("click GameRoom/GameBtn", "frames 2");
			Assert.True(Play.Pet.isPlayingBall);
			play.Do("collide Ball(Clone) collider_head");
			// A head hit takes joy from 20 to about 30.
			Assert.InRange(Play.Pet.radost, 29f, 31f);
			Assert.True(play.Shows("sound ball_body"));
			play.Do("collide Ball(Clone) collider_shin_l");
			// A shin hit adds about 3 more, less than a head hit.
			Assert.InRange(Play.Pet.radost, 32f, 34f);
			// After 10.1 s the ball is gone and ball play has ended.
			play.Do("wait 10.1");
			Assert.Null(GameObject.Find("Ball(Clone)"));
			Assert.False(Play.Pet.isPlayingBall);
		}

		[Fact]
		public void TiredPetOrOneThatWantsTheToiletRefusesToPlay()
		{
			var play = Play.InRoom(1);
			// Low energy makes the pet refuse: no ball spawns, the shop doesn't open and the "no"
			// animator flag is set.
			Play.Pet.tonus = 5f;
			play.Do("click GameRoom/GameBtn", "click GameRoom/ShopBtn", "wait 0.8");
			Assert.Null(GameObject.Find("Ball(Clone)"));
			Assert.Equal("1", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			Assert.True(upravleniePlayer.thisScr.myAnimator.GetBool("no"));
			// The bubble asks for sleep in Z letters.
			Assert.Contains("label CloudCollection/ZLabel: Z", play.Do("show"));
			// Rested, but wanting the toilet: refused again, and the bubble asks for the toilet.
			Play.Pet.tonus = 100f;
			Play.Pet.timeToilet = 3601;
			// Waits 2 s, then tries the game and the shop again with full energy but an overdue
			// toilet time.
			play.Do("wait 2", "click GameRoom/GameBtn", "click GameRoom/ShopBtn", "wait 0.5");
			Assert.Null(GameObject.Find("Ball(Clone)"));
			Assert.Equal("1", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			Assert.True(play.Shows("sprite CloudCollection/Desire: cloud_icon_1"));
		}

		[Fact]
		public void SleepRestoresEnergyAndButtonsComeBackAtIdle()
		{
			var play = Play.InRoom(2);
			// Sleeping shows the night panel and disables the game button.
			play.Do("click BedRoom/SleepBtn", "frames 2");
			Assert.True(Play.Pet.isSleeping);
			Assert.True(play.Shows("panel NigthPanel 1"));
			Assert.Equal("False", play.Get("GameRoom/GameBtn", "UIImageButton.isEnabled"));
			// Steps the animator into sleeping, then sleeps for 60 s.
			play.Do("anim OurPlayer go_to_sleep", "frames 1", "anim OurPlayer sleeping", "wait 60");
			// Energy goes from 20 to about 30 in the 60 s of sleep.
			Assert.InRange(Play.Pet.tonus, 29f, 31f);
			play.Do("click BedRoom/SleepBtn", "frames 1", "anim OurPlayer wake_up", "frames 1");
			Assert.False(Play.Pet.isSleeping);
			// After waking, the buttons stay disabled until the pet is back at its idle animation.
			Assert.Equal("False", play.Get("GameRoom/GameBtn", "UIImageButton.isEnabled"));
			play.Do("anim OurPlayer idle2", "frames 1");
			Assert.Equal("True", play.Get("GameRoom/GameBtn", "UIImageButton.isEnabled"));
			Assert.Equal("True", play.Get("BedRoom/SleepBtn", "UIImageButton.isEnabled"));
		}

		[Fact]
		public void PetThatWantsTheToiletRefusesSleepUntilToilet()
		{
			var play = Play.InRoom(4);
			// An overdue toilet time sets the wanting flag on the next frame.
			Play.Pet.timeToilet = 3601;
			play.Do("frames 1");
			Assert.True(Play.Pet.isWantToilet);
			// The sleep button is refused while the pet wants the toilet.
			play.Do("click BedRoom/SleepBtn", "frames 1");
			Assert.False(Play.Pet.isSleeping);
			// The toilet resets the timer and plays the door's go_in animation.
			play.Do("click BathRoom/ToiletBtn", "frames 1");
			Assert.False(Play.Pet.isWantToilet);
			Assert.True(Play.Pet.timeToilet < 1);
			Assert.Equal("go_in", play.Get("ToiletDoor", "Animation.playing"));
			// About 3 s later the door plays go_out.
			play.Do("wait 3.1");
			Assert.Equal("go_out", play.Get("ToiletDoor", "Animation.playing"));
		}

		[Fact]
		public void ScreenshotKeyWritesASnapshot()
		{
			var play = Play.InRoom(1);
			// The a key writes one 100x100 PNG into Snapshots under the run's data folder.
			play.Do("key a", "frames 1");
			var files = Directory.GetFiles(Path.Combine(play.Data, "Snapshots"), "screen_100x100_*.png");
			Assert.Single(files);
		}
	}
}
