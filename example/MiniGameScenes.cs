// The mini-game scenes and the skin editor, built in code like the room.
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		/// <summary>Camera, the result panel with its labels, and the restart, exit and share buttons every mini-game has.</summary>
		static void MiniGameCommon(Builder b, System.Type restart, params string[] labels)
		{
			// The camera is tagged MainCamera, the tag Camera.main looks up, and Host's touchobj
			// command projects object positions through that camera.
			b.At("Main Camera", 0f, 0f, -10f).tag = "MainCamera";
			b.C<Camera>("Main Camera");
			// The result panel starts at alpha 0, so Host.Visible hides it, and every label and
			// button under it, until a script raises the panel's alpha.
			b.Panel("resultPanel", 0f);
			// Each result label starts with empty text, and Host.Show prints a label only once its
			// text is not empty.
			foreach (var l in labels) b.Label("resultPanel/" + l);
			b.Button("resultPanel/RestartBtn", restart);
			// ExitBtn sits at the scene root, outside the result panel, so it stays visible while
			// that panel's alpha is 0.
			b.Button("ExitBtn", typeof(exitMiniGame));
			b.Panel("socialPanel", 0f);
			b.Button("socialPanel/FBBtn", typeof(butFBRocketBoy));
			b.Button("socialPanel/TwBtn", typeof(butTwRocketBoy));
		}

		static void MemoryGame(Builder b)
		{
			MiniGameCommon(b, typeof(restartMemoryGame), "labResult", "labMaxHight", "labYourRew");
			b.Label("labScore");
			b.Label("labTime");
			b.C<fonScript>("Fon").androidFon = new Texture2D(768, 1366) { name = "fon" };
			var mc = b.Go("MemoryController", typeof(memoryGameController)).GetComponent<memoryGameController>();
			mc.gameTime = 60;
			mc.kolCoinsForWin = 20;
			mc.ptRadostForWin = 10;
			// Twelve cells, 4 by 3, are named by joining the two indices with nothing between
			// them: i = 2, j = 1 gives Board/cell21. The Board parent is made by the first Go.
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 3; j++)
				{
					string cell = "Board/cell" + i + j;
					b.Go(cell, typeof(cellProperty));
					b.C<UITexture>(cell + "/Picture");
					// The collider and pokazPic sit on the Cover child, not on the cell, so a
					// click command targets a path such as Board/cell21/Cover.
					b.Go(cell + "/Cover", typeof(BoxCollider), typeof(pokazPic));
				}
		}

		static void RocketBoyGame(Builder b)
		{
			MiniGameCommon(b, typeof(butRestartRocketBoy), "labResult", "labMaxHight", "labYourRew");
			foreach (var l in new[] { "labOtschet", "labSpeed", "labInfo", "labTap" }) b.Label(l);
			var boy = b.Go("RocketBoy", typeof(BoxCollider), typeof(coinIntersect));
			// Main Camera already exists from MiniGameCommon, so cameraScript joins its Camera.
			// The second C call finds that same cameraScript instead of adding another.
			b.C<cameraScript>("Main Camera").targetPoint = boy.transform;
			b.C<cameraScript>("Main Camera").height = 2f;
			var rc = b.Go("RocketController", typeof(rocketBoyController)).GetComponent<rocketBoyController>();
			rc.rocketBoy = boy;
			// The coin's trigger is its child named CoinPrefab, which coinIntersect looks for.
			rc.coinsPrefabs = Arr(2, i => b.Prefab("Coin" + i));
			// These children are added after Prefab returns. That works because EndPrefabs runs
			// only at the end of Scenes.Build, so each CoinPrefab collider leaves the scene
			// together with its Coin.
			for (int i = 0; i < 2; i++) b.C<BoxCollider>("#prefab/Coin" + i + "/CoinPrefab");
			rc.addSpeedForTouch = 10;
			rc.startSpeed = 10;
			rc.addSpeedForCoin = 5;
			rc.distanceForCoins = 20;
			rc.kolCoinsForDist = 2;
			rc.radostForDistance = 1;
		}

		static void PuzzleScene(Builder b)
		{
			MiniGameCommon(b, typeof(restartKamas), "labResult", "labMaxHight", "labYourRew");
			b.Label("labTime");
			b.Label("labScore");
			var gc = b.Go("Controller", typeof(GameController)).GetComponent<GameController>();
			gc.levelsTime = new[] { 60, 50, 40 };
			gc.levelScore = 100;
			gc.kolCoinsForWin = 20;
			gc.kolRadostForWin = 10;
			gc.particleVzriv = b.Prefab("Explosion", typeof(ParticleSystem), typeof(partScript));
			// Seven ball prefabs, Ball0 to Ball6, are each tagged tagBall, and each has its
			// collider on the Shape child rather than on the ball's root.
			gc.ballPrefabs = Arr(7, i =>
			{
				var ball = b.Prefab("Ball" + i, typeof(Properties));
				ball.tag = "tagBall";
				b.C<BoxCollider>("#prefab/Ball" + i + "/Shape");
				return ball;
			});
		}

		static void PuzzleWinx(Builder b)
		{
			MiniGameCommon(b, typeof(restartPuzzleWinx), "labResult", "labMaxTime", "labYourTime", "labYourRew");
			b.Label("labTime");
			b.Go("AnchorCenter", typeof(UIAnchor));
			var wc = b.Go("WinxController", typeof(winxController)).GetComponent<winxController>();
			wc.levelsTime = new[] { 60, 50, 40 };
			wc.kolCoinsForWin = 20;
			wc.ptRadostForWin = 10;
			var cell = b.Prefab("Cell");
			cell.tag = "cellTag";
			b.C<UITexture>("#prefab/Cell/Texture");
			b.Go("#prefab/Cell/Button", typeof(BoxCollider), typeof(rotateTexture));
			wc.cellPrefab = cell;
		}

		static void FallingBall(Builder b)
		{
			MiniGameCommon(b, typeof(restartMiniGame), "labResult", "labMaxHight", "labYourRew");
			foreach (var l in new[] { "labTime", "labScore", "labOtschet" }) b.Label(l);
			// Sprite assigns the shared atlas, so Host.Show lists each of the three life sprites
			// while Lives is active.
			for (int i = 0; i < 3; i++) b.Sprite("Lives/life" + i, "life");
			b.At("Player", 0f, -1.5f, 0f);
			b.Go("Player", typeof(BoxCollider), typeof(Animation), typeof(fallingBallPlayer));
			var fc = b.Go("FallingController", typeof(fallingBallController)).GetComponent<fallingBallController>();
			var ball = b.Prefab("FallingBall", typeof(Rigidbody), typeof(BoxCollider), typeof(autoDestroyBall));
			ball.tag = "fallingBall";
			fc.ballPrefab = ball;
			fc.speedCreateBall = new[] { 1.5f, 1.2f, 1f, 0.8f, 0.6f, 0.5f, 0.4f, 0.3f, 0.25f, 0.2f };
			fc.ballScore = 1;
			fc.gameTime = 20;
			fc.kolCoinsForWin = 10;
			fc.kolRadostForWin = 5;
		}

		static void SkyJump(Builder b)
		{
			MiniGameCommon(b, typeof(restartMiniGame));
			b.Go("SkyJumpController", typeof(skyJumpController));
		}

		/// <summary>
		/// Popper skips MiniGameCommon, so it has no result or social panel. It has only a camera
		/// raised to y 1, as in the room, and the exit button.
		/// </summary>
		static void Popper(Builder b)
		{
			b.At("Main Camera", 0f, 1f, -10f).tag = "MainCamera";
			b.C<Camera>("Main Camera");
			b.Button("ExitBtn", typeof(exitMiniGame));
			var pc = b.Go("PopperController", typeof(popperController)).GetComponent<popperController>();
			pc.leftX = -4f;
			pc.rightX = 4f;
			pc.topY = 5.5f;
			pc.ballPrefabs = Arr(2, i =>
			{
				var ball = b.Prefab("PopperBall" + i, typeof(BoxCollider), typeof(ballProps));
				ball.tag = "popperBalls";
				return ball;
			});
		}

		static void SkinEditor(Builder b)
		{
			b.At("Main Camera", 0f, 1f, -10f).tag = "MainCamera";
			b.C<Camera>("Main Camera");
			var editor = b.Go("SkinEditor", typeof(Controller), typeof(TemporaryPrwCtrl));
			var model = b.Go("Preview", typeof(PreviewController));
			b.Model("Preview/Body");
			b.Model("Preview/Head");
			// The preview is deactivated only after its Body and Head are made. While it is
			// inactive, Host.Show skips it and its children, because Visible tests
			// activeInHierarchy.
			model.SetActive(false);
			// Controller and TemporaryPrwCtrl get the same scene object. It is not under #prefab,
			// so EndPrefabs leaves it in the scene even though it is stored as ModelPrefab.
			editor.GetComponent<Controller>().objPeople = model;
			var t = editor.GetComponent<TemporaryPrwCtrl>();
			t.ModelPrefab = model;
			t.showEnabled = true;
			t.plashkaTop = new Texture2D(768, 100) { name = "plashkaTop" };
			t.leftBtn = Style("left", 100, 100);
			t.rightBtn = Style("right", 100, 100);
			t.exportBtn = Style("export", 200, 80);
			t.backBtn = Style("back", 80, 80);
		}

		/// <summary>The UI plug-in's inventory example: a character whose items hang on its attachment points, an item bag and two slots.</summary>
		static void Inventory(Builder b)
		{
			// Inventory has no build index in Scenes.Levels; Scenes.Build handles it only by its
			// name.
			var db = b.Go("ItemDatabase", typeof(InvDatabase)).GetComponent<InvDatabase>();
			string[] names = { "Sword", "Axe", "Shield" };
			// Item ids run 0 to 2 in the order of names. The test i < 2 puts Sword and Axe in the
			// Weapon slot and Shield in the Shield slot, and each attachment is a prefab named
			// after its item.
			for (int i = 0; i < 3; i++)
				db.items.Add(new InvBaseItem { id16 = i, name = names[i], slot = i < 2 ? InvBaseItem.Slot.Weapon : InvBaseItem.Slot.Shield, attachment = b.Prefab(names[i]) });
			var player = b.Go("Player", typeof(InvEquipment), typeof(EquipItems));
			player.GetComponent<EquipItems>().itemIDs = new[] { 2 };
			b.C<InvAttachmentPoint>("Player/RightHand").slot = InvBaseItem.Slot.Weapon;
			b.C<InvAttachmentPoint>("Player/LeftHand").slot = InvBaseItem.Slot.Shield;
			// EquipRandomItem, and the weapon slot below, both hold the player's one InvEquipment
			// component.
			b.Go("EquipButton", typeof(BoxCollider), typeof(EquipRandomItem)).GetComponent<EquipRandomItem>().equipment = player.GetComponent<InvEquipment>();
			var weaponSlot = b.Go("WeaponSlot", typeof(BoxCollider), typeof(UIEquipmentSlot)).GetComponent<UIEquipmentSlot>();
			weaponSlot.equipment = player.GetComponent<InvEquipment>();
			weaponSlot.slot = InvBaseItem.Slot.Weapon;
			weaponSlot.label = b.Label("WeaponSlot/Label");
			var bagSlot = b.Go("BagSlot", typeof(BoxCollider), typeof(UIStorageSlot)).GetComponent<UIStorageSlot>();
			bagSlot.storage = b.C<UIItemStorage>("Bag");
			bagSlot.label = b.Label("BagSlot/Label");
		}

		/// <summary>
		/// Returns a GUIStyle whose normal background is a texture of the given width and height,
		/// named after the style.
		/// </summary>
		static GUIStyle Style(string name, int w, int h)
		{
			var s = new GUIStyle();
			s.normal.background = new Texture2D(w, h) { name = name };
			return s;
		}
	}
}
