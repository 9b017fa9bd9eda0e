/*
 * Runs a wardrobe screen where hats, shoes and ties are previewed, bought and put on a character.
 * Start looks up the UI widgets by scene path. It then loads every accessory texture under
 * Resources into three lists, prices them from PriceList, and re-attaches the models that are
 * already equipped. Each Select method rebuilds the grid with a take-off key at index 0 and one
 * key per item at index i+1, points things at that category's list, and selects the equipped key.
 * Clicks arrive through NewWardrobeHook at GUIKeyTrap, whose choice flows through SwypeKeyClicked
 * into FittingThing, BuyBtnClicked and SetBtnClicked.
 */
using UnityEngine;
using System.Collections.Generic;
public class NewWardrobe : MonoBehaviour {


	[HideInInspector]
	public GameObject grid;
	[HideInInspector]
	public UIImageButton buyBtn;
	[HideInInspector]
	public UILabel thingPrice;
	[HideInInspector]
	public UIImageButton setBtn;
	[HideInInspector]
	public UILabel levLab;
	[HideInInspector]
	public UILabel reqLab;
	[HideInInspector]
	public UISprite lockSpr;
	
	/// <summary>
	/// Filled by the Load methods in Start; list order follows the Resources.LoadAll result and
	/// decides which item each numbered key stands for.
	/// </summary>
	public 	List<Thing> hats = new List<Thing>();
	public 	List<Thing> shoes = new List<Thing>();
	public 	List<Thing> ties = new List<Thing>();
	
	/// <summary>
	/// Refers to hats, shoes or ties, whichever the grid currently shows; selectorKeys[i] pairs
	/// with things[i - 1].
	/// </summary>
	public List<Thing> things;
	public GameObject hatPar;
	public GameObject tiePar;
	public GameObject leftShoePar;
	public GameObject rightShoePar;
	public GameObject hat;
	public GameObject tie;
	public GameObject leftShoe;
	public GameObject rightShoe;
	
	/// <summary>
	/// 1 means hats, 2 shoes, 3 ties and 0 none; FittingThing, SwypeKeyClicked and SetBtnClicked
	/// branch on it.
	/// </summary>
	private int currentThingType;
	/// <summary>
	/// Index into selectorKeys, where 0 is the take-off key and n picks item n - 1; it is -1 until
	/// StartFitting runs.
	/// </summary>
	private int selectedKey = -1;
	/// <summary>
	/// Passed unchanged to every SetTexturePreview call.
	/// </summary>
	private GameObject[] stopObjs = new GameObject[0];
	private List<UIImageButton>	selectorKeys = new List<UIImageButton>();

	void Start()
	{
		grid = GameObject.Find("NewWardrobe/Down/MPanel/ButtonBox/Grid") ;
		buyBtn = GameObject.Find("NewWardrobe/Down/BuyBtn").GetComponent<UIImageButton>() ;
		thingPrice = GameObject.Find("NewWardrobe/Down/BuyBtn/Price").GetComponent<UILabel>();
		setBtn = GameObject.Find("NewWardrobe/Down/SetBtn").GetComponent<UIImageButton>() ;
		levLab = GameObject.Find("NewWardrobe/Down/LevelLabel").GetComponent<UILabel>();
		reqLab = GameObject.Find("NewWardrobe/Down/LevelRec").GetComponent<UILabel>();
		lockSpr = GameObject.Find("NewWardrobe/Down/LockSkin").GetComponent<UISprite>();
		// Empty level texts and a null lock atlas keep the level-lock display hidden until a
		// locked item is chosen.
		levLab.text = string.Empty ;
		reqLab.text = string.Empty ;
		lockSpr.atlas = null ;
		// Only the data is loaded here, not the grid; FindParentPoints must run before
		// StartFitting because FittingThing parents models under those anchors.
		LoadHats();
		LoadShoes();
		LoadTies();
		FindParentPoints();
		StartFitting();
	}
	public void StartFitting()
	{
		currentThingType = 1;
		selectedKey = 0;
		if(playerProperties.myProp.hatName != string.Empty)
		{
			for(int i = 0;i < hats.Count;i++)
			{
				if(hats[i].Name == playerProperties.myProp.hatName)
				{
					selectedKey = i + 1 ;
				}
			}
		}
		FittingThing();
		currentThingType = 2;
		selectedKey = 0;
		if(playerProperties.myProp.shoesName != string.Empty)
		{
			for(int i = 0;i < shoes.Count; i++)
			{
				if(shoes[i].Name == playerProperties.myProp.shoesName)
				{
					selectedKey = i + 1 ;
				}
			}
		}
		FittingThing();
		currentThingType = 3;
		selectedKey = 0;
		if(playerProperties.myProp.tieName != string.Empty)
		{
			for(int i = 0;i < ties.Count;i++)
			{
				if(ties[i].Name == playerProperties.myProp.tieName)
				{
					selectedKey = i + 1 ;
				}
			}
		}
		FittingThing();
		currentThingType = 0;
		selectedKey = 0;
	}

	public void FindParentPoints()
	{
		hatPar = GameObject.Find("point_hat");
		tiePar = GameObject.Find("point_tie");
		leftShoePar = GameObject.Find("point_foot_left");
		rightShoePar = GameObject.Find("point_foot_right");	
	}
	
	public bool FindeInPrice(Thing findedThing,ThingPrice[] currentPrice)
	{
		for(int i = 0;i < currentPrice.Length;i++)
		{
			if(currentPrice[i].Name == findedThing.Name)
			{
				findedThing.SetLevel(currentPrice[i].LevelRequred);
				findedThing.SetPrice(currentPrice[i].Price);
				return true;
			}
		}
		findedThing.LevelRequred = 0;
		findedThing.Price = 1000000;
		return false;
	}
	public void LoadHats()
	{	
		string path = string.Format("Accessories/Hats");
		// Each texture name is both the save key and the source of the model path. The part before
		// the first "_" names the prefab, so "Bcap2_0" maps to "Accessories/Hats/Models/Bcap2". A
		// name without "_" makes IndexOf return -1, and Remove then throws.
		Object[] sprites = Resources.LoadAll(path, typeof(Texture));
		for(int i = 0;i< sprites.Length;i++)
		{
			string model = (sprites[i] as Texture).name.Remove((sprites[i] as Texture).name.IndexOf("_"));
			model = "Accessories/Hats/Models/"+ model;

			// CreateKey seeds a 0 in CryptoPlayerPrefs for unseen items and LoadKey mirrors it
			// through Save.SaveBool; the same key then goes to Load.LoadBool for the bought flag.
			CreateKey((sprites[i] as Texture).name,0);
			LoadKey((sprites[i] as Texture).name);
			hats.Add(new Thing((sprites[i] as Texture).name, model, sprites[i] as Texture2D,0,0,Load.LoadBool((sprites[i] as Texture).name))) ;
			// hats[i] is the entry just added only while the list started empty, which holds
			// because Start calls this once.
			if(!FindeInPrice(hats[i],PriceList.hatsPrice))
			{
				Debug.Log("Hat "+ hats[i].Name + " not fond in price!!!");
			}
		}
	}
	public void LoadShoes()
	{	
		// Same steps as LoadHats, using the Shoes folder and PriceList.shoesPrice.
		string path = string.Format("Accessories/Shoes");
		Object[] sprites = Resources.LoadAll(path, typeof(Texture));
		for(int i = 0;i< sprites.Length;i++)
		{
			string model = (sprites[i] as Texture).name.Remove((sprites[i] as Texture).name.IndexOf("_"));
			model = "Accessories/Shoes/Models/"+ model;

			CreateKey((sprites[i] as Texture).name,0);
			LoadKey((sprites[i] as Texture).name);
			shoes.Add(new Thing ((sprites[i] as Texture).name, model, sprites[i] as Texture2D,0,0,Load.LoadBool((sprites[i] as Texture).name)));
			if(!FindeInPrice(shoes[i],PriceList.shoesPrice))
			{
				Debug.Log("Shoes "+ shoes[i].Name + " not fond in price!!!");
			}
		}
	}
	public void LoadTies()
	{	
		// Same steps as LoadHats, using the Ties folder and PriceList.tiesPrice.
		string path = string.Format("Accessories/Ties");
		Object[] sprites = Resources.LoadAll(path, typeof(Texture));
		for(int i = 0;i< sprites.Length;i++)
		{
			string model = (sprites[i] as Texture).name.Remove((sprites[i] as Texture).name.IndexOf("_"));
			model = "Accessories/Ties/Models/"+ model;

			CreateKey((sprites[i] as Texture).name,0);
			LoadKey((sprites[i] as Texture).name);
			ties.Add(new Thing((sprites[i] as Texture).name, model, sprites[i] as Texture2D,0,0,Load.LoadBool((sprites[i] as Texture).name)));
			if(!FindeInPrice(ties[i],PriceList.tiesPrice))
			{
				Debug.Log("Tie "+ ties[i].Name + " not fond in price!!!");
			}
		}
	}
	public void ClearWardrobeSelector()
	{
		// Emptying the list lets the next Select call number keys from 0 again.
		selectorKeys.Clear();
		for (int i = 0; i < grid.gameObject.transform.childCount; i++)
		{
			// Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay
			// stable while the loop runs.
			Destroy(grid.gameObject.transform.GetChild(i).gameObject);
			grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
			grid.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	public void SelectHats()
	{
		// Builds the take-off key first, then keys named Key_hat_1, Key_hat_2 and so on, which
		// GUIKeyTrap parses back to an index. things must be set before UpdateThingsStatus indexes
		// it. currentThingType must be set before SwypeKeyClicked, which clears that slot when
		// selectedKey stays 0.
		ClearWardrobeSelector();
		selectedKey = 0;
		selectorKeys.Add(CreateButton("Key_", "null", string.Empty, null));
		for(int i = 0;i< hats.Count;i++)
		{
			selectorKeys.Add(CreateButton("Key_hat_"+(i+1),"hat",hats[i].Model,hats[i].ThingTex));
			if (hats[i].Name == playerProperties.myProp.hatName)
			{
				selectedKey = i + 1;
			}
		}
		things = hats;
		UpdateThingsStatus();
		currentThingType = 1;
		SwypeKeyClicked(selectedKey);
	}
	
	public void SelectShoes()
	{
		// Same as SelectHats for shoes, with keys named Key_shoes_n.
		ClearWardrobeSelector();
		selectedKey = 0;
		selectorKeys.Add(CreateButton("Key_", "null", string.Empty, null));
		
		for(int i = 0;i< shoes.Count;i++)
		{
			selectorKeys.Add(CreateButton("Key_shoes_"+(i+1),"shoes",shoes[i].Model,shoes[i].ThingTex));
			if (shoes[i].Name == playerProperties.myProp.shoesName)
			{
				selectedKey = i + 1;
			}
		}
		things = shoes;
		UpdateThingsStatus();
		currentThingType = 2;
		SwypeKeyClicked(selectedKey);
	}
	
	public void SelectTies()
	{
		// Same as SelectHats for ties, with keys named Key_ties_n.
		ClearWardrobeSelector();
		selectedKey = 0;
		selectorKeys.Add(CreateButton("Key_", "null", string.Empty, null));
		for(int i = 0;i< ties.Count;i++)
		{
			selectorKeys.Add(CreateButton("Key_ties_"+(i+1),"ties",ties[i].Model,ties[i].ThingTex));
			if (ties[i].Name == playerProperties.myProp.tieName)
			{
				selectedKey = i + 1;
			}
		}
		things = ties;
		UpdateThingsStatus();
		currentThingType = 3;
		SwypeKeyClicked(selectedKey);
	}
	
	UIImageButton CreateButton(string name, string call, string model, Texture texture)
	{
		GameObject go ;
		// Depth is taken before AddChild so the background sprite draws at the next free depth in
		// the grid.
		int depth = NGUITools.CalculateNextDepth(grid);
		go = NGUITools.AddChild(grid);
		go.name = name;
		
		UIImageButton ib = go.AddComponent<UIImageButton>();
		ib.target = NGUITools.AddWidget<UISprite>(go);
		ib.target.name = "Background";
		ib.target.depth = depth;
		ib.target.atlas = GUIcontroller.thisScript.myAtlas;
		ib.target.spriteName = "skin";
		// 170 by 208 matches the collider size set below, so the clickable area covers the
		// background.
		ib.target.transform.localScale = new Vector3(170, 208, 1);
		ib.target.MakePixelPerfect();
		ib.normalSprite = "skin_on";
		ib.hoverSprite = "skin_on";
		ib.pressedSprite = "skin_n";
		ib.disabledSprite = "skin";
		
		BoxCollider bc = NGUITools.AddWidgetCollider(go);
		bc.center = new Vector3(0, 0, -100);
		bc.size = new Vector3(170, 208, 1);
		
		UISprite kind = NGUITools.AddWidget<UISprite>(go);
		// A null texture marks the take-off key, which gets the "takeoff_slot" sprite instead of a
		// model preview.
		if(texture != null)
		{
			if (model != string.Empty)
			{
				// A preview copy of the item model is placed inside the key with per-category
				// transforms and put on layer 8, unlike the worn copies on layer 0.
				GameObject prefab = (GameObject)Instantiate(Resources.Load<GameObject>(model));
				prefab.transform.parent = go.transform;
				if (call == "hat")
				{
					prefab.transform.localPosition = new Vector3(0, -40, -100);
					prefab.transform.localEulerAngles = new Vector3(20, 230, 25);
					prefab.transform.localScale = new Vector3(215, 215, 215);
				}
				else if (call == "shoes")
				{
					prefab.transform.localPosition = new Vector3(0, -40, -100);
					prefab.transform.localEulerAngles = new Vector3(16, 240, 27);
					prefab.transform.localScale = new Vector3(600, 600, 600);
				}
				else if (call == "ties")
				{
					prefab.transform.localPosition = new Vector3(0, 80, -100);
					prefab.transform.localEulerAngles = new Vector3(0, 180, 0);
					prefab.transform.localScale = new Vector3(500, 500, 500);
				}
				prefab.layer = 8;
				prefab.name = name;
				prefab.SetActive(true);
			}
			GUIcontroller.thisScript.SetTexturePreview(go,texture,stopObjs);
			TextureObj textureObject = go.AddComponent<TextureObj>();
			textureObject.texture = texture;
			textureObject.active = false;
			// The state sprite starts blank; UpdateThingsStatus later gives it the lock or choose
			// icon.
			kind.name = "StateSprite";
			kind.spriteName = string.Empty;
			kind.transform.localPosition = new Vector3(40, -75, 0);
			kind.transform.localScale = new Vector3(35, 35, 0);
		}else
		{
			kind.name = "StateSprite";
			kind.atlas = GUIcontroller.thisScript.myAtlas;
			kind.spriteName = "takeoff_slot";
			kind.transform.localPosition = new Vector3(0, 0, 0);
			kind.transform.localScale = new Vector3(156, 194, 0);
		}
		
		UIDragPanelContents dpc = go.AddComponent<UIDragPanelContents>();
		// The hook forwards clicks on this key to GUIKeyTrap, using the object name set above.
		NewWardrobeHook uch = go.AddComponent<NewWardrobeHook>();
		
		grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		grid.GetComponent<UIGrid>().repositionNow = true;	
		return go.GetComponent<UIImageButton>();
	}
	public void GUIKeyTrap(string Btn_Name)
	{
		// Key names carry the index after a fixed prefix: "Key_hat_3" minus 8 characters is "3",
		// "Key_shoes_" is 10 characters and "Key_ties_" 9, while a bare "Key_" stays 0. The old
		// key is released before the new one is selected, so only one key looks pressed. Any other
		// name invokes the public parameterless method named name + "Clicked"; for example,
		// "BuyBtn" runs BuyBtnClicked.
		int tempKey = 0;
		if(Btn_Name.IndexOf("Key") > -1)
		{
			if (Btn_Name.IndexOf("Key") > -1)
			{
				tempKey = 0;
			}
			if (Btn_Name.IndexOf("hat") > -1)
			{
				tempKey = int.Parse(Btn_Name.Remove(0,8));
			}
			if (Btn_Name.IndexOf("shoes") > -1)
			{
				tempKey = int.Parse(Btn_Name.Remove(0,10));
			}
			if (Btn_Name.IndexOf("ties") > -1)
			{
				tempKey = int.Parse(Btn_Name.Remove(0,9));
			}
			if(tempKey > -1 & tempKey != selectedKey)
			{
				if(selectedKey > -1)
				{
					ReleaseBtn(selectedKey);
				}
				
				SwypeKeyClicked(tempKey);
			}
		}else
		{
			System.Reflection.MethodInfo Method = this.GetType().GetMethod(Btn_Name+"Clicked");
			
			if(Method != null)
			{
				Method.Invoke(this,new object[]{});
			}else
			{
				Debug.Log("New Wardrobe controller : Not found method:"+Btn_Name+"Clicked");
			}
		}
	}
	
	public void ReleaseBtn(int Btn)
	{
		selectorKeys[Btn].normalSprite = selectorKeys[Btn].disabledSprite;
		selectorKeys[Btn].disabledSprite = selectorKeys[Btn].hoverSprite;
		selectorKeys[Btn].hoverSprite = selectorKeys[Btn].normalSprite;
		selectorKeys[Btn].target.spriteName = selectorKeys[Btn].normalSprite;
	}
	
	public void SwypeKeyClicked(int Btn)
	{
		if (Btn < 0) return;
		// Same two-state sprite toggle as ReleaseBtn, then the key is recorded as selected.
		selectorKeys[Btn].normalSprite = selectorKeys[Btn].disabledSprite;
		selectorKeys[Btn].disabledSprite = selectorKeys[Btn].hoverSprite;
		selectorKeys[Btn].hoverSprite = selectorKeys[Btn].normalSprite;
		selectorKeys[Btn].target.spriteName = selectorKeys[Btn].normalSprite;
		selectedKey = Btn;
		
		if (Btn > 0)
		{
			if (things[Btn - 1].LevelRequred <= playerProperties.myProp.myLevel)
			{
				levLab.text = string.Empty;
				reqLab.text = string.Empty;
				lockSpr.atlas = null;
				FittingThing();
				if (things[Btn - 1].Buyed)
				{
					setBtn.gameObject.SetActive(true);
					buyBtn.gameObject.SetActive(false);
					if (things[Btn - 1].Name == playerProperties.myProp.hatName || things[Btn - 1].Name == playerProperties.myProp.shoesName || things[Btn - 1].Name == playerProperties.myProp.tieName)
					{
						setBtn.isEnabled = false;
					}
					else
					{
						setBtn.isEnabled = true;	
					}
				}else
				{
					setBtn.gameObject.SetActive(false);
					buyBtn.gameObject.SetActive(true);
					thingPrice.text = string.Empty  + things[Btn - 1].Price;
				}
			}
			else
			{
				FittingThing();
				setBtn.gameObject.SetActive(false);
				buyBtn.gameObject.SetActive(false);
				levLab.text = things[Btn - 1].LevelRequred + " LEVEL";
				reqLab.text = "Requred";
				lockSpr.atlas = GUIcontroller.thisScript.myAtlas;
			}
		}else
		{
			// Key 0 unequips the open category at once by clearing its name, without pressing Set.
			if (currentThingType == 1)
			{
				playerProperties.myProp.hatName = string.Empty;
			}else if(currentThingType == 2)
			{
				playerProperties.myProp.shoesName = string.Empty;
			}else if(currentThingType == 3)
			{
				playerProperties.myProp.tieName = string.Empty;
			}
			UpdateThingsStatus();
			levLab.text = string.Empty;
			reqLab.text = string.Empty;
			lockSpr.atlas = null;
			FittingThing();
			setBtn.gameObject.SetActive(false);
			buyBtn.gameObject.SetActive(false);
			if ((playerProperties.myProp.hatName == string.Empty && currentThingType == 1) || (playerProperties.myProp.shoesName == string.Empty && currentThingType == 2) || (playerProperties.myProp.tieName == string.Empty && currentThingType == 3))
			{
				setBtn.isEnabled = false;
			}
			else
			{
				setBtn.isEnabled = false;	
			}
		}
	}

	public void FittingThing()
	{
		if(currentThingType == 1)
		{
			if (hat != null)
			{
				Destroy(hat);
			}
			if(selectedKey > 0)
			{
				hat = (GameObject)Instantiate(Resources.Load<GameObject>(hats[selectedKey-1].Model));
				hat.transform.parent = hatPar.transform;
				hat.transform.localPosition = new Vector3(0, 0, 0);
				hat.transform.localEulerAngles = new Vector3(0, 0, 0);
				hat.transform.localScale = new Vector3(1, 1, 1);
				hat.layer = 0;
				hat.name = "Hat";
				GUIcontroller.thisScript.SetTexturePreview(hatPar,hats[selectedKey-1].ThingTex, stopObjs);
				hat.SetActive(true);
			}
		}else if(currentThingType == 2)
		{
			if (leftShoe != null)
			{
				Destroy(leftShoe);
			}
			if(selectedKey > 0)
			{
				leftShoe = (GameObject)Instantiate(Resources.Load<GameObject>(shoes[selectedKey-1].Model));
				leftShoe.transform.parent = leftShoePar.transform;
				leftShoe.transform.localPosition = new Vector3(0, 0, 0);
				leftShoe.transform.localEulerAngles = new Vector3(0, 0, 0);
				leftShoe.transform.localScale = new Vector3(1, 1, 1);
				leftShoe.layer = 0;
				leftShoe.name = "LeftShoe";
				GUIcontroller.thisScript.SetTexturePreview(leftShoePar,shoes[selectedKey-1].ThingTex, stopObjs);
				leftShoe.SetActive(true);
			}
			if (rightShoe != null)
			{
				Destroy(rightShoe);
			}
			if(selectedKey > 0)
			{
				rightShoe = (GameObject)Instantiate(Resources.Load<GameObject>(shoes[selectedKey-1].Model));
				rightShoe.transform.parent = rightShoePar.transform;
				rightShoe.transform.localPosition = new Vector3(0, 0, 0);
				rightShoe.transform.localEulerAngles = new Vector3(0, 0, 0);
				rightShoe.transform.localScale = new Vector3(1, 1, 1);
				rightShoe.layer = 0;
				rightShoe.name = "RightShoe";
				GUIcontroller.thisScript.SetTexturePreview(rightShoePar,shoes[selectedKey-1].ThingTex, stopObjs);
				rightShoe.SetActive(true);
			}		
		}else if(currentThingType == 3)
		{
			if (tie != null)
			{
				Destroy(tie);
			}
			if(selectedKey > 0)
			{
				tie = (GameObject)Instantiate(Resources.Load<GameObject>(ties[selectedKey-1].Model));
				tie.transform.parent = tiePar.transform;
				tie.transform.localPosition = new Vector3(0, 0, 0);
				tie.transform.localEulerAngles = new Vector3(0, 0, 0);
				tie.transform.localScale = new Vector3(1, 1, 1);
				tie.layer = 0;
				tie.name = "Tie";
				GUIcontroller.thisScript.SetTexturePreview(tiePar,ties[selectedKey-1].ThingTex, stopObjs);
				tie.SetActive(true);
			}		
		}
	}
	public void BuyBtnClicked()
	{
		if (playerProperties.myProp.kolMonet >= things[selectedKey-1].Price)
		{
			playerProperties.myProp.kolMonet -= things[selectedKey-1].Price;
			Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
			settings.updateKeychainCoins();
			things[selectedKey-1].SetBuyed(true);
			Save.SaveBool(things[selectedKey-1].Name, true);
			UpdateKey(things[selectedKey-1].Name);
			UpdateThingsStatus();
			buyBtn.gameObject.SetActive(false);
			setBtn.gameObject.SetActive(true);
			setBtn.isEnabled = true;
		}else 
		{
			GUIcontroller.thisScript.ShowWarningMsg();
		}
	}
	public void SetBtnClicked()
	{
		// Writes the selected item into the open category's slot, and with key 0 writes nothing;
		// UpdateThingsStatus then moves the choose marker.
		if(selectedKey > 0)
		{
			if(currentThingType == 1)
			{
				playerProperties.myProp.hatName = things[selectedKey - 1].Name;
			}else if(currentThingType == 2)
			{
				playerProperties.myProp.shoesName = things[selectedKey - 1].Name;
			}else if(currentThingType == 3)
			{
				playerProperties.myProp.tieName = things[selectedKey - 1].Name;
			}
		}
		setBtn.isEnabled = false;
		UpdateThingsStatus();
	}

	public void UpdateThingsStatus()
	{
		UISprite ui;
		for(int i = 0; i < selectorKeys.Count; i++)
		{
			ui = selectorKeys[i].gameObject.transform.FindChild("StateSprite").GetComponent<UISprite>();
			ui.atlas = null;
			if (selectorKeys[i].name != "Key_")
			{
				if (things[i-1].LevelRequred > playerProperties.myProp.myLevel)
				{
					ui.atlas = GUIcontroller.thisScript.myAtlas;
					ui.spriteName = "lock_level";
				}
				if (things[i - 1].Name == playerProperties.myProp.hatName || things[i - 1].Name == playerProperties.myProp.shoesName || things[i - 1].Name == playerProperties.myProp.tieName)
				{
					if (selectedKey > 0)
					{
						ui.atlas = GUIcontroller.thisScript.myAtlas;
						ui.spriteName = "choose";
					}
				}
			}else
			{
				ui.atlas = GUIcontroller.thisScript.myAtlas;
			}
		}
	}

	public void CreateKey(string key,int defoultValue)
	{
		// Writes the default only when the key is absent, so stored values survive later loads.
		if (!CryptoPlayerPrefs.HasKey(key))
		{
			CryptoPlayerPrefs.SetInt(key,defoultValue);
		}
	}
	
	public void LoadKey(string key)
	{
		// Any nonzero stored int counts as true.
		if (CryptoPlayerPrefs.GetInt(key) == 0)
		{
			Save.SaveBool(key,false);
		}else
		{
			Save.SaveBool(key,true);
		}
	}
	public void UpdateKey(string key)
	{
		if(Load.LoadBool(key))
		{
			CryptoPlayerPrefs.SetInt(key,1);
		}else
		{
			CryptoPlayerPrefs.SetInt(key,0);
		}
	}
}
