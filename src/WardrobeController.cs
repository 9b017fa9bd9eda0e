/*
 * Drives a wardrobe screen: it seeds skin folders on disk from bundled resources, builds a
 * scrolling grid of skin buttons and handles their clicks. The grid holds fifteen built-in skins
 * with a level and a price each, then user skins up to the number of bought cells, then empty
 * cells, then an add-slot button. Each button carries a WardrobeKeyHook that passes its object
 * name to GUIKeyTrap. GUIKeyTrap either selects a skin by the number in that name or calls the
 * public method named name plus "Clicked". The lists lvl, price and buyedSkn share their first
 * fifteen indices with skinKey, so the sorted basic folder must match those rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using P31;
public class WardrobeController : MonoBehaviour
{
	#region Publick Methods(Keys state)

	/// <summary>
	/// The guard stops a repeated click from adding 100 twice; each successful Buy*PlaceBtnClicked
	/// subtracts the same 100.
	/// </summary>
	public void AClicked()
	{
		if(GUIcontroller.thisScript.curentRoom < 100){
			GUIcontroller.thisScript.curentRoom += 100;
		}
	}

	/// <summary>
	/// Stores action 1 and saves scene and player state before loading SkinEditor, since the load
	/// ends this scene. EditBtnClicked differs only in action 2 and in also storing the selected
	/// texture name.
	/// </summary>
	public void BClicked()
	{
		Save.SaveInt("SM_action",1);
		GUIcontroller.thisScript.SaveBeforeChengeScene();
		playerProperties.myProp.toSkinMaker = true;
		playerProperties.myProp.savePlayerProps();
		Application.LoadLevel("SkinEditor");
	}

	public void EditBtnClicked()
	{
		Save.SaveInt("SM_action",2);
		// Only reachable for indices 15 and up, because SkinKeyClicked activates the edit button
		// only for user skins.
		Save.SaveString("SM_name", skinKey[selectedSkin].GetComponent<TextureObj>().texture.name);
		GUIcontroller.thisScript.SaveBeforeChengeScene();
		playerProperties.myProp.toSkinMaker = true;
		playerProperties.myProp.savePlayerProps();
		Application.LoadLevel("SkinEditor");
	}

	/// <summary>
	/// Undoes the sprite rotation done by SkinKeyClicked. From CreateButton's values (normal and
	/// hover "skin_on", disabled "skin"), one rotation gives normal "skin", and a second restores
	/// "skin_on".
	/// </summary>
	public void ReleaseBtn(int Btn)
	{
		skinKey[Btn].normalSprite	= skinKey[Btn].disabledSprite;
		skinKey[Btn].disabledSprite	= skinKey[Btn].hoverSprite;
		skinKey[Btn].hoverSprite	= skinKey[Btn].normalSprite;
		skinKey[Btn].target.spriteName = skinKey[Btn].normalSprite;
		if(Btn < 15)
			skinPrice.text = string.Empty;
	}

	/// <summary>
	/// Shows the texture on the preview model, records the selection and sets up the bottom bar:
	/// price, buy or set for built-in skins, and set plus edit for user skins.
	/// </summary>
	public void SkinKeyClicked(int Btn)
	{
		skinKey[Btn].normalSprite	= skinKey[Btn].disabledSprite;
		skinKey[Btn].disabledSprite	= skinKey[Btn].hoverSprite;
		skinKey[Btn].hoverSprite	= skinKey[Btn].normalSprite;
		skinKey[Btn].target.spriteName = skinKey[Btn].normalSprite;
		GUIcontroller.thisScript.SetTexturePreview(previewModel, skinKey[Btn].GetComponent<TextureObj>().texture, stopObjs);
		selectedSkin = Btn;
		if(Btn < 15)
		{
			editBtn.SetActive(false);
			// lvl is zero-based, so a row with lvl 3 shows "4 LEVEL".
			levelLabel.text = (lvl[Btn] + 1) + " LEVEL";
			skinPrice.text = string.Empty;
			// Unlocked when lvl is below the player's level; lvl 3 needs level 4, which matches
			// the lock test in UpdateSkinsStatus.
			if(lvl[Btn] < playerProperties.myProp.myLevel)
			{
				lockSkin.atlas = null;
				levelRec.text = string.Empty;
				if(buyedSkn[Btn])
				{
					buyBtn.SetActive(false);
					setBtn.gameObject.SetActive(true);
					// The set button is disabled when this skin is already worn, compared by
					// texture name.
					if(skinKey[Btn].GetComponent<TextureObj>().texture.name == playerProperties.myProp.skinName)
					{
						setBtn.isEnabled = false;
					}
					else
					{
						setBtn.isEnabled = true;
					}
				}
				else
				{
					buyBtn.SetActive(true);
					setBtn.gameObject.SetActive(false);
					skinPrice.text = price[Btn].ToString();
				}
			}
			else
			{
				lockSkin.atlas = GUIcontroller.thisScript.myAtlas;
				levelRec.text = "Requred";
				buyBtn.SetActive(false);
				setBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			// User skins have no level or price, so they can always be set and edited.
			setBtn.gameObject.SetActive(true);
			setBtn.isEnabled = true;
			editBtn.SetActive(true);
			lockSkin.atlas = null;
			buyBtn.SetActive(false);
			skinPrice.text = string.Empty;
			levelLabel.text = string.Empty;
			levelRec.text = string.Empty;
		}
	}

	/// <summary>
	/// Only reachable while the buy button is shown, which SkinKeyClicked does only for an
	/// unlocked, unowned built-in skin. With 500 coins and a price of 250, 250 coins remain and
	/// Skin_5 is saved as true.
	/// </summary>
	public void BuyBtnClicked()
	{
		int getprice = price[selectedSkin];
		if(playerProperties.myProp.kolMonet >= getprice)
		{
			Debug.Log("buySkin");
			playerProperties.myProp.kolMonet -= getprice;
			P31.Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);	
			buyedSkn[selectedSkin] = true;
			// The keychain updates after this copy the new coin count and ownership flags into
			// their second store.
			P31.Save.SaveBool("Skin_"+selectedSkin,true);
			settings.updateKeychainAllSkin();
			settings.updateKeychainCoins();
			UpdateSkinsStatus();
			buyBtn.SetActive(false);
			setBtn.gameObject.SetActive(true);
			setBtn.isEnabled = true;
		}
		else
		{
			GUIcontroller.thisScript.ShowWarningMsg();
			Debug.Log("showDialog");
		}
	}

	/// <summary>
	/// Built-in skins must be owned first; user skins are applied at once. The skin is put on the
	/// player object and its name is saved, then the choose marks are refreshed and DirtInit is
	/// called.
	/// </summary>
	public void SetBtnClicked()
	{
		Debug.Log("Set Skin");
		if(selectedSkin < 15)
		{
			if(buyedSkn[selectedSkin])
			{
				GUIcontroller.thisScript.SetTexturePreview(plaeyr, skinKey[selectedSkin].GetComponent<TextureObj>().texture, stopObjs);
				playerProperties.myProp.skinName = skinKey[selectedSkin].GetComponent<TextureObj>().texture.name;
				Save.SaveString(settings.skinName,playerProperties.myProp.skinName);
				setBtn.isEnabled = false;
				UpdateSkinsStatus();
				upravleniePlayer.thisScr.DirtInit();
			}
		}
		else
		{
			GUIcontroller.thisScript.SetTexturePreview(plaeyr, skinKey[selectedSkin].GetComponent<TextureObj>().texture, stopObjs);
			playerProperties.myProp.skinName = skinKey[selectedSkin].GetComponent<TextureObj>().texture.name;
			Save.SaveString(settings.skinName,playerProperties.myProp.skinName);
			setBtn.isEnabled = false;
			UpdateSkinsStatus();
			upravleniePlayer.thisScr.DirtInit();
		}
	}

	/// <summary>
	/// Prices per pack: 1000 coins for one cell, 2000 for three, 4000 for five. Both counters rise
	/// by the same amount, and only buyedCels is persisted as UserCels. Start resets a stored count
	/// outside 1..199 to 1.
	/// </summary>
	public void Buy1PlaceBtnClicked()
	{
		if(playerProperties.myProp.kolMonet >= 1000)
		{
			playerProperties.myProp.kolMonet -= 1000;
			P31.Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
			AddEmptyCell(1);
			buyedCels++;
			emptyCels++;
			P31.Save.SaveInt("UserCels", buyedCels);
			settings.updateKeychainCels();
			settings.updateKeychainCoins();
			GUIcontroller.thisScript.curentRoom -= 100;
		}
		else
			GUIcontroller.thisScript.ShowWarningMsg();
	}

	public void Buy3PlaceBtnClicked()
	{
		if(playerProperties.myProp.kolMonet >= 2000)
		{
			playerProperties.myProp.kolMonet -= 2000;
			P31.Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
			AddEmptyCell(3);
			buyedCels += 3;
			emptyCels += 3;
			P31.Save.SaveInt("UserCels", buyedCels);
			settings.updateKeychainCels();
			settings.updateKeychainCoins();
			GUIcontroller.thisScript.curentRoom -= 100;
		}
		else
			GUIcontroller.thisScript.ShowWarningMsg();
	}

	public void Buy5PlaceBtnClicked()
	{
		if(playerProperties.myProp.kolMonet >= 4000)
		{
			playerProperties.myProp.kolMonet -= 4000;
			P31.Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
			AddEmptyCell(5);
			buyedCels += 5;
			emptyCels += 5;
			P31.Save.SaveInt("UserCels", buyedCels);
			settings.updateKeychainCels();
			settings.updateKeychainCoins();
			GUIcontroller.thisScript.curentRoom -= 100;
		}
		else
			GUIcontroller.thisScript.ShowWarningMsg();
	}
	#endregion
	#region Publick Methods
	
	/// <summary>
	/// "SkinKey" and "BaaaKey" are both seven characters, so removing the first seven leaves the
	/// index. "SkinKey03" gives 3 and "BaaaKey17" gives 17.
	/// </summary>
	public void GUIKeyTrap(string Btn_Name)
	{       
		
		if(Btn_Name.IndexOf("SkinKey") > -1 || Btn_Name.IndexOf("BaaaKey") > -1)
		{
			
			int ID = int.Parse(Btn_Name.Remove(0,7));
			
			if(ID > -1)
			{
				// Clicking the current skin again does nothing, and the previous button is
				// released first so only one button has rotated sprites.
				if(ID != selectedSkin)
				{
					if(selectedSkin > -1)
					{
						ReleaseBtn(selectedSkin);
					}
					SkinKeyClicked(ID);
				}
			}
		}
		else
		{
			// The "A" button reaches AClicked and each empty "B" cell reaches BClicked; names with
			// no matching public method are only logged.
			MethodInfo mi = GetType().GetMethod(Btn_Name+"Clicked");
			
			if(mi != null)
			{
				mi.Invoke(this,new object[] {});
			}
			else
			{
				Debug.Log("Wardrobe main controller : Not found method:"+Btn_Name+"Clicked");
			}
		}
	}

	#endregion
	#region Varibles

	[HideInInspector]
	public UILabel skinPrice;
	[HideInInspector]
	public UIImageButton setBtn;
	[HideInInspector]
	public UISprite lockSkin;
	[HideInInspector]
	public UILabel levelLabel;
	[HideInInspector]
	public UILabel levelRec;
	[HideInInspector]
	public GameObject editBtn;
	public GameObject selfObj;
	public GameObject grid;
	public GameObject previewModel;
	public GameObject buyBtn;
	public UIPanel buttonBox;
	/// <summary>
	/// Bought cells not yet filled by a user skin.
	/// </summary>
	public int emptyCels;
	public GameObject prefab;
	public GameObject plaeyr;
	public UIFont font;//Шрифт скина
	private bool previewModelVisible;
	/// <summary>
	/// Zero-based required level per built-in skin, indexed like skinKey.
	/// </summary>
	private List<float> lvl = new List<float>();
	private List<int> price = new List<int>();
	private List<bool> buyedSkn = new List<bool>();
	/// <summary>
	/// Grid buttons in creation order: built-in skins, user skins, then empty "B" cells. The "A"
	/// button is not added, because its return value is discarded.
	/// </summary>
	private List<UIImageButton> skinKey = new List<UIImageButton>();
	public List<bool> activeSkin = new List<bool>();
	public int buyedCels;
	/// <summary>
	/// -1 means nothing is selected, so GUIKeyTrap has nothing to release.
	/// </summary>
	public int selectedSkin = -1;
	public const int defaultBuyedCell = 1;
	/// <summary>
	/// Objects passed to SetTexturePreview; Update copies them from upravleniePlayer each frame.
	/// </summary>
	private GameObject[] stopObjs;
	public static WardrobeController thisScript;
	#endregion
	#region MonoBehaviour
	
	/// <summary>
	/// Unity runs Awake before Start, so the folders exist before SkinLoader lists them. Built-in
	/// textures are copied only when a folder is missing; userSkins starts empty.
	/// </summary>
	private void Awake()
	{
		if(!ChekcOnDisk("basic"))
		{
			CreateDir("basic");
			Object[] tmp = Resources.LoadAll("Skins/basic", typeof(Texture));
			for(int i = 0; i < tmp.Length; i++)
			{
				SkinsManager.SaveTextureWithName(tmp[i] as Texture2D, "basic/" + ((Texture2D)(tmp[i] as Texture)).name, false);
			}
		}
		if(!ChekcOnDisk("auxiliary"))
		{
			CreateDir("auxiliary");
			Object[] tmp = Resources.LoadAll("Skins/auxiliary", typeof(Texture));
			for(int i = 0; i < tmp.Length; i++)
			{
				SkinsManager.SaveTextureWithName(tmp[i] as Texture2D, "auxiliary/" + ((Texture2D)(tmp[i] as Texture)).name, false);
			}
		}
		if(!ChekcOnDisk("userSkins"))
		{
			CreateDir("userSkins");
		}
	}
	
	private void Update()
	{
		stopObjs = upravleniePlayer.thisScr.stopObjs;
	}
	
	/// <summary>
	/// UI parts are found by scene path. The stored cell count is clamped to 1..199 before
	/// SkinLoader uses it.
	/// </summary>
	private void Start()
	{
		thisScript = this;
		selfObj = GameObject.Find("Wardrobe");
		GameObject.Find("SkinsMkrBtn").SetActive(false);
		editBtn = GameObject.Find("Wardrobe/Down/EditBtn");
		buyBtn = GameObject.Find("Wardrobe/Down/BuyBtn");
		setBtn = GameObject.Find("Wardrobe/Down/SetBtn").GetComponent<UIImageButton>();
		grid = GameObject.Find("Wardrobe/Down/MPanel/ButtonBox/Grid");
		buttonBox = GameObject.Find("Wardrobe/Down/MPanel/ButtonBox").GetComponent<UIPanel>();
		previewModel = GameObject.Find("Wardrobe/Centr/Ender_middle");
		skinPrice = GameObject.Find("Wardrobe/Down/BuyBtn/SkinPrice").GetComponent<UILabel>();
		lockSkin = GameObject.Find("Wardrobe/Top/LockSkin").GetComponent<UISprite>();
		levelLabel = GameObject.Find("Wardrobe/Top/LevelLabel").GetComponent<UILabel>();
		levelRec = GameObject.Find("Wardrobe/Top/LevelRec").GetComponent<UILabel>();
		buyedCels = P31.Load.LoadInt("UserCels");
		if(buyedCels < 1 || buyedCels > 199)
		{
			buyedCels = 1;
			P31.Save.SaveInt("UserCels", buyedCels);
			settings.updateKeychainCels();
		}
		
		SkinLoader();
	}
	#endregion 
	#region Private Methods

	/// <summary>
	/// Fills the level, price and ownership rows, then builds buttons for basic and user skins,
	/// fills the remaining cells as empty ones and ends with the add-slot button.
	/// </summary>
	private void SkinLoader()
	{
		int count = 0;
		int Baacount = 0;
		int BaaBtn = 0;
		
		Texture2D skin = new Texture2D(64,64);
		// Row i describes built-in skin i; the first row is free and owned.
		lvl.Add(0);price.Add(0);buyedSkn.Add(true);
		lvl.Add(1);price.Add(50);buyedSkn.Add(false);
		lvl.Add(1);price.Add(50);buyedSkn.Add(false);		
		lvl.Add(2);price.Add(100);buyedSkn.Add(false);
		lvl.Add(3);price.Add(200);buyedSkn.Add(false);
		lvl.Add(3);price.Add(250);buyedSkn.Add(false);
		lvl.Add(4);price.Add(400);buyedSkn.Add(false);
		lvl.Add(4);price.Add(450);buyedSkn.Add(false);
		lvl.Add(5);price.Add(500);buyedSkn.Add(false);
		lvl.Add(6);price.Add(500);buyedSkn.Add(false);
		lvl.Add(6);price.Add(500);buyedSkn.Add(false);
		lvl.Add(7);price.Add(550);buyedSkn.Add(false);
		lvl.Add(7);price.Add(550);buyedSkn.Add(false);
		lvl.Add(8);price.Add(600);buyedSkn.Add(false);
		lvl.Add(9);price.Add(700);buyedSkn.Add(false);

		// The keychain value is mirrored into Skin_m and read back; a zero price always counts as
		// owned.
		for(int m = 0; m < 15; m++)
		{
			if(CryptoPlayerPrefs.GetInt("KeychainSkin_" + m) == 0)
				P31.Save.SaveBool("Skin_"+m,false);
			else
				P31.Save.SaveBool("Skin_"+m,true);
			buyedSkn[m] = P31.Load.LoadBool("Skin_"+m);
			if(price[m] == 0)
				buyedSkn[m] = true;
		}

		#region Попытка сканировать папку
		string[] dirs = Directory.GetFiles(SkinsManager._PathBase + "/basic");
		// Sorted, since the file system lists them in no set order and row i above is file i.
		System.Array.Sort(dirs, System.StringComparer.Ordinal);
		foreach(string dir in dirs)
		{
			string skinName = SkinsManager.ExtractFileName(dir);
			// Drops a four-character extension such as ".png" to get the texture name.
			skinName = skinName.Remove(skinName.Length - 4, 4);
			skin = SkinsManager.TextureForName("basic/" + skinName) as Texture2D;
			skin.name = skinName;
			// Indices below 10 are zero-padded, so every name has at least two digits after the
			// seven-character prefix.
			if(count < 10)
				skinKey.Add(CreateButton("SkinKey0" + count, "SKIN",skin));
			else
				skinKey.Add(CreateButton("SkinKey" + count, "SKIN",skin));
			count++;
			activeSkin.Add(true);
		}

		dirs = Directory.GetFiles(SkinsManager._PathBase + "/userSkins");
		// User skins are shown only up to the bought cell count. With 3 cells and 5 files, three
		// are shown and emptyCels ends at 0; with 3 cells and 1 file, two empty cells are added.
		emptyCels = buyedCels;
		foreach(string dir in dirs)
		{
			if(emptyCels > 0)
			{
				string skinName = SkinsManager.ExtractFileName(dir);
				skinName = skinName.Remove(skinName.Length - 4, 4);
				Debug.Log(skinName);
				skin = SkinsManager.TextureForName("userSkins/" + skinName) as Texture2D;
				skin.name = skinName;
				// The number continues from count, so it equals this button's index in skinKey.
				skinKey.Add(CreateButton("BaaaKey" + count, "SKIN",skin));
				count++;
				Baacount++;
				activeSkin.Add(true);
				emptyCels=emptyCels-1;
			}
		}
		if(emptyCels>0)
		{
			AddEmptyCell(emptyCels);
		}

		PlayerPrefs.SetInt("ECells",emptyCels);
		#endregion

		UpdateSkinsStatus();
		CreateButton("A", "AddSlot", null);
	}

	public void UpdateBuyedSkins()
	{
	}

	/// <summary>
	/// Clears each skin's state icon, then sets "lock_level" for built-in skins above the player's
	/// level, then "choose" for the worn skin. Because it is set last, "choose" replaces a lock.
	/// "A" and "B" buttons are skipped because they have no StateSprite or TextureObj.
	/// </summary>
	public void UpdateSkinsStatus()
	{
		UISprite currStateSprite;
			for(int m = 0; m < skinKey.Count; m++)
			{
			if(skinKey[m].name != "A" && skinKey[m].name != "B")
			{
				currStateSprite = skinKey[m].gameObject.transform.FindChild("StateSprite").GetComponent<UISprite>();
				currStateSprite.atlas = null;
				if(m < 15 && lvl[m]+1 > playerProperties.myProp.myLevel)
				{
					currStateSprite.atlas = GUIcontroller.thisScript.myAtlas;
					currStateSprite.spriteName = "lock_level";
				}
				if(skinKey[m].GetComponent<TextureObj>().texture.name == playerProperties.myProp.skinName)
				{
					currStateSprite.atlas = GUIcontroller.thisScript.myAtlas;
					currStateSprite.spriteName = "choose";
				}
			}
			}
	}

	/// <summary>
	/// During SkinLoader the "A" button does not exist yet, so only the later purchase calls move
	/// it.
	/// </summary>
	public void AddEmptyCell(int count)
	{
		for(int i = 0; i < count; i++)
		{
			skinKey.Add(CreateButton("B", "EMPTY", null));
		}
		// Bought cells go before the add-slot button, which stays at the grid's end.
		Transform addSlot = grid.transform.FindChild("A");
		if(addSlot != null)
		{
			addSlot.SetAsLastSibling();
			grid.GetComponent<UIGrid>().Reposition();
		}
	}

	/// <summary>
	/// call becomes the object name that GUIKeyTrap reads; name only names the model icon. The
	/// button gets a background sprite, a collider, an icon sprite and a click hook.
	/// </summary>
	private UIImageButton CreateButton(string call, string name, Texture texture)
	{
		// Depth is taken before the child is added, so the background draws above the existing
		// widgets.
		int depth = NGUITools.CalculateNextDepth(grid);
		GameObject tempGO = NGUITools.AddChild(grid);
		tempGO.name = call;
		
		UIImageButton tempIBtn = tempGO.AddComponent<UIImageButton>();

		tempIBtn.target = NGUITools.AddWidget<UISprite>(tempGO);
		tempIBtn.target.name = "Background";
		tempIBtn.target.depth = depth;
		tempIBtn.target.atlas = GUIcontroller.thisScript.myAtlas;
		tempIBtn.target.spriteName = "skin";
		tempIBtn.target.transform.localScale = new Vector3(170f,208f,1f);
		tempIBtn.target.MakePixelPerfect();
		
		tempIBtn.normalSprite = "skin_on";
		tempIBtn.hoverSprite = "skin_on";
		tempIBtn.pressedSprite = "skin_n";
		tempIBtn.disabledSprite = "skin";

		BoxCollider box = NGUITools.AddWidgetCollider(tempGO);
		box.center = new Vector3(0,0,-21);
		box.size = new Vector3(170f,208f,1f);
		
		UISprite iconSprite = NGUITools.AddWidget<UISprite>(tempGO);
		// Textured buttons get the prefab model with the skin applied, and a TextureObj that the
		// other methods read for the texture and its name.
		if(texture != null)
		{

			GameObject iconGo = GameObject.Instantiate(prefab) as GameObject;
			iconGo.transform.parent = tempGO.transform;
			iconGo.layer = 8;
			iconGo.name = name;
			iconGo.transform.localScale = new Vector3(120f, 120f, 120f);
			iconGo.transform.localPosition = new Vector3(0f, 20f, 2f);
			iconGo.SetActive(true);

			GUIcontroller.thisScript.SetTexturePreview(tempGO, 
			                                           texture, new GameObject[] {});
			TextureObj obj = tempGO.AddComponent<TextureObj>();
			obj.texture = texture;
			obj.active = false;

			iconSprite.name = "StateSprite";
			iconSprite.spriteName = string.Empty;

			iconSprite.transform.localPosition = new Vector3(40f, -75f, 0f);
			iconSprite.transform.localScale = new Vector3(35f, 35f, 0f);
		}
		else
		{
			if(call == "A")
			{
				iconSprite.name = "AddSprite";
				iconSprite.atlas = GUIcontroller.thisScript.myAtlas;
				iconSprite.spriteName = "add_slot";
				iconSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
				iconSprite.transform.localScale = new Vector3(156f, 194f, 0f);
			}
			if(call == "B")
			{
				iconSprite.name = "EmptySprite";
				iconSprite.atlas = GUIcontroller.thisScript.myAtlas;
				iconSprite.spriteName = "empty_slot";
				iconSprite.transform.localPosition = new Vector3(0f, 0f, 0f);
				iconSprite.transform.localScale = new Vector3(156f, 194f, 0f);
			}
		}
		UIDragPanelContents contents = tempGO.AddComponent<UIDragPanelContents>();

		WardrobeKeyHook kH_Add = tempGO.AddComponent<WardrobeKeyHook>();

		// The scroll position is reset and the grid is laid out again after each button is added.
		grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		grid.GetComponent<UIGrid>().Reposition();
		
		return tempGO.GetComponent<UIImageButton>();
	}
	
	/// <summary>
	/// True when the name exists under the skins base path as either a file or a directory.
	/// </summary>
	private bool ChekcOnDisk(string fileName)
	{
		string path;
		bool result = default(bool);
		path = System.IO.Path.Combine(SkinsManager._PathBase, fileName);
		if( System.IO.File.Exists( path ) )
		{
			result = true;
		}
		else if ( System.IO.Directory.Exists( path ) )
		{
			result = true;
		}
		return result;
	}
	
	/// <summary>
	/// CreateDirectory does nothing when the folder already exists, so the result is whether the
	/// folder exists afterwards.
	/// </summary>
	private bool CreateDir(string dirName)
	{
		string path = System.IO.Path.Combine(SkinsManager._PathBase, dirName);
		System.IO.Directory.CreateDirectory(path);
		if(System.IO.Directory.Exists(path))
		{
			Debug.Log("Directory " + dirName + " create");
			Debug.Log(System.IO.Path.Combine(SkinsManager._PathBase, dirName));
			return true;
		}
		else
		{
			Debug.Log("Directory " + dirName + " not create");
			return false;
		}
	}
	#endregion
}

/// <summary>
/// Finds the WardrobeController on the GUIcontroller object at Start; on each click it forwards
/// this object's name, the key GUIKeyTrap parses.
/// </summary>
public class WardrobeKeyHook : MonoBehaviour
{
	public WardrobeController MC;
	private GameObject Ggo;

	void Start()
	{
		Ggo = GameObject.Find("GUIcontroller");
		if(Ggo != null)
		{	
			MC = Ggo.transform.GetComponent<WardrobeController>();
		}
		else
		{
			Debug.Log("Wardrobe key hook : Not finded Controller");
		}
	}

	void OnClick()
	{
		MC.GUIKeyTrap(gameObject.name);
	}
}
