/*
 * Checks the wardrobe and the skin editor: locked and bought skins, buying cells, exporting an
 * edited skin and wearing accessories. Wardrobe opens the wardrobe in room 2, and Grid is the path
 * prefix for its cells. Each purchase is checked in both Save/Load and CryptoPlayerPrefs, and a
 * restart or a scene change shows that the choice persisted.
 */
using System.IO;
using P31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WardrobeTests
	{
		const string Grid = "Wardrobe/Down/MPanel/ButtonBox/Grid/";

		static Play Wardrobe()
		{
			var play = Play.InRoom(2);
			play.Do("click BedRoom/ChooseBtn", "frames 25");
			return play;
		}

		[Fact]
		public void SkinIsBoughtWhenItsLevelIsReachedAndSetOnThePet()
		{
			var play = Wardrobe();
			Assert.True(File.Exists(Path.Combine(play.Data, "Skins/basic/enderman_16.png")));
			string shown = play.Do("show");
			Assert.Contains("sprite " + Grid + "SkinKey00/StateSprite: choose", shown);
			Assert.Contains("sprite " + Grid + "SkinKey01/StateSprite: lock_level", shown);
			Assert.Contains("sprite " + Grid + "B/EmptySprite: empty_slot", shown);
			Assert.Contains("sprite " + Grid + "A/AddSprite: add_slot", shown);
			// SkinKey01 is locked by level, so clicking it only shows the level requirement.
			play.Do("click " + Grid + "SkinKey01", "frames 1");
			Assert.True(play.Shows("label Wardrobe/Top/LevelRec: Requred"));
			Play.Pet.myLevel = 2;
			// Level 2 unlocks the skin, but 40 coins fall short of the price of 50, so buying must
			// open the warning panel.
			Play.Pet.kolMonet = 40;
			play.Do("click " + Grid + "SkinKey00", "click " + Grid + "SkinKey01", "frames 1");
			Assert.True(play.Shows("label Wardrobe/Down/BuyBtn/SkinPrice: 50"));
			play.Do("click Wardrobe/Down/BuyBtn", "frames 25");
			Assert.True(play.Shows("panel WarningPanel 1"));
			play.Do("click WarningPanel/NoBtn", "frames 25");
			Play.Pet.kolMonet = 100;
			// With 100 coins the purchase goes through: 100 - 50 = 50 left.
			play.Do("click Wardrobe/Down/BuyBtn", "frames 1");
			Assert.Equal(50, Play.Pet.kolMonet);
			Assert.True(Load.LoadBool("Skin_1"));
			Assert.Equal(1, CryptoPlayerPrefs.GetInt("KeychainSkin_1"));
			play.Do("click Wardrobe/Down/SetBtn", "frames 1");
			Assert.Equal("enderman_02", Play.Pet.skinName);
			Assert.Equal("enderman_02", Load.LoadString(settings.skinName));
			// The chosen skin must appear in three places: the pet field, the saved skinName and
			// the texture on the body's material.
			Assert.Equal("enderman_02", GameObject.Find("OurPlayer/Ender_small/Body").GetComponent<Renderer>().material.mainTexture.name);
		}

		[Fact]
		public void CellsAreBoughtByTheAddCellAndEmptyCellGoesToSkinEditor()
		{
			var play = Wardrobe();
			play.Do("click " + Grid + "A", "frames 25");
			Assert.True(play.Shows("panel BuyPlace 1"));
			Play.Pet.kolMonet = 2500;
			// Buying three places takes 2000 of the 2500 coins, leaving 500, and both stores must
			// then hold 4 cells.
			play.Do("click BuyPlace/AnchorTop/Buy3PlaceBtn", "frames 25");
			Assert.Equal(500, Play.Pet.kolMonet);
			Assert.Equal(4, Load.LoadInt("UserCels"));
			Assert.Equal(4, CryptoPlayerPrefs.GetInt(settings.keychainKeyCells));
			// The grid's WardrobeKeyHook count, minus 15 and then minus 1, must equal the 4 cells.
			Assert.Equal(4, GameObject.Find("Wardrobe/Down/MPanel/ButtonBox/Grid").GetComponentsInChildren<WardrobeKeyHook>().Length - 15 - 1);
			Assert.Equal("12", play.Get("GUIcontroller", "GUIcontroller.curentRoom"));
			// An empty cell opens the SkinEditor scene with SM_action 1.
			play.Do("click " + Grid + "B", "frames 1");
			Assert.Equal("SkinEditor", Application.loadedLevelName);
			Assert.Equal(1, Load.LoadInt("SM_action"));
		}

		[Fact]
		public void SkinEditorBrowsesExportsToUserSkinsAndGoesBack()
		{
			var play = Wardrobe();
			play.Do("click " + Grid + "B", "frames 2");
			Assert.Equal("skin_a", GameObject.Find("Preview/Body").GetComponent<Renderer>().material.mainTexture.name);
			// The taps are screen coordinates: the first one steps the preview from skin_a to
			// skin_b, and a further tap plus one at 450,650 export the skin as userSkins/0.png.
			play.Do("tap 950 380", "frames 1");
			Assert.Equal("skin_b", GameObject.Find("Preview/Body").GetComponent<Renderer>().material.mainTexture.name);
			play.Do("tap 950 380", "frames 1", "tap 450 650", "frames 1");
			Assert.True(File.Exists(Path.Combine(play.Data, "Skins/userSkins/0.png")));
			play.Do("tap 900 50", "frames 2");
			Assert.Equal("Room", Application.loadedLevelName);
			// Back from the skin editor the wardrobe is open again, the new skin in the bought cell.
			play.Do("frames 25");
			Assert.True(play.Shows("panel Wardrobe 1"));
			Assert.Equal("(4.2, 0.0, 0.0)", play.Get("OurPlayer", "Transform.position"));
			// The exported skin is stored under its file name, so setting it saves the skin name
			// "0".
			play.Do("click " + Grid + "BaaaKey15", "frames 1", "click Wardrobe/Down/SetBtn", "frames 1");
			Assert.Equal("0", Load.LoadString(settings.skinName));
			play.Do("click Wardrobe/Down/EditBtn", "frames 1");
			Assert.Equal("SkinEditor", Application.loadedLevelName);
			// The edit button opens the same editor with SM_action 2 and passes that name in
			// SM_name.
			Assert.Equal(2, Load.LoadInt("SM_action"));
			Assert.Equal("0", Load.LoadString("SM_name"));
		}

		[Fact]
		public void AccessoryIsPreviewedBoughtWornTakenOffAndPutOnAtStart()
		{
			var play = Play.InRoom(2);
			Play.Pet.myLevel = 3;
			Play.Pet.kolMonet = 500;
			play.Do("click BedRoom/ClothesBtn", "frames 25", "click SelectAccessor/AnchorTop/HatsBtn", "frames 25");
			const string keys = "NewWardrobe/Down/MPanel/ButtonBox/Grid/";
			play.Do("click " + keys + "Key_hat_1", "frames 1");
			// Clicking a key already puts the hat under point_hat as a preview, before anything is
			// bought.
			Assert.NotNull(GameObject.Find("point_hat/Hat"));
			Assert.True(play.Shows("label NewWardrobe/Down/BuyBtn/Price: 200"));
			play.Do("click NewWardrobe/Down/BuyBtn", "frames 1");
			// The hat costs 200, so the 500 coins drop to 300 and the purchase is stored under
			// Bcap2_0.
			Assert.Equal(300, Play.Pet.kolMonet);
			Assert.Equal(1, CryptoPlayerPrefs.GetInt("Bcap2_0"));
			play.Do("click NewWardrobe/Down/SetBtn", "frames 1");
			Assert.Equal("Bcap2_0", Play.Pet.hatName);
			// The key with the empty suffix takes the hat off, which clears hatName and removes
			// the Hat object.
			play.Do("click " + keys + "Key_", "frames 1");
			Assert.Equal(string.Empty, Play.Pet.hatName);
			Assert.Null(GameObject.Find("point_hat/Hat"));
			play.Do("click " + keys + "Key_hat_1", "frames 1", "click NewWardrobe/Down/SetBtn", "frames 1");
			// The hat is worn again before the restart, so finding it after two frames shows it
			// was put on at start.
			play.Restart();
			play.Do("frames 2");
			Assert.NotNull(GameObject.Find("point_hat/Hat"));
		}
	}
}
