// The scenes, built in code: the objects that the scripts look up (names, paths, tags,
// components) and the values that the engine would have loaded into their public fields.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameHost
{
	public static partial class Scenes
	{
		/// <summary>Scene names by build index; scene 1 is the room, where a start begins.</summary>
		public static readonly string[] Levels = { "Loading", "Room", "MemoryGame", "RocketBoyGame", "PuzzleScene", "puzzleWinx", "falling_ball", "SkyJump", "SkinEditor", "Popper" };

		/// <summary>
		/// Each build gets a fresh Builder, whose constructor first makes the UIAtlas prefab, so
		/// path lookups never reach objects of an earlier scene. The scene method then runs, and
		/// EndPrefabs goes last.
		/// </summary>
		public static void Build(string name)
		{
			var b = new Builder();
			// Case names follow Scenes.Levels, with two exceptions: Loading, at index 0, has no
			// case and throws ArgumentException, and Inventory has a case but no index.
			switch (name)
			{
				case "Room": Room(b); break;
				case "MemoryGame": MemoryGame(b); break;
				case "RocketBoyGame": RocketBoyGame(b); break;
				case "PuzzleScene": PuzzleScene(b); break;
				case "puzzleWinx": PuzzleWinx(b); break;
				case "falling_ball": FallingBall(b); break;
				case "SkyJump": SkyJump(b); break;
				case "SkinEditor": SkinEditor(b); break;
				case "Popper": Popper(b); break;
				case "Inventory": Inventory(b); break;
				default: throw new ArgumentException("no scene " + name);
			}
			// EndPrefabs runs last, once every prefab and its children are built, such as the
			// coins' CoinPrefab colliders, so each prefab leaves the scene whole.
			b.EndPrefabs();
		}

		/// <summary>
		/// Calls f for indices 0 to n-1 in order and stores each result at its index, so prefabs
		/// named by index are made in index order. When n = 0 the result is an empty array.
		/// </summary>
		static T[] Arr<T>(int n, Func<int, T> f)
		{
			var a = new T[n];
			for (int i = 0; i < n; i++) a[i] = f(i);
			return a;
		}

		/// <summary>The sound object: background music and effects, kept across scenes.</summary>
		static GameObject SoundPrefab(Builder b)
		{
			// SoundObj is tagged soundTag and holds two child AudioSources, Music and Effects.
			// Only Music gets a clip here; the other clips are held in fields.
			var go = b.Prefab("SoundObj", typeof(audioSettings), typeof(backGroundMusicScript));
			go.tag = "soundTag";
			var a = go.GetComponent<audioSettings>();
			a.backgroundSource = b.C<AudioSource>("#prefab/SoundObj/Music");
			// Clip makes a bare AudioClip that carries only this name, which Host.Show prints as
			// "sound music" while the source plays.
			a.backgroundSource.clip = Builder.Clip("music");
			a.effectsSource = b.C<AudioSource>("#prefab/SoundObj/Effects");
			a.buttonsClip = Builder.Clip("button");
			a.ballClip = Builder.Clip("ball");
			a.ballBodyClip = Builder.Clip("ball_body");
			a.brushClip = Builder.Clip("brush");
			a.coinsUpdateClip = Builder.Clip("coins");
			a.levelUpClip = Builder.Clip("level_up");
			return go;
		}

		/// <summary>The controller that holds the pet's state, kept across scenes.</summary>
		static GameObject ControllerPrefab(Builder b)
		{
			// GameContr, tagged tagNotDestrContr, carries settings, playerProperties and
			// FacebookTwitter on one object.
			var go = b.Prefab("GameContr", typeof(settings), typeof(playerProperties), typeof(FacebookTwitter));
			go.tag = "tagNotDestrContr";
			var p = go.GetComponent<playerProperties>();
			p.maxLevel = 15;
			// Each per-level table has 15 entries, as many as maxLevel. The formula 100 + 20 * i
			// gives 100 at index 0 and 380 at index 14.
			p.tonusPtInLevArr = Arr(15, i => 100 + 20 * i);
			p.sitostPtInLevArr = Arr(15, i => 100 + 20 * i);
			p.radostPtInLevArr = Arr(15, i => 100 + 20 * i);
			// Experience steps grow faster: 100 + 50 * i runs from 100 to 800.
			p.opitPtInLevArray = Arr(15, i => 100 + 50 * i);
			p.uvTonusPtMin = Arr(15, i => 10f + i);
			p.umTonusProcMin = 1f;
			p.umTonusProcMinGame = 3f;
			p.umSitostProcMin = 1f;
			p.umSitostProcMinGame = 2f;
			p.umRadostProcMin = 1f;
			p.umRadostProcMinSleep = 0.5f;
			p.uvRadostPtMin = 30;
			p.uvDirtyProc = 10f;
			p.uvDirtyTime = 5f;
			p.uvDirtyTimeFood = 1f;
			p.porogTonusa = p.porogRadosti = p.porogSitosti = 30f;
			// The chained assignment gives all three fields one shared array, so changing an
			// element through one field shows through the others. Its values run from 10 to 38.
			p.coinsPorogTonusa = p.coinsPorogSitosti = p.coinsPorogRadosti = Arr(15, i => 10 + 2 * i);
			// In the same way, all three fields share one array of fifteen 20s.
			p.opitPorogTonusa = p.opitPorogSitosti = p.opitPorogRadosti = Arr(15, i => 20);
			p.porogTonusaProcForMG = 10f;
			p.porogSitostiProcForMG_Slip = 20f;
			p.porogRadostiProcForAnim = 20f;
			p.kolCoinsForEnter = 50;
			// These are eight notification texts. Host.Show lists the entries in
			// EtceteraAndroid.Scheduled, which Host clears at each start.
			p.textNotifications = new[] {
				"Your pet misses you!", "Your pet has been waiting for three days!", "Come back, your pet is lonely!",
				"Your pet has had a good sleep!", "Your pet is tired!", "Your pet is bored!", "Your pet is hungry!", "Your pet needs a shower!" };
			p.textNotifButts = new[] { "Play" };
			go.GetComponent<FacebookTwitter>().messages = new[] {
				"I look after my pet!", "My pet has grown up!", "I flew high in Rocket Boy!", "I won the memory game!",
				"I scored in the puzzle!", "I solved the picture puzzle!", "I dodged the falling balls!" };
			return go;
		}

		static void Room(Builder b)
		{
			// The creators hold prefabs, not scene objects: SoundObj and GameContr are built under
			// #prefab and detached by EndPrefabs once Room returns.
			b.Go("SoundCreator", typeof(createSoundObj)).GetComponent<createSoundObj>().soundPrefab = SoundPrefab(b);
			b.Go("ContrCreator", typeof(createGameContr)).GetComponent<createGameContr>().contrPrefab = ControllerPrefab(b);

			// Panel adds TrainerScript and a BoxCollider to the same TrainingPanel object, which
			// starts hidden at alpha 0.
			b.Panel("TrainingPanel", 0f, typeof(TrainerScript), typeof(BoxCollider));
			b.Go("TrainingPanel/Finger", typeof(FingerMover));

			b.At("lookTarget", 0f, 1f, -10f);

			// The GUI controller and the scripts that share its object.
			var gui = b.Go("GUIcontroller", typeof(GUIcontroller), typeof(WardrobeController), typeof(NewWardrobe), typeof(AudioGrab), typeof(AudioSource), typeof(foodController));
			var gc = gui.GetComponent<GUIcontroller>();
			gc.myAtlas = b.Atlas;

			// Pet must run before the lines that use OurPlayer. Go memoizes by path, so gc.playr,
			// the toilet door link and the wardrobe all get the pet Pet built rather than a new
			// bare object.
			Pet(b);
			gc.playr = b.Go("OurPlayer");
			b.Go("ToiletDoor", typeof(Animation), typeof(doorScript));
			// C finds the upravleniePlayer that Pet already added to OurPlayer instead of adding a
			// second one.
			b.C<upravleniePlayer>("OurPlayer").toiletDoor = b.C<doorScript>("ToiletDoor");
			// Starts run in creation order, as the game's script order has them: GUIcontroller restores
			// the room, the pet goes to it, then the camera takes the pet's x.
			var cam = b.At("Main Camera", 0f, 1f, -10f);
			cam.tag = "MainCamera";
			b.C<Camera>("Main Camera").targetTexture = new RenderTexture(100, 100, 24);
			b.C<enderCamera>("Main Camera").timeMoveCamera = 1f;

			Food(b, gui.GetComponent<foodController>());

			// Arrows, rooms and their buttons.
			b.Panel("LeftRightBtnPanel", 1f);
			// The arrow and label panels start at alpha 1, so they show at once, while each room
			// panel starts at 0.
			b.Button("LeftRightBtnPanel/TopLeft/LeftBtn", typeof(GUIKeyHook));
			b.Button("LeftRightBtnPanel/TopRight/RightBtn", typeof(GUIKeyHook));
			b.Panel("GameRoom", 0f);
			b.Panel("BedRoom", 0f);
			b.Panel("Kitchen", 0f);
			b.Panel("BathRoom", 0f);
			// All ten buttons use GUIKeyHook. SkinsMkrBtn has no room parent and sits at the scene
			// root.
			foreach (var btn in new[] { "GameRoom/GameBtn", "GameRoom/ShopBtn", "BedRoom/ChooseBtn", "BedRoom/ClothesBtn", "BedRoom/SleepBtn",
				"Kitchen/FoodBtn", "Kitchen/DrinkBtn", "BathRoom/ShowerBtn", "BathRoom/ToiletBtn", "SkinsMkrBtn" })
				b.Button(btn, typeof(GUIKeyHook));
			b.Panel("labelsPanel", 1f);
			b.Button("labelsPanel/CoinBtn", typeof(GUIKeyHook));
			b.Button("labelsPanel/StatusBtn", typeof(GUIKeyHook), typeof(GUISBKeyHook));
			b.Button("labelsPanel/SpeechOffBtn", typeof(GUISBKeyHook));
			b.Button("labelsPanel/SpeechOnBtn", typeof(GUISBKeyHook));
			b.Button("labelsPanel/FSBtn", typeof(GUIKeyHook));
			b.Button("labelsPanel/TwitBtn", typeof(GUIKeyHook));
			b.Label("labelsPanel/CoinsLabel");
			b.Label("labelsPanel/LabelMain");
			// Each indicator is a UISliderAdv whose Mask child is a sprite named indicator.
			foreach (var ind in new[] { "IndGolod", "IndRadost", "IndTonus", "IndMain" }) b.Slider("labelsPanel/" + ind);
			// Go adds a UISprite without an atlas, so Host.Show does not list this indicator
			// unless something assigns one later.
			b.Go("labelsPanel/RecordIndicator", typeof(UISprite), typeof(RecordIndicate)).GetComponent<RecordIndicate>().myAtlas = b.Atlas;
			// These C calls must follow the Button calls above. Here they return the existing
			// image buttons; run earlier, they would add bare ones to new objects with no collider
			// or Background.
			gc.slaveBtns = Arr(7, i => b.C<UIImageButton>(new[] { "BedRoom/SleepBtn", "GameRoom/GameBtn", "labelsPanel/SpeechOffBtn", "GameRoom/ShopBtn",
				"BathRoom/ShowerBtn", "BathRoom/ToiletBtn", "BedRoom/ChooseBtn" }[i]));

			// Panels that open over the room.
			b.Panel("CloseBtnPanel", 0f);
			b.Button("CloseBtnPanel/CloseBtn", typeof(GUIKeyHook));
			b.Panel("EnterPanel", 0f);
			b.Label("EnterPanel/labCoinsEnter");
			b.Button("EnterPanel/OkBtnEP", typeof(GUIKeyHook));
			b.Panel("LevelUpPanel", 0f);
			b.Label("LevelUpPanel/Centr/Msg");
			b.C<UITexture>("LevelUpPanel/Centr/UnlockItems");
			b.Button("LevelUpPanel/OkBtn", typeof(GUIKeyHook));
			b.Panel("WarningPanel", 0f);
			b.Button("WarningPanel/YesBtn", typeof(GUIKeyHook));
			b.Button("WarningPanel/NoBtn", typeof(GUIKeyHook));
			b.Panel("NigthPanel", 0f);
			b.Panel("MiniGame", 0f);
			// The five buttons are named exactly as the mini-game entries of Scenes.Levels.
			foreach (var game in new[] { "MemoryGame", "RocketBoyGame", "puzzleWinx", "PuzzleScene", "falling_ball" })
				b.Button("MiniGame/AnchorTop/" + game, typeof(butMiniGame));
			// UIAnchor is added after the buttons, and C reuses the AnchorTop object their paths
			// already made.
			b.C<UIAnchor>("MiniGame/AnchorTop");
			b.Panel("SelectAccessor", 0f);
			b.C<UIAnchor>("SelectAccessor/AnchorTop");
			foreach (var btn in new[] { "HatsBtn", "ShoesBtn", "TiesBtn" }) b.Button("SelectAccessor/AnchorTop/" + btn, typeof(GUIKeyHook));
			b.Panel("BuyPlace", 0f);
			b.C<UIAnchor>("BuyPlace/AnchorTop");
			foreach (var btn in new[] { "Buy1PlaceBtn", "Buy3PlaceBtn", "Buy5PlaceBtn" }) b.Button("BuyPlace/AnchorTop/" + btn, typeof(WardrobeKeyHook));

			Status(b, gc);
			Shop(b);
			Wardrobe(b, gui.GetComponent<WardrobeController>());

			var cloud = b.Go("CloudCollection", typeof(CloudController)).GetComponent<CloudController>();
			cloud.cloudAtlas = b.Atlas;
			// C<UISprite>, unlike Sprite, adds the cloud sprites without an atlas, so Host.Show
			// skips them until one is assigned.
			foreach (var s in new[] { "Cloud_1", "Cloud_2", "Cloud_3", "Desire" }) b.C<UISprite>("CloudCollection/" + s);
			b.Label("CloudCollection/ZLabel");
			b.Go("CoinsFlash", typeof(CoinsFlash));
		}

		/// <summary>The pet: its three models by age, each with a head, colliders for the brush and the ball, and accessory points.</summary>
		static void Pet(Builder b)
		{
			var pet = b.Go("OurPlayer", typeof(Animator), typeof(upravleniePlayer), typeof(mySmoothLookAt));
			var up = pet.GetComponent<upravleniePlayer>();
			up.myAnimator = pet.GetComponent<Animator>();
			up.myAnimator.state = "idle2"; // the animation asset's first state
			string[] models = { "Ender_small", "Ender_middle", "Ender_big" }, heads = { "Head", "Head 1", "Head 2" };
			var stops = new List<GameObject>();
			// Each of the three models gets head and body parts, ten colliders and four accessory
			// points. That gives stopObjs twelve entries in model order, with the small model's
			// four points first.
			for (int m = 0; m < 3; m++)
			{
				string root = "OurPlayer/" + models[m];
				b.Model(root + "/" + heads[m]);
				b.Model(root + "/Body");
				foreach (var c in new[] { "collider_head", "collider_body", "collider_arm_l", "collider_hand_l", "collider_arm_r", "collider_hand_r",
					"collider_hip_r", "collider_shin_r", "collider_hip_l", "collider_shin_l" })
					b.C<BoxCollider>(root + "/" + c);
				foreach (var point in new[] { "point_hat", "point_tie", "point_foot_left", "point_foot_right" })
					stops.Add(b.Go(root + "/" + point));
			}
			// Go returns the model roots that the loop made as parents of their parts.
			up.models = Arr(3, i => b.Go("OurPlayer/" + models[i]));
			up.stopObjs = stops.ToArray();
			up.particlePrefabs = Arr(2, i => b.Prefab("Particle" + i, typeof(ParticleSystem), typeof(partScript)));
			var ball = b.Prefab("Ball", typeof(Rigidbody), typeof(BoxCollider), typeof(ballController));
			ball.GetComponent<Rigidbody>().useGravity = false;
			var bc = ball.GetComponent<ballController>();
			bc.gameTime = 10;
			// These are the same ten collider names the models' children have, in a different
			// order.
			bc.colliderNamesArray = new[] { "collider_head", "collider_body", "collider_hip_r", "collider_shin_r", "collider_hip_l", "collider_shin_l",
				"collider_arm_l", "collider_hand_l", "collider_arm_r", "collider_hand_r" };
			bc.headIntersRadostPt = 10;
			bc.bodyIntersRadostPt = 5;
			bc.legsIntersRadostPt = 3;
			bc.headIntersCoins = 5;
			bc.bodyIntersCois = 3;
			bc.legsIntersCoins = 1;
			bc.probGiveCoins = 30;
			up.ballPrefab = ball;
		}

		/// <summary>Food and drink panels (three buttons a page) and the prefabs that foodController makes.</summary>
		static void Food(Builder b, foodController fc)
		{
			// Food gets 8 buttons and Drink 6, matching the 8 food and 6 drink prefabs below. The
			// buttons are named Food0Btn to Food7Btn and Drink0Btn to Drink5Btn, and each has a
			// Price label.
			foreach (var kind in new[] { "Food", "Drink" })
			{
				b.Panel(kind, 0f);
				b.Button(kind + "/Down/LeftDown", typeof(GUIKeyHook));
				b.Button(kind + "/Down/RightDown", typeof(GUIKeyHook));
				var grid = b.Go(kind + "/Down/MPanel/ButtonBox/Grid", typeof(UIGrid));
				grid.tag = kind == "Food" ? "gridFoodTag" : "gridDrinkTag";
				grid.transform.localPosition = new Vector3(-200f, 0f, 0f);
				for (int i = 0; i < (kind == "Food" ? 8 : 6); i++)
				{
					b.Button(kind + "/Down/MPanel/ButtonBox/Grid/" + kind + i + "Btn", typeof(GUIKeyHook));
					b.Label(kind + "/Down/MPanel/ButtonBox/Grid/" + kind + i + "Btn/Price");
				}
			}
			fc.foodPrefabs = Arr(8, i => b.Prefab("Food" + i, typeof(Renderer)));
			fc.drinkPrefabs = Arr(6, i => b.Prefab("Drink" + i, typeof(Renderer)));
			// Brush is the visible prefab. BrushCollider carries the collider and brushController,
			// whose particle prefab is Foam.
			fc.brushPrefab = b.Prefab("Brush", typeof(Renderer));
			fc.brushColliderPrefab = b.Prefab("BrushCollider", typeof(BoxCollider), typeof(brushController));
			var brush = fc.brushColliderPrefab.GetComponent<brushController>();
			brush.timeForClear = 1;
			brush.porogDirtyProc = 20;
			brush.probGiveCoins = 50;
			brush.kolCoinsForClean = 5;
			brush.ourBrushParticlePrefab = b.Prefab("Foam", typeof(ParticleSystem));
		}

		static void Status(Builder b, GUIcontroller gc)
		{
			var panel = b.Panel("StatusPanel", 0f, typeof(StatuControl));
			gc.statusPanel = panel;
			var sc = panel.GetComponent<StatuControl>();
			sc.selfPanel = panel;
			const string a = "StatusPanel/AnchorTop/";
			b.C<UIAnchor>("StatusPanel/AnchorTop");
			sc.LRadost = b.Label(a + "LRadost");
			sc.LTonus = b.Label(a + "LTonus");
			sc.Lsytost = b.Label(a + "Lsytost");
			sc.SlExp = b.Slider(a + "SlExp");
			sc.SlDirt = b.Slider(a + "SlDirt");
			sc.SlSyt = b.Slider(a + "SlSyt");
			sc.SlHap = b.Slider(a + "SlHap");
			sc.SlEn = b.Slider(a + "SlEn");
		}

		/// <summary>The coin shop: five products, their labels, the message and the connection objects.</summary>
		static void Shop(Builder b)
		{
			b.Panel("magazinPanel", 0f);
			const string a = "magazinPanel/AnchorTop/";
			b.C<UIAnchor>("magazinPanel/AnchorTop");
			for (int i = 1; i <= 5; i++)
			{
				b.Button(a + "butBuy" + i, typeof(butBuyCoins));
				b.Sprite(a + "Sprite (buy" + i + "_no)", "buy_no");
				b.Label(a + "labKolCoins" + i);
				b.Label(a + "labPrice" + i);
			}
			b.Label(a + "CoinsLab").gameObject.tag = "mainCoinLab";
			// Go returns the magazinPanel object that Panel made and adds magazinController to it.
			var mc = b.Go("magazinPanel", typeof(magazinController)).GetComponent<magazinController>();
			mc.kolCoinsArray = new[] { 1000, 2000, 4000, 8000, 10000 };
			// The success message is tagged and then deactivated, so it stays hidden until a
			// script activates it.
			mc.messagUspeshPokupka = b.Label(a + "Message", "Coins added!").gameObject;
			mc.messagUspeshPokupka.tag = "messagUspeshPokupka";
			mc.messagUspeshPokupka.SetActive(false);
			mc.labelConnection = b.Label(a + "Connection", "No connection").gameObject;
			mc.colliderFonMagaz = b.Go(a + "ColliderFon", typeof(BoxCollider));
			mc.colliderFonMagaz.SetActive(false);
		}

		/// <summary>The skins wardrobe and the accessories wardrobe, with the skin icon prefab.</summary>
		static void Wardrobe(Builder b, WardrobeController wc)
		{
			b.Panel("Wardrobe", 0f);
			b.C<UIAnchor>("Wardrobe/Top");
			b.C<UIAnchor>("Wardrobe/Down");
			b.Sprite("Wardrobe/Top/LockSkin", "lock");
			b.Label("Wardrobe/Top/LevelLabel");
			b.Label("Wardrobe/Top/LevelRec");
			b.Model("Wardrobe/Centr/Ender_middle/Body");
			b.Button("Wardrobe/Down/EditBtn", typeof(WardrobeKeyHook));
			b.Button("Wardrobe/Down/BuyBtn", typeof(WardrobeKeyHook));
			b.Label("Wardrobe/Down/BuyBtn/SkinPrice");
			b.Button("Wardrobe/Down/SetBtn", typeof(WardrobeKeyHook));
			// This inner UIPanel is added by Go, not Panel, so its alpha is left as the component
			// sets it. ChildPanel then links it to the outer panel.
			b.Go("Wardrobe/Down/MPanel/ButtonBox", typeof(UIPanel), typeof(UIDraggablePanel));
			b.Go("Wardrobe/Down/MPanel/ButtonBox/Grid", typeof(UIGrid));
			ChildPanel(b, "Wardrobe", "Wardrobe/Down/MPanel/ButtonBox");
			// Model makes SkinIcon implicitly as the parent of Body, so .parent yields the
			// SkinIcon root, which EndPrefabs detaches as a prefab of its own.
			wc.prefab = b.Model("#prefab/SkinIcon/Body").transform.parent.gameObject;
			// Go returns the OurPlayer that Pet built, since Room calls Pet before Wardrobe.
			wc.plaeyr = b.Go("OurPlayer");

			b.Panel("NewWardrobe", 0f);
			b.C<UIAnchor>("NewWardrobe/Down");
			b.Button("NewWardrobe/Down/BuyBtn", typeof(NewWardrobeHook));
			b.Label("NewWardrobe/Down/BuyBtn/Price");
			b.Button("NewWardrobe/Down/SetBtn", typeof(NewWardrobeHook));
			b.Label("NewWardrobe/Down/LevelLabel");
			b.Label("NewWardrobe/Down/LevelRec");
			b.Sprite("NewWardrobe/Down/LockSkin", "lock");
			b.Go("NewWardrobe/Down/MPanel/ButtonBox", typeof(UIPanel), typeof(UIDraggablePanel));
			b.Go("NewWardrobe/Down/MPanel/ButtonBox/Grid", typeof(UIGrid));
			ChildPanel(b, "NewWardrobe", "NewWardrobe/Down/MPanel/ButtonBox");
		}

		/// <summary>The scrolling panel inside a panel is a panel of its own: it follows the outer one's alpha.</summary>
		static void ChildPanel(Builder b, string panel, string child)
		{
			// ChildPanelControl sits on the outer panel, and C finds the UIPanel that Go already
			// put on the child instead of adding another.
			var c = b.C<ChildPanelControl>(panel);
			c.childPanel = b.Go(child);
			c.cPanel = b.C<UIPanel>(child);
		}
	}
}
