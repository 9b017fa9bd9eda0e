/*
 * Checks small gameplay behaviours by driving the game through Play command strings and then
 * inspecting the scene through GameObject.Find, component fields and the text that "show" returns.
 * Each test starts in a room, lets frames or seconds pass so the game's own updates run, and then
 * asserts on objects, labels and transforms. The Inventory helper serves the first three tests: it
 * loads the Inventory scene and lets two frames pass before anything is inspected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SmallPartsTests
	{
		static Play Inventory()
		{
			var play = Play.InRoom(1);
			play.Do("load Inventory", "frames 2");
			return play;
		}

		[Fact]
		public void EquipItemsEquipsItsItemsAtStartAndRemovesItself()
		{
			Inventory();
			Assert.NotNull(GameObject.Find("Player/LeftHand/Shield(Clone)"));
			// Both checks are needed together: the shield under the left hand proves the items
			// were equipped, and the missing component proves EquipItems removed itself
			// afterwards.
			Assert.Null(GameObject.Find("Player").GetComponent<EquipItems>());
		}

		[Fact]
		public void EquipRandomItemAttachesTheItemAndAnotherPrefabReplacesTheChild()
		{
			var play = Inventory();
			var hand = GameObject.Find("Player/RightHand");
			var seen = new System.Collections.Generic.HashSet<string>();
			// Twelve clicks are meant to let the random pick land on both Sword and Axe; if one of
			// them never comes up, the Contains checks below fail.
			for (int i = 0; i < 12; i++)
			{
				play.Do("click EquipButton", "frames 1");
				var children = hand.transform.Cast<Transform>().ToList();
				// The same prefab again keeps its child; another one replaces it: one child at most.
				Assert.True(children.Count <= 1);
				if (children.Count == 1) seen.Add(children[0].name);
			}
			Assert.Contains("Sword(Clone)", seen);
			Assert.Contains("Axe(Clone)", seen);
		}

		[Fact]
		public void SlotsShowTheirItemsAndAClickSwapsThemWithTheItemInHand()
		{
			var play = Inventory();
			play.Do("click EquipButton", "frames 1");
			string weapon = GameObject.Find("WeaponSlot/Label").GetComponent<UILabel>().text;
			Assert.NotEqual(string.Empty, weapon);
			// Trace: clicking the filled weapon slot empties its label and the right hand, the
			// next bag click stores that item in the bag, and bag then weapon moves it back.
			play.Do("click WeaponSlot", "frames 1");
			Assert.Equal(string.Empty, GameObject.Find("WeaponSlot/Label").GetComponent<UILabel>().text);
			Assert.Equal(0, GameObject.Find("Player/RightHand").transform.childCount);
			play.Do("click BagSlot", "frames 1");
			Assert.Equal(weapon, GameObject.Find("BagSlot/Label").GetComponent<UILabel>().text);
			play.Do("click BagSlot", "click WeaponSlot", "frames 1");
			Assert.Equal(weapon, GameObject.Find("WeaponSlot/Label").GetComponent<UILabel>().text);
			Assert.Equal(string.Empty, GameObject.Find("BagSlot/Label").GetComponent<UILabel>().text);
		}

		[Fact]
		public void CameraFollowsTheRocketBoysHeight()
		{
			var play = Play.InRoom(1);
			play.Do("load RocketBoyGame", "wait 8");
			var boy = GameObject.Find("RocketBoy").transform.position.y;
			Assert.True(boy > 1f);
			// The precision of 1 compares after rounding to one decimal place, so the camera must
			// sit 2 units above the boy, give or take rounding.
			Assert.Equal(boy + 2f, GameObject.Find("Main Camera").transform.position.y, 1);
		}

		[Fact]
		public void PetTurnsToTheLookTargetButNotWhileAsleep()
		{
			var play = Play.InRoom(2);
			play.Do("wait 2");
			var pet = GameObject.Find("OurPlayer").transform;
			var look = GameObject.Find("lookTarget").transform.position - pet.position;
			// Atan2 gives the yaw toward the target in radians, from -180° to 180° once converted.
			// Adding 360 matches the 0–360 range of localEulerAngles, so the test expects the
			// negative branch; for example -30° becomes 330°.
			Assert.Equal(System.Math.Atan2(look.x, look.z) * 180 / System.Math.PI + 360, pet.localEulerAngles.y, 0);
			pet.rotation = Quaternion.identity;
			play.Do("click BedRoom/SleepBtn", "wait 1");
			// The rotation is reset to identity just before sleeping, so a yaw still at 0 after a
			// second shows the pet did not turn while asleep.
			Assert.Equal(0f, pet.localEulerAngles.y, 1);
		}

		[Fact]
		public void RoomChangeParticleGoesOnceItsSystemDies()
		{
			var play = Play.InRoom(1);
			play.Do("click LeftRightBtnPanel/TopRight/RightBtn", "frames 1");
			Assert.NotNull(GameObject.Find("Particle1(Clone)"));
			// The particle still exists one frame after the click and must be gone once 1.1
			// seconds have passed.
			play.Do("wait 1.1");
			Assert.Null(GameObject.Find("Particle1(Clone)"));
		}

		[Fact]
		public void BackgroundIsDrawnScaledToTheScreenWidth()
		{
			var play = Play.InRoom(1);
			// The whole line from the show output must match exactly, so any change in screen or
			// texture size changes these figures.
			Assert.Contains("gui texture fon (x:0, y:-527, width:1024, height:1821)", play.Do("load MemoryGame", "frames 1", "show"));
		}

		[Fact]
		public void InnerPanelFollowsItsPanelsAlpha()
		{
			var play = Play.InRoom(2);
			play.Do("frames 1");
			Assert.Null(GameObject.Find("Wardrobe/Down/MPanel/ButtonBox"));
			play.Do("click BedRoom/ChooseBtn", "frames 25");
			// ButtonBox is absent before the wardrobe opens and after it closes; in between, its
			// panel must report alpha 1.
			Assert.True(play.Shows("panel Wardrobe/Down/MPanel/ButtonBox 1"));
			play.Do("click CloseBtnPanel/CloseBtn", "frames 25");
			Assert.Null(GameObject.Find("Wardrobe/Down/MPanel/ButtonBox"));
		}
	}
}
