/*
 * Drives the whole in-room interface of the pet game from one integer, curentRoom, which Update
 * reads every frame to decide which NGUI panels are visible. Button handlers, reached by name
 * through reflection in GUIKeyTrap, GUIKP and GUIKR, only add or subtract fixed offsets on that
 * integer. The offsets are +10/+20 for sub-panels, +200 for the accessory picker, +1000 for the
 * shop, +20000 for level-up, +21000 for the warning and +23000 for status. CloseBtnClicked,
 * OkBtnClicked and NoBtnClicked remove those offsets again. Room changes go through preSelectRoom
 * and a timed delay, and slide-in panels share one list of anchors guarded by openPanelFond. The
 * class also builds the level-up reward picture, fills price and indicator widgets, and writes a
 * screenshot of the overview camera's render texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class GUIcontroller : MonoBehaviour {

	/// <summary>
	/// Assigned in Start rather than Awake, so code that reads it before this component's Start has
	/// run sees null.
	/// </summary>
	public static GUIcontroller thisScript; 
	
	public GameObject playr;

	[HideInInspector]
	public	upravleniePlayer
		playerControl;
	[HideInInspector]
	public NewWardrobe newWardrobeController;

	private const int maxRooms = 4;
	/// <summary>
	/// The values match the fadeType codes taken by ShowPanel and HidePanel: 0 scales in at the
	/// centre, 1 slides from the top, 2 slides from the bottom.
	/// </summary>
	enum FType
	{
		Center = 0,
		Top = 1,
		Bottom = 2,
	}
	#region [Выдвижные панели]
	[HideInInspector]
	public UIPanel  shop,
					gameRoom,
					miniGameRoom,
					bathRoom,
					bedRoom,
					wardrobe,
					selectAccessor,
					newWardrobe,
					buyPlace,
					kitchen,
					food,
					drink,
					labelPanel,
					closeBtnPanel,
					leftRightPanel,
					enterPanel;
	public UIPanel statusPanel;		
	[HideInInspector]
	public UIImageButton leftBtn, rightBtn;
	[HideInInspector]
	public UISliderAdv	indGolod,
				indRadost,
				indTonus,
				indMain;

	[HideInInspector]
	public UILabel  labelMain,
					coinLabel,
					dirtyLabel,
					labCoinEnter;
	[HideInInspector]
	public UIPanel  warningPanel,
					levelUpPanel;
	[HideInInspector]
	public UILabel levelUpMsg;
	[HideInInspector]
	public UITexture levelCentr;

	
	[HideInInspector]
	public AudioGrab speecker;
	[HideInInspector]
	public GameObject speechOn, speechOff;
	#endregion

	[HideInInspector]
	public UIPanel textureTint;

	public GameObject tiesOdj;

	public UIAtlas myAtlas;
	/// <summary>
	/// waitingChengeRoom is true while a room move is in progress. foodLabs and drinkLabs latch
	/// once the price labels of the food and drink grids have been filled.
	/// </summary>
	private bool waitingChengeRoom = false, foodLabs, drinkLabs;
	/// <summary>
	/// Update adds deltaTime to delayChengeRoom and commits the move once it exceeds
	/// waitForChengeRoom (1 s). A start value of -0.8 therefore stretches the wait to 1.8 s.
	/// </summary>
	private float waitForChengeRoom = 1f, delayChengeRoom;
	/// <summary>
	/// Room index held just before leftBtnFunc or rightBtnFunc steps preSelectRoom.
	/// </summary>
	private int oldRum;


	/// <summary>
	/// Indices of the last food and drink button pressed. zapolnIndicators reads them to pick which
	/// indicator flashes.
	/// </summary>
	public int 
		selFoodNumb,
		selDrinkNumb;
	private GameObject
		currentFood,
		brush;
	Vector3 	
		curTouchScreenPoint,
		curTouchWorldPosition;


	/// <summary>
	/// Indexed directly (0 to 6) by proverkaButts, SleepBtnClicked and Update, so the inspector
	/// array needs at least seven entries.
	/// </summary>
	public UIImageButton[] slaveBtns;
	/// <summary>
	/// isGoBed and isGoUp stop Update from re-enabling slaveBtns[0] before the animator has entered
	/// go_to_sleep or wake_up. isWakeStart waits for idle2 after waking to re-enable the other
	/// buttons.
	/// </summary>
	public bool 
		isGoUp, 
		isGoBed, 
		isWakeStart;
	/// <summary>
	/// preSelectRoom is the base room 1 to 4 the player is in or moving to. curentRoom is that room
	/// plus overlay offsets, for example 3 + 10 = 13 for the food panel or 2 + 23000 = 23002 for
	/// status, and 0 while a move is running.
	/// </summary>
	public int 
		preSelectRoom = 1,
		curentRoom = 1;

	
	/// <summary>
	/// Seconds since speech capture began. Update switches capture off after 20 s while
	/// playerProperties.myProp.isRecord is set.
	/// </summary>
	private float recordTime;
	/// <summary>
	/// One anchor list shared by every sliding panel. It is filled on the first ShowPanel step and
	/// cleared when HidePanel finishes, so only one type 1 or type 2 panel can be mid-slide or open
	/// at a time.
	/// </summary>
	public List<UIAnchor> childAnchor = new List<UIAnchor>();
	
	public Texture2D resultPict;
	/// <summary>
	/// openPanelFond is true once a sliding panel has fully arrived. While it is set, ShowPanel
	/// does nothing and Update stops switching the room panels and labels. openWarFond marks the
	/// warning as shown.
	/// </summary>
	public bool 	openPanelFond = false,
					openWarFond = false;
	//Кнопка FacebookShare
	private GameObject FSBtn;
	//Кнопка Twitter's sharing
	private GameObject TwitBtn;
	/// <summary>
	/// Textures whose name encodes the level being reached. AddDropPicture refills it on each
	/// level-up.
	/// </summary>
	List<Texture2D> pictForShow = new List<Texture2D>(); 

	#region [Overview]
	public RenderTexture overviewTexture;
	public GameObject OVcamera;
	public int pressCount = 0;

	#endregion[Overview]


	#region Swipe
	Vector2 startPos, stopPos;
	float startSwipeTime;
	bool isSwipe;
	/// <summary>
	/// A swipe counts only if it lasts at most 0.5 s and moves more than 70 pixels horizontally.
	/// </summary>
	float maxSwipeTime = 0.5f, minSwipeDist = 70;
	#endregion Swipe 


	/// <summary>
	/// Looks up every panel by scene path, restores the saved room, and sets the left/right buttons
	/// for the edge rooms. Every GameObject.Find here must succeed except EnterPanel, FSBtn and
	/// TwitBtn, which are null-checked.
	/// </summary>
	void Start () 	
	{
		thisScript = this;
		childAnchor.Clear();

		playerControl = playr.GetComponent<upravleniePlayer>();
		newWardrobeController = gameObject.GetComponent<NewWardrobe>();

		//Panels
		leftRightPanel = GameObject.Find("LeftRightBtnPanel").GetComponent<UIPanel>();
		leftBtn = GameObject.Find("LeftRightBtnPanel/TopLeft/LeftBtn").GetComponent<UIImageButton>();
		rightBtn = GameObject.Find("LeftRightBtnPanel/TopRight/RightBtn").GetComponent<UIImageButton>();
		shop = GameObject.Find("magazinPanel").GetComponent<UIPanel>();
		gameRoom = GameObject.Find("GameRoom").GetComponent<UIPanel>();
		miniGameRoom = GameObject.Find("MiniGame").GetComponent<UIPanel>();
		speecker = GameObject.Find("GUIcontroller").GetComponent<AudioGrab>();
		speechOn = GameObject.Find("SpeechOnBtn");
		speechOn.SetActive(false);
		speechOff = GameObject.Find("SpeechOffBtn");

		bathRoom = GameObject.Find("BathRoom").GetComponent<UIPanel>();
		bedRoom = GameObject.Find("BedRoom").GetComponent<UIPanel>();
		wardrobe = GameObject.Find("Wardrobe").GetComponent<UIPanel>();
		selectAccessor = GameObject.Find("SelectAccessor").GetComponent<UIPanel>();
		newWardrobe = GameObject.Find("NewWardrobe").GetComponent<UIPanel>();
		buyPlace = GameObject.Find("BuyPlace").GetComponent<UIPanel>();
		kitchen = GameObject.Find("Kitchen").GetComponent<UIPanel>();
		food = GameObject.Find("Food").GetComponent<UIPanel>();
		drink = GameObject.Find("Drink").GetComponent<UIPanel>();

		// GetInt returns 0 when the key was never saved; the check below turns 0 into room 1.
		curentRoom = PlayerPrefs.GetInt(settings.curentRoom);
		labelPanel = GameObject.Find("labelsPanel").GetComponent<UIPanel>();
		closeBtnPanel = GameObject.Find("CloseBtnPanel").GetComponent<UIPanel>();
		enterPanel = GameObject.Find("EnterPanel").GetComponent<UIPanel>();

		indGolod = GameObject.Find("IndGolod").GetComponent<UISliderAdv>();
		indRadost = GameObject.Find("IndRadost").GetComponent<UISliderAdv>();
		indTonus = GameObject.Find("IndTonus").GetComponent<UISliderAdv>();
        indMain = GameObject.Find("IndMain").GetComponent<UISliderAdv>();
		labelMain = GameObject.Find("LabelMain").GetComponent<UILabel>();
		coinLabel = GameObject.Find("CoinsLabel").GetComponent<UILabel>();

		labCoinEnter = GameObject.Find("labCoinsEnter").GetComponent<UILabel>();
		levelUpPanel = GameObject.Find("LevelUpPanel").GetComponent<UIPanel>();
		levelUpMsg = GameObject.Find("LevelUpPanel/Centr/Msg").gameObject.GetComponent<UILabel>();
		levelCentr = GameObject.Find("LevelUpPanel/Centr/UnlockItems").gameObject.GetComponent<UITexture>();	
		warningPanel = GameObject.Find("WarningPanel").GetComponent<UIPanel>();
		textureTint = GameObject.Find("NigthPanel").GetComponent<UIPanel>();
	// The night overlay is fully opaque while the pet is saved as sleeping.
	if (Load.LoadBool(settings.keyIsSleeping))
		{
			textureTint.alpha = 1;} 
		else 
		{
			textureTint.alpha = 0;}


		if (enterPanel != null)
			{
			enterPanel.alpha=0;
		}

		FSBtn = GameObject.Find("FSBtn");
		if (FSBtn != null) {
			FSBtn.SetActive(false);	
		}

		TwitBtn = GameObject.Find("TwitBtn");
		if (TwitBtn != null)
			TwitBtn.SetActive (false);
		// Strips overlay offsets in steps of 10 to recover the base room, e.g. a saved 1003
		// becomes 3 and 223 becomes 3.
		preSelectRoom = curentRoom;

		while (preSelectRoom > 10) {
			preSelectRoom = preSelectRoom - 10;	
		}	

		// When returning from the skin editor, the full saved value (such as a wardrobe overlay)
		// is kept, so the same panel reopens.
		if (!playerProperties.myProp.toSkinMaker)
			{
				curentRoom = preSelectRoom;
			}
		playerProperties.myProp.toSkinMaker = false;

		// nomKom is zero-based, so room 1 maps to 0.
		playerControl.nomKom = preSelectRoom - 1;
		// Covers a missing or zero saved value by falling back to room 1.
		if (curentRoom < 1) 
			{
				curentRoom = 1;//выставить нужную комнату
				preSelectRoom = curentRoom;
				playerControl.nomKom = 0;
			}	
		// Coming back from the mini game reopens its panel (11) once and clears the flag so a
		// later start does not repeat it.
		if (Load.LoadBool(settings.keyFromMiniGame))
		{
			curentRoom = 11;
			Save.SaveBool(settings.keyFromMiniGame,false);
		}

		// At the edge rooms the button is disabled and its atlas removed so its sprite disappears.
		// leftBtnFunc and rightBtnFunc restore myAtlas when leaving the edge.
		if (preSelectRoom == 4) {
			rightBtn.isEnabled = false;
			rightBtn.target.atlas = null;
		}

		if (preSelectRoom == 1) {
			leftBtn.isEnabled = false;
			leftBtn.target.atlas = null;
		}	
		// Must run after the saved sleep flag is readable, since it disables buttons from it.
		proverkaButts();
		OVcamera = GameObject.Find ("Main Camera");
	}

	/// <summary>
	/// While saved as sleeping, disables slaveBtns 0 to 3 and 6. Update and SleepBtnClicked
	/// re-enable them after waking.
	/// </summary>
	void proverkaButts()
	{
		if (Load.LoadBool(settings.keyIsSleeping)) {
			for (int i = 0; i <= 3; i++) {

				slaveBtns [i].isEnabled = false;
			}

			slaveBtns [6].isEnabled = false;
		}

	}

	#region [Панель попадания в комнату]

	/// <summary>
	/// Writes the entry cost into its label and makes the entry panel visible; hideEnterPanel and
	/// OkBtnEPClicked make it transparent again.
	/// </summary>
	public void showEnterPanel()
	{
		if (labCoinEnter != null)
			labCoinEnter.text = "" + playerProperties.myProp.kolCoinsForEnter;

		if (enterPanel != null) 
		{
			enterPanel.alpha=1;
		}
	}
	
	public void hideEnterPanel()
	{
		if (enterPanel != null) 
		{
			enterPanel.alpha=0;
		}
	}
	#endregion

	/// <summary>
	/// Persists curentRoom under the same key Start reads, so the next scene load restores the same
	/// room and overlay.
	/// </summary>
	public void SaveBeforeChengeScene()
	{
		PlayerPrefs.SetInt(settings.curentRoom,curentRoom);
	}

	#region [Method funcs]
	/// <summary>
	/// Button names map to public methods named &lt;name&gt;Clicked. For example "CoinBtn" invokes
	/// CoinBtnClicked. Unknown names are only logged.
	/// </summary>
	public void GUIKeyTrap(string Btn_Name)
	{
		//Вызывает необходимый метод по имени кнопки
		MethodInfo mtd = this.GetType().GetMethod(Btn_Name+"Clicked");
		if (mtd != null) 
		{
			// Room arrows and swipes play no click sound.
			if (Btn_Name!="LeftBtn" && Btn_Name!="RightBtn")
				audioSettings.thisScript.playButtonsSound();
			mtd.Invoke(this, null);
		} else {
			Debug.Log ("GUI control : Not found method:" + Btn_Name+"Clicked");
		}
	}

	public void OkBtnEPClicked()
	{
		hideEnterPanel();
	}

	public void pressShowerBtn()
	{
		playerControl.createShowerBrush();
	}

    /// <summary>
    /// Starts buying food or drink number numb only if none is already in hand. The price is
    /// compared with the coin count but not deducted here. The isFoodClick/isDrinkClick flag makes
    /// zapolnIndicators flash the matching indicator.
    /// </summary>
    public void GUIKeyPress(bool isFood, int numb)
	{
		if (isFood) 
		{
			if (playerControl.currentFood == null) 
			{
				selFoodNumb = numb;
				// Equal price and balance is allowed; a shortfall opens the warning overlay
				// instead.
				if ( foodController.thisScript.foodPriceArray [numb] <= playerProperties.myProp.kolMonet )
				{
					playerProperties.myProp.isFoodClick = true;
					playerControl.createFood (numb);
				}
				else
				{
					playerProperties.myProp.isFoodClick = false;
					ShowWarningMsg();
				}
			}
		} 
		else 
		{
			if (playerControl.currentDrink == null) 
			{
				selDrinkNumb = numb;
				if ( foodController.thisScript.drinkPriceArray [numb] <= playerProperties.myProp.kolMonet )
				{
					playerProperties.myProp.isDrinkClick = true;
					playerControl.createDrink (numb);
				}
				else
				{
					playerProperties.myProp.isDrinkClick = false;
					ShowWarningMsg();
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the pending food or drink flag when the button is released without buying.
	/// </summary>
	public void GUIKeyPressNo(bool isFood, int numb)
	{
		if (isFood)
			playerProperties.myProp.isFoodClick = false;
		else
			playerProperties.myProp.isDrinkClick = false;
	}
	
	/// <summary>
	/// Only works in the four base rooms. It reads the first touch: the swipe must start and end in
	/// the top third of the screen, where Unity's screen y is measured from the bottom.
	/// </summary>
	public void SwipeRoom()
	{
		if (curentRoom >= 1 && curentRoom <= 4) {
			if (Input.touchCount > 0) {	


				switch (Input.GetTouch(0).phase) {
				case TouchPhase.Began:
					startPos = new Vector2 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);
					// With a 1920-high screen, y must exceed 1280.
					if(startPos.y>Screen.height-Screen.height/3)
					{
						startSwipeTime = Time.time;
						isSwipe = true;
					}
					break;
				case TouchPhase.Moved:
					break;
				case TouchPhase.Stationary:
					break;
				case TouchPhase.Ended:
					stopPos = new Vector2 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);
					
					// isSwipe is set only by a start in the top band, so touches starting lower
					// never count.
					if (Time.time - startSwipeTime <= maxSwipeTime && isSwipe) {
						float swipeDist = Mathf.Abs (stopPos.x - startPos.x);
						Debug.Log (swipeDist);
						if (swipeDist > minSwipeDist && stopPos.y > Screen.height - Screen.height / 3) {
							isSwipe = false;
							// A finger moving left (negative dx) shows the room to the right, and
							// vice versa.
							if (Mathf.Sign (stopPos.x - startPos.x)< 0) {
								Debug.Log ("plus");
								RightBtnClicked ();
							} else {
								Debug.Log ("minus");
								LeftBtnClicked ();
							}
						}
					}
					break;
				}
			}
		}		
	}
	
	/// <summary>
	/// Press handlers are looked up as &lt;name&gt;Press, e.g. "StatusBtn" runs StatusBtnPress.
	/// </summary>
	public void GUIKP(string name)
	{
		//Вызывает необходимый метод по имени кнопки	
		MethodInfo mtd = this.GetType().GetMethod(name+"Press");
		if (mtd != null) 
		{
			mtd.Invoke(this, null);
		} else {
			Debug.Log ("GUI control : Not found method:" + name+"Clicked");
		}
	}
	/// <summary>
	/// Release handlers are looked up as &lt;name&gt;PressNo.
	/// </summary>
	public void GUIKR(string name)
	{
		MethodInfo mtd = this.GetType().GetMethod(name+"PressNo");
		if (mtd != null) 
		{
			mtd.Invoke(this, null);
		} else {
			Debug.Log ("GUI control : Not found method:" + name+"Clicked");
		}
	}
	
	/// <summary>
	/// Opens the shop at most once while isMagazin is set. It first clears any warning, sliding
	/// panel or level-up layer, then adds 1000, so room 3 becomes 1003. CloseBtnClicked subtracts
	/// the 1000 again and resets isMagazin.
	/// </summary>
	public void CoinBtnClicked()
	{
		if (!playerProperties.myProp.isMagazin) {
            audioSettings.thisScript.stopAllSounds();
			playerProperties.myProp.isMagazin = true;
			// Each closing call removes its own offset before the shop offset is added, so only
			// the shop layer is left.
			if (openWarFond)
				NoBtnClicked();
			if (openPanelFond)
				CloseBtnClicked ();
			if ( curentRoom >= 20000 &  curentRoom < 21000)
				OkBtnClicked();
			// Values between 1000 and 10000 make Update slide the shop in.
			curentRoom += 1000;
			
			CloudController.ShowDesire(0);
		}
	}
	
	/// <summary>
	/// Blocked at room 1, while sleeping and during the wake_up animation. Setting curentRoom to 0
	/// hides every room panel and the arrows until Update commits preSelectRoom after the delay.
	/// </summary>
	public void LeftBtnClicked()
	{
		if ((preSelectRoom > 1) && !playerProperties.myProp.isSleeping) 
		{ 
			if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up"))
			{
						CloudController.ShowDesire(0);
				// From a sad animation the sad flag is reset and the move starts 0.8 s later. The
				// delay counter starts at -0.8 so the panel switch still waits 1 s after the move
				// begins.
				if ( upravleniePlayer.thisScr.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("very_sad")||
				    upravleniePlayer.thisScr.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wakeup_sad"))
				{
					waitingChengeRoom = true;
					curentRoom = 0;
					delayChengeRoom = -0.8f;
					upravleniePlayer.thisScr.myAnimator.SetBool("very_sad",false);
					Invoke("leftBtnFunc",0.8f);

				}
				else
				{
					waitingChengeRoom = true;
					curentRoom = 0;
					delayChengeRoom = 0;
					leftBtnFunc();	
				}
			}
		}
	}
	/// <summary>
	/// Steps preSelectRoom down, plays the move effect and animation, and re-shows the right arrow.
	/// The left arrow is hidden on reaching room 1.
	/// </summary>
	private void leftBtnFunc()
	{
			oldRum = preSelectRoom;
			preSelectRoom-=1;
			playerControl.vklParticle(1);
			playerControl.movePlayerLeft();
			rightBtn.isEnabled = true;
			// Restores the sprite removed when the right arrow was disabled at room 4.
			rightBtn.target.atlas = myAtlas;
			if (preSelectRoom == 1) {
				leftBtn.isEnabled = false;
				leftBtn.target.atlas = null;
			}
	}
	/// <summary>
	/// Mirror of leftBtnFunc: steps up, re-shows the left arrow and hides the right one at room 4.
	/// </summary>
	private void rightBtnFunc()
	{
			oldRum = preSelectRoom;
			preSelectRoom+=1;
			playerControl.vklParticle(1);
			playerControl.movePlayerRight();
			leftBtn.isEnabled = true;
			leftBtn.target.atlas = myAtlas;
			if (preSelectRoom == 4) {
				rightBtn.isEnabled = false;
				rightBtn.target.atlas = null;
			}
	}
	public void RightBtnClicked()
	{

		CloudController.ShowDesire(0);
		if ((preSelectRoom < 4) && !playerProperties.myProp.isSleeping) 
		{
			if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up"))
			{
				if ( upravleniePlayer.thisScr.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("very_sad")||
				    upravleniePlayer.thisScr.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wakeup_sad"))
				{
					waitingChengeRoom = true;
					curentRoom = 0;
					delayChengeRoom = -0.8f;
					upravleniePlayer.thisScr.myAnimator.SetBool("very_sad",false);
					Invoke("rightBtnFunc",0.8f);
					
				}
				else
				{
					waitingChengeRoom = true;
					curentRoom = 0;
					delayChengeRoom = 0;
					rightBtnFunc();	
				}
			}
		}
		
	}
	
	/// <summary>
	/// Pages the visible food or drink grid by 600 px, three items per page. Nine children give
	/// pages at x -200, -800 and -1400. Going left from -200 wraps to the last page.
	/// </summary>
	public void LeftDownClicked()
	{
		if (food.alpha == 1) 
		{
			GameObject grid = GameObject.Find("Food/Down/MPanel/ButtonBox/Grid");
			Vector3 pos = grid.transform.localPosition;
			if (pos.x < -200) {
				grid.transform.localPosition = new Vector3(pos.x + 600, pos.y, pos.z);
			} else {
				// Last page position: -((childCount/3 - 1) * 600 + 200), e.g. 9 children give
				// -1400.
				grid.transform.localPosition = new Vector3((((grid.transform.childCount / 3f) - 1f) * 600f + 200f) * -1f, pos.y, pos.z);
			}
		}
		else if (drink.alpha == 1)
		{
			GameObject grid = GameObject.Find("Drink/Down/MPanel/ButtonBox/Grid");
			Vector3 pos = grid.transform.localPosition;
			if (pos.x < -200) {
				grid.transform.localPosition = new Vector3(pos.x + 600, pos.y, pos.z);
			} else {
				grid.transform.localPosition = new Vector3((((grid.transform.childCount / 3f) - 1f) * 600f + 200f) * -1f, pos.y, pos.z);
			}
		}
	}
	
	/// <summary>
	/// Pages forward by 600 px and wraps from the last page back to -200.
	/// </summary>
	public void RightDownClicked()
	{
		if (food.alpha == 1)
		{
			GameObject grid = GameObject.Find("Food/Down/MPanel/ButtonBox/Grid");
			Vector3 pos = grid.transform.localPosition;
			if (pos.x > (((grid.transform.childCount / 3f) - 1f) * 600f + 200f) * -1f) {
				grid.transform.localPosition = new Vector3(pos.x - 600, pos.y, pos.z);
			} else {
				grid.transform.localPosition = new Vector3(-200, pos.y, pos.z);
			}
		}
		else if (drink.alpha == 1)
		{
			GameObject grid = GameObject.Find("Drink/Down/MPanel/ButtonBox/Grid");
			Vector3 pos = grid.transform.localPosition;
			if (pos.x > (((grid.transform.childCount / 3f) - 1f) * 600f + 200f) * -1f) {
				grid.transform.localPosition = new Vector3(pos.x - 600, pos.y, pos.z);
			} else {
				grid.transform.localPosition = new Vector3(-200, pos.y, pos.z);
			}
		}
	}
	
	/// <summary>
	/// Swaps the three indicator masks to their pressed sprites while the status button is held;
	/// StatusBtnPressNo swaps them back.
	/// </summary>
	public void StatusBtnPress()
	{
		indGolod.mask.spriteName = "indicator_3_n";
		indRadost.mask.spriteName = "indicator_2_n";
		indTonus.mask.spriteName = "indicator_1_n";
	}
	
	public void StatusBtnPressNo()
	{
		indGolod.mask.spriteName = "indicator_3";
		indRadost.mask.spriteName = "indicator_2";
		indTonus.mask.spriteName = "indicator_1";
	}
	
	/// <summary>
	/// Clears warning, sliding panel and level-up layers, then adds 23000; Update slides
	/// statusPanel in for values between 23000 and 24000.
	/// </summary>
	public void StatusBtnClicked()
	{
		if (openWarFond)
			NoBtnClicked();
		if (openPanelFond)
			CloseBtnClicked ();
		if ( curentRoom >= 20000 &  curentRoom < 21000)
			OkBtnClicked();
		curentRoom += 23000;
	}
	
	/// <summary>
	/// If the pet wants the toilet, a refusal plays instead. Otherwise, outside play, speech
	/// capture starts, background music pauses and the 20 s timer restarts.
	/// </summary>
	public void SpeechOffBtnPress()
	{
		if (playerControl.myAnimator.GetBool("want_toilet")) {
			playerControl.setAnimNo(true, true);
		} else {
			if (!playerProperties.myProp.isPlay) {
				speecker.speechActive = true;
				audioSettings.thisScript.backgroundSource.Pause ();
				recordTime = 0;
			}
		}
	}
	
	public void SpeechOffBtnPressNo()
	{
		speecker.speechActive = false;
	}
	#endregion [Method funcs]

    #region [Вывод сообщения о повышении уровня]
    public void FindPoints()
    {
    }
    /// <summary>
    /// Fills the level text from myLevel (both branches write the same text), builds the reward
    /// picture for that level, then adds 20000 so Update scales the level-up panel in. OkBtnClicked
    /// removes it.
    /// </summary>
    public void ShowLevelUpMsg(int level)
	{

		if (level == 5 | level == 10)
		{
			if (levelUpMsg != null)
				levelUpMsg.text = "" +playerProperties.myProp.myLevel;
		} else {
			if (levelUpMsg != null)
				levelUpMsg.text = "" +playerProperties.myProp.myLevel;
		}
		
		AddDropPicture (level);
		curentRoom += 20000;
	}
	
#endregion [Вывод сообщения о повышении уровня]

	//Добавляем в таблицу текстур картинку которая будет отображена при достижении игроком
	//опредленного уровня иначе прячем итем

	private void AddDropPicture(int pictForLevel)
	{
		// Fully transparent colour used to clear the new texture before the rewards are copied in.
		Color32 nullColor = new Color32 ();
		nullColor.a = 0;
		nullColor.r = 0;
		nullColor.g = 0;
		nullColor.b = 0;

		if (pictForShow.Count > 0)
			pictForShow.Clear ();

		string strName;
		int curentLevel;
		int SumWidth = 0;

		// Every texture under Resources/Drop is scanned on each call.
		Object[] textures = Resources.LoadAll(@"Drop", typeof(Texture));
		for (int j = 0; j < textures.Length; j++)
		{

			strName = (textures[j] as Texture2D).name;
			if ( strName.IndexOf("level")>-1)
			{
				// Drops the last two and first five characters and parses the rest. For example
				// "level10_1" becomes "level10", then "10". A remainder that is not an integer
				// makes int.Parse throw.
				strName = strName.Remove (strName.Length - 2, 2);
				strName = strName.Remove (0, 5);
				curentLevel = int.Parse (strName);
				if (curentLevel == pictForLevel)
				{
					pictForShow.Add (textures [j] as Texture2D);
					// Each reward takes its width plus a 5 px gap. Two 100-px textures give a
					// 210-px strip.
					SumWidth += (textures[j] as Texture2D).width+5;
				}
			}
		}

		// The previous strip is destroyed so each level-up allocates only one texture.
		if (resultPict != null)
			Destroy (resultPict);

		if (pictForShow.Count != 0) 
		{
			// Strip height is fixed at 128, so every source texture must be at most 128 px high.
			// GetPixels also needs them to be readable.
			resultPict = new Texture2D (SumWidth, 128, TextureFormat.ARGB32, false);
			resultPict.filterMode = FilterMode.Point;
			for (int i = 0; i < resultPict.width; i++)
			{
				for (int j = 0; j < resultPict.height; j++)
				{
					resultPict.SetPixel (i, j, nullColor);
				}
			}
			SumWidth = 0;
			for (int i = 0; i < pictForShow.Count; i++)
			{
				// Places each texture at its running x offset and centres it vertically, e.g. a
				// 64-high image starts at y 32.
				resultPict.SetPixels (SumWidth, (128-pictForShow[i].height)/2, pictForShow[i].width, pictForShow[i].height, pictForShow[i].GetPixels ());
				
				SumWidth += pictForShow[i].width+5;
			}
			
			resultPict.Apply ();

			levelCentr.gameObject.SetActive (true);
			// The widget is scaled to the strip's pixel size so the strip appears unscaled. With
			// no matching textures the widget is hidden.
			levelCentr.transform.localScale = new Vector3 ((float)resultPict.width, 128f, 1f);
			levelCentr.mainTexture = resultPict;
		} else {
			levelCentr.gameObject.SetActive (false);		
		}


	}

	#region [FaceBook and Twitter]

	/// <summary>
	/// Sends share message 0 through the FacebookTwitter singleton.
	/// </summary>
	public void FSBtnClicked()
	{
		Debug.Log ("FSBtnClicked");
		FacebookTwitter.thisObj.nomMessage = 0;
		FacebookTwitter.thisObj.sendMessageToFacebook();
	}
	
	public void TwitBtnClicked()
	{
		Debug.Log ("TwitBtnClicked");
		FacebookTwitter.thisObj.nomMessage = 0;
		FacebookTwitter.thisObj.sendMessageToTwitter();
	}

	/// <summary>
	/// Removes the level-up layer and resumes time. It is also called by other handlers only when
	/// curentRoom is between 20000 and 21000.
	/// </summary>
	public void OkBtnClicked()
	{
        curentRoom -= 20000;
        Time.timeScale = 1;

	}
	#endregion [FaceBook and Twitter]

	#region [Пользовательские сообщения]
	/// <summary>
	/// The 21000 layer is removed again by
	/// NoBtnClicked or YesBtnClicked, and Yes goes on into the shop (+1000).
	/// </summary>
	public void ShowWarningMsg()
	{
		// openWarFond lets CoinBtnClicked and StatusBtnClicked remove this layer before adding
		// their own.
		openWarFond = true;
		curentRoom += 21000;
	}
	#endregion [Пользовательские сообщения]

	/// <summary>
	/// Dismisses the warning without opening the shop.
	/// </summary>
	public void NoBtnClicked()
	{
		openWarFond = false;
		curentRoom -= 21000;
	}

	/// <summary>
	/// Swaps the warning layer for the shop layer, e.g. 21003 becomes 1003.
	/// </summary>
	public void YesBtnClicked()
	{
		openWarFond = false;
		curentRoom -= 21000;
		curentRoom += 1000;
	}
	
	/// <summary>
	/// Refuses play if the pet wants the toilet or its tonus is under a percentage of the level's
	/// tonus cap. A cap of 200 and porogTonusaProcForMG of 30 give a threshold of 60. myLevel must
	/// be at least 1 for the array index.
	/// </summary>
	public void GameBtnClicked()
	{
		if (playerProperties.myProp.isWantToilet) {
			playerControl.setAnimNo(true, true);
		} else {
			if (playerProperties.myProp.tonus < (playerProperties.myProp.tonusPtInLevArr [playerProperties.myProp.myLevel - 1] / 100f * playerProperties.myProp.porogTonusaProcForMG)) {
				Debug.Log ("setAnimNo");
				playerControl.setAnimNo (false, true);	
			} else {
				playerControl.playBall ();
			}
		}
	}
	
	/// <summary>
	/// Same gate as GameBtnClicked. On success it adds 10 to a base room; from room 1 that makes
	/// 11, which Update shows as the mini-game panel.
	/// </summary>
	public void ShopBtnClicked()
	{

		if (playerProperties.myProp.isWantToilet) {
			playerControl.setAnimNo(true, true);
		} else {
			if (playerProperties.myProp.tonus < (playerProperties.myProp.tonusPtInLevArr [playerProperties.myProp.myLevel - 1] / 100f * playerProperties.myProp.porogTonusaProcForMG)) {
				
				playerControl.setAnimNo (false, true);
			} else {
				playerProperties.myProp.isMiniGames = true;

				if (curentRoom < 10) {
					curentRoom += 10;
					CloudController.ShowDesire(0);
				}
			}
		}
	}
	
	/// <summary>
	/// Adds 10 to a base room, e.g. 2 becomes 12, the wardrobe panel. It is blocked while sleeping
	/// or waking.
	/// </summary>
	public void ChooseBtnClicked()
	{
		if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up") && 
		    !playerProperties.myProp.isSleeping) {
			playerProperties.myProp.isWardrobe = true;
			if (curentRoom < 10) {
				curentRoom += 10;	
				CloudController.ShowDesire(0);
			}
		}
	}
	
	/// <summary>
	/// Adds 20 to a base room, e.g. 2 becomes 22, the accessory selector.
	/// </summary>
	public void ClothesBtnClicked()
	{
		if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up") && 
		    !playerProperties.myProp.isSleeping) {
			playerProperties.myProp.isWardrobe = true;
			if (curentRoom < 10) {
				curentRoom += 20;		
				CloudController.ShowDesire(0);
			}
		}
	}
	
	/// <summary>
	/// From 22 this gives 222, and Update slides newWardrobe up from below for 221 to 223. The
	/// shoes and ties handlers do the same.
	/// </summary>
	public void HatsBtnClicked()
	{
		newWardrobeController.SelectHats ();
		curentRoom += 200;
	}
	
	public void ShoesBtnClicked()
	{
		newWardrobeController.SelectShoes ();
		curentRoom += 200;
	}
	
	public void TiesBtnClicked()
	{
		newWardrobeController.SelectTies ();
		curentRoom += 200;
	}

	public void ToiletBtnClicked()
	{
		playerControl.goToilet ();
	}

	/// <summary>
	/// Saves room and player state before loading the skin editor. toSkinMaker makes Start keep the
	/// saved overlay on return.
	/// </summary>
	public void SkinsMkrBtnClicked()
	{
		Save.SaveInt ("SM_action", 3);
		thisScript.SaveBeforeChengeScene();
		playerProperties.myProp.toSkinMaker = true;
		playerProperties.myProp.savePlayerProps ();
		Application.LoadLevel ("SkinEditor");
	}



	/// <summary>
	/// From the kitchen (3) this gives 13, the food panel.
	/// </summary>
	public void FoodBtnClicked()
	{
		if (curentRoom < 10) {
			curentRoom += 10;	
		}
	}
	
	/// <summary>
	/// Child i of the tagged grid must be named Food&lt;i&gt;Btn and have a Price label child; its
	/// text comes from foodPriceArray[i].
	/// </summary>
	void zapolnFoodPropLabs()
	{
		GameObject grid = GameObject.FindGameObjectWithTag("gridFoodTag");
		
		
		if (grid != null) {
			
			for (int i = 0; i < grid.transform.childCount; i++) {
				
				GameObject panelComp = grid.transform.FindChild ("Food" + i + "Btn").gameObject;
				
				if (panelComp != null) {
					
					panelComp.transform.FindChild ("Price").gameObject.GetComponent<UILabel>().text = ""+foodController.thisScript.foodPriceArray [i];
				}
			}
		}
	}
	
	void zapolnDrinkPropLabs()
	{
		GameObject grid = GameObject.FindGameObjectWithTag("gridDrinkTag");
		if (grid != null) {
			
			for (int i = 0; i < grid.transform.childCount; i++) {
				
				GameObject panelComp = grid.transform.FindChild ("Drink" + i + "Btn").gameObject;
				
				if (panelComp != null) {
					
					panelComp.transform.FindChild ("Price").gameObject.GetComponent<UILabel>().text = ""+foodController.thisScript.drinkPriceArray [i];
				}
			}
		}
	}
	
	/// <summary>
	/// From the kitchen this gives 23, the drink panel.
	/// </summary>
	public void DrinkBtnClicked()
	{
		if (curentRoom < 20) {
			curentRoom += 20;
		}
	}
	
	/// <summary>
	/// Ignored during the go_to_sleep and wake_up animations. Waking clears the night tint and arms
	/// isGoUp and isWakeStart so Update re-enables buttons at the right animator state. Going to
	/// bed tints the screen and disables slaveBtns 0 to 3 and 6.
	/// </summary>
	public void SleepBtnClicked()
	{
		if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo (0).IsName ("go_to_sleep")) 
		{
			if (!playerControl.myAnimator.GetCurrentAnimatorStateInfo (0).IsName ("wake_up")) 
			{
				if (playerProperties.myProp.isSleeping) 
				{
					textureTint.alpha = 0;
					isGoUp = true;
					isWakeStart = true;
					slaveBtns [0].isEnabled = false;
					playerControl.wakeUp();
				} 
				else 
				{
					// A pet that wants the toilet refuses to sleep.
					if (playerProperties.myProp.isWantToilet) 
					{
						playerControl.setAnimNo(true, true);
					} 
					else
					{
						textureTint.alpha = 1;
						isGoBed = true;
						slaveBtns [0].isEnabled = false;
						slaveBtns [6].isEnabled = false;
						for (int i = 1; i <= 3; i++) 
						{
							slaveBtns[i].isEnabled = false;
						}

						playerControl.makeSleep ();
					}
				}
			}
		}
	}
	
	public void TSTBtnClicked()
	{
		ShowWarningMsg();
	}
	
	/// <summary>
	/// Removes one overlay layer per call, checked from the lowest range up. For example 1013 (shop
	/// over food) fails every earlier range and then loses 1000, giving 13.
	/// </summary>
	public void CloseBtnClicked()
	{
		if (curentRoom > 10 & curentRoom < 20) {
			curentRoom -= 10;
            playerProperties.myProp.isMiniGames = false;
			playerProperties.myProp.isWardrobe = false;
		}
		
		if (curentRoom > 20 & curentRoom < 30) {
			// Leaving the accessory selector also runs NewWardrobe.StartFitting.
			playerProperties.myProp.isWardrobe = false;
			newWardrobeController.StartFitting();
			curentRoom -= 20;
		}
		
		if (curentRoom > 100 & curentRoom < 200) {
			curentRoom -= 100;		
		}
		
		if (curentRoom > 200 & curentRoom < 300) {
			curentRoom -= 200;	
		}

		if (curentRoom > 23000 & curentRoom < 24000) {
			curentRoom -= 23000;
		}
		
		if (curentRoom > 1000 & curentRoom < 10000) {
			curentRoom -= 1000;
			playerProperties.myProp.isMagazin = false;
		}
		if (curentRoom > 10000 & curentRoom < 100000) {
			curentRoom -= 10000;
		}
	
	}
	
	
	/// <summary>
	/// On success it deducts the coins and saves the balance to prefs and both keychain entries,
	/// then returns true. On a shortfall it opens the warning and returns false; an exact balance
	/// is enough.
	/// </summary>
	public bool CheckCoins(int needCoins)
	{
		
		if (needCoins > playerProperties.myProp.kolMonet) {
			
			Debug.Log ("Denied");
			ShowWarningMsg();
			
			return false;
		} else {
			playerProperties.myProp.kolMonet -= needCoins;
			Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
			settings.updateKeychainCoins();
			settings.updateKeychainAllGame();
			return true;
		}
	}


    /// <summary>
    /// Meant to be called once per frame while its panel should be visible. Each call advances one
    /// step of a scale or slide animation.
    /// </summary>
    public void ShowPanel(int fadeType, UIPanel targetPanel)
    {
        switch (fadeType)
        {
            case 0: //Появление в центре экрана всего, что было спрятано
                if (!openPanelFond)
                {
                    Vector3 scalePan = targetPanel.gameObject.transform.localScale;
                    // A panel that is still mostly transparent restarts from 1% scale. Setting
                    // alpha to 1 below keeps later frames from restarting.
                    if (targetPanel.alpha < 0.3f)
                    {
                        targetPanel.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1);
                        scalePan = new Vector3(0.01f, 0.01f, 1);
                    }


                    scalePan = new Vector3(scalePan.x + 0.05f, scalePan.y + 0.05f, 1);
                    targetPanel.alpha = 1;
                    // Scale grows 0.05 per frame: 0.06, 0.11 and so on up to 1.01. The next step,
                    // 1.06, is rejected, so growth stops there.
                    if (scalePan.x < 1.02)
                        targetPanel.gameObject.transform.localScale = scalePan;

                }
                break;
            case 1: //Выкатывание панелей сверху
                if (!openPanelFond)
                {
                    Vector2 offsetRel;
                    // The first call collects the panel's anchors and parks them one screen up.
                    // Later calls move them down by 0.1 per frame.
                    if (childAnchor.Count == 0)
                    {
                        childAnchor.AddRange(targetPanel.gameObject.GetComponentsInChildren<UIAnchor>());

                        foreach (var item in childAnchor)
                        {
                            item.relativeOffset = new Vector2(0, 1);
                        }
                        targetPanel.alpha = 1;
                    }
                    if (childAnchor.Count > 0)
                    {
                        offsetRel = childAnchor[0].relativeOffset;

                        offsetRel = new Vector2(0, offsetRel.y - 0.1f);
                        foreach (var item in childAnchor)
                        {
                            // The offset runs 0.9, 0.8 and so on until it drops to 0.05 or less,
                            // about ten frames. It then snaps to 0 and marks the panel as fully
                            // open.
                            if (offsetRel.y > 0.05f)
                            {
                                item.relativeOffset = offsetRel;
                            }
                            else
                            {
                                item.relativeOffset = new Vector2(0, 0);
                                openPanelFond = true;
                            }
                        }
                    }

                }

                break;
            case 2: ////Выкатывание панелей снизу

                if (!openPanelFond)
                {
                    Vector2 offsetRel;
                    if (childAnchor.Count == 0)
                    {
                        childAnchor.AddRange(targetPanel.gameObject.GetComponentsInChildren<UIAnchor>());

                        foreach (var item in childAnchor)
                        {
                            // Type 2 starts below, at -1, and adds 0.1 per step.
                            item.relativeOffset = new Vector2(0, -1);
                        }
                        targetPanel.alpha = 1;
                    }
                    if (childAnchor.Count > 0)
                    {
                        offsetRel = childAnchor[0].relativeOffset;

                        // Mirror of type 1: offsets rise from -1 by 0.1 per frame until they pass
                        // -0.05, then snap to 0.
                        offsetRel = new Vector2(0, offsetRel.y + 0.1f);
                        foreach (var item in childAnchor)
                        {
                            if (offsetRel.y < -0.05f)
                            {
                                item.relativeOffset = offsetRel;
                            }
                            else
                            {
                                item.relativeOffset = new Vector2(0, 0);
                                openPanelFond = true;
                            }
                        }
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Per-frame reverse of ShowPanel. It acts only on panels that are currently visible, so
    /// calling it every frame for hidden panels is harmless.
    /// </summary>
    public void HidePanel(int fadeType, UIPanel targetPanel)
    {
        switch (fadeType)
        {
            case 0: //Скрытие в центре экрана
                if (targetPanel.alpha > 0.5f)
                {
                    Vector3 scalePan = targetPanel.gameObject.transform.localScale;
                    scalePan = new Vector3(scalePan.x - 0.05f, scalePan.y - 0.05f, 1);
                    // Shrinks 0.05 per frame and hides the panel once the next scale would fall to
                    // 0.05 or less.
                    if (scalePan.x > 0.05)
                        targetPanel.gameObject.transform.localScale = scalePan;
                    else
                    {
                        targetPanel.alpha = 0;
                        openPanelFond = false;
                    }
                }
                break;
            case 1: //Выкатывание панелей сверху
                // The shared anchor list must still belong to this panel, because ShowPanel filled
                // it for the panel being shown.
                if (targetPanel.alpha > 0.5 && childAnchor.Count > 0)
                {

                    Vector2 offsetRel;
                    offsetRel = childAnchor[0].relativeOffset;
                    offsetRel = new Vector2(0, offsetRel.y + 0.1f);

                    foreach (var item in childAnchor)
                    {
                        if (offsetRel.y < 0.95f)
                        {
                             item.relativeOffset = offsetRel;
                        }
                        else
                        {
                            item.relativeOffset = new Vector2(0, 1);
                            targetPanel.alpha = 0;
                        }
                    }
                    // Only after the slide ends is the list emptied and openPanelFond cleared, so
                    // the next panel can collect its own anchors.
                    if (targetPanel.alpha == 0)
                    {
                        childAnchor.Clear();
                        openPanelFond = false;
                    }
                }
                break;
            case 2: //перемещаем вниз + прозрачность
                if (targetPanel.alpha > 0.5 && childAnchor.Count > 0)
                {
                    Vector2 offsetRel;

                    offsetRel = childAnchor[0].relativeOffset;
                    offsetRel = new Vector2(0, offsetRel.y - 0.1f);
                    foreach (var item in childAnchor)
                    {
                        if (offsetRel.y > -0.95f)
                        {
                             item.relativeOffset = offsetRel;
                        }
                        else
                        {
                            item.relativeOffset = new Vector2(0, -1);
                            targetPanel.alpha = 0;
                        }
                    }
                    if (targetPanel.alpha == 0)
                    {
                        childAnchor.Clear();
                        openPanelFond = false;
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Runs swipes, then button enabling from the animator state, the recording timeout and the
    /// room delay, then panel visibility from curentRoom. It finishes by refreshing the indicators.
    /// </summary>
    void Update()
    {
        if (!TrainerScript.thisScr.training)
            SwipeRoom();

        // Bed button re-enable: asleep and not waking, or idle and not heading to bed.
        if ((playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("sleeping") && !isGoUp) ||
            (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle2") && !isGoBed))
        {
            slaveBtns[0].isEnabled = true;
        }

        // After a wake-up reaches idle2, the buttons disabled for sleep come back once.
        if (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle2") && isWakeStart)
        {
            isWakeStart = false;
            for (int i = 1; i <= 3; i++)
            {
                slaveBtns[i].isEnabled = true;
            }

            slaveBtns[6].isEnabled = true;
        }

        // Once the animator has reached the target state, the guard flags are cleared so the
        // condition above can re-enable the bed button later.
        if (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("wake_up") && isGoUp)
        {
            isGoUp = false;
        }
        if (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("go_to_sleep") && isGoBed)
        {
            isGoBed = false;
        }

        if (!TrainerScript.thisScr.training)
        {
            // In the bathroom, slaveBtns 2, 4 and 5 are disabled while go_to_toilet plays and
            // restored at idle2.
            if (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("go_to_toilet") && curentRoom == 4)
            {
                slaveBtns[4].isEnabled = false;
                slaveBtns[5].isEnabled = false;
                slaveBtns[2].isEnabled = false;
            }
            if (playerControl.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle2") && !playerControl.myAnimator.GetBool("go_to_toilet") && curentRoom == 4)
            {
                slaveBtns[4].isEnabled = true;
                slaveBtns[5].isEnabled = true;
                slaveBtns[2].isEnabled = true;
            }
        }

        if (playerProperties.myProp.isRecord)
        {
            recordTime += Time.deltaTime;
            if (recordTime > 20)
            {
                SpeechOffBtnPressNo();
            }
        }
        // Commits the move: curentRoom goes from 0 to the target room and the room panels switch.
        if (waitingChengeRoom)
        {
            delayChengeRoom += Time.deltaTime;
          
            if (delayChengeRoom > waitForChengeRoom)
            {
                waitingChengeRoom = false;
                curentRoom = preSelectRoom;

            }
        }


        // The arrows only show in base rooms 1 to 4, so they vanish during a move (0) and under
        // any overlay.
        if (!openPanelFond)
        {
            if (curentRoom == 1 | curentRoom == 2 | curentRoom == 3 | curentRoom == 4)
            {
                leftRightPanel.alpha = 1;
            }
            else
            {
                leftRightPanel.alpha = 0;
            }

            // The labels panel is hidden under the shop, status, warning, mini game, wardrobe and
            // accessory layers.
            if ((curentRoom > 100 & curentRoom < 20000) | (curentRoom > 20000 & curentRoom < 21000) | (curentRoom > 23000 & curentRoom < 24000)
                | curentRoom == 11 | curentRoom == 12 | curentRoom == 22 | curentRoom == 222 | curentRoom == 112)
            {
                labelPanel.alpha = 0;
            }
            else
            {
				labelPanel.alpha = 1;
            }}
            // This close-button check sits outside the openPanelFond guard, so it updates every
            // frame.
            if ((curentRoom > 100 & curentRoom < 20000) | (curentRoom > 23000 & curentRoom < 24000) | (curentRoom == 11) | (curentRoom == 12) | 
            (curentRoom == 22) | (curentRoom == 221) | (curentRoom == 222) | (curentRoom == 223) | (curentRoom == 112) | (curentRoom == 13) | (curentRoom == 23))
        {
            closeBtnPanel.alpha = 1;
        }
        else
        {
            closeBtnPanel.alpha = 0;
        }



        // Exactly one base room panel is visible when curentRoom is 1 to 4, and none otherwise.
        if (!openPanelFond)
        {
            if (curentRoom == 1)
            {
                gameRoom.alpha = 1;
            }
            else
            {
                gameRoom.alpha = 0;
            }

            if (curentRoom == 2)
            {
                bedRoom.alpha = 1;
            }
            else
            {
                bedRoom.alpha = 0;
            }

            if (curentRoom == 3)
            {
                kitchen.alpha = 1;
            }
            else
            {
                kitchen.alpha = 0;
            }

            if (curentRoom == 4)
            {
                bathRoom.alpha = 1;
            }
            else
            {
                bathRoom.alpha = 0;
            }

            // The first frame at 13 makes the food panel visible; the next frame fills its prices,
            // once per component lifetime.
            if (curentRoom == 13)
            {
                if (food.alpha != 1)
                {
                    food.alpha = 1;

                }
                else
                {
                    if (!foodLabs)
                    {
                        zapolnFoodPropLabs();
                        foodLabs = true;
                    }
                }

            }
            else
            {
                food.alpha = 0;
            }

            if (curentRoom == 23)
            {
                if (drink.alpha != 1)
                {
                    drink.alpha = 1;
                }
                else
                {
                    if (!drinkLabs)
                    {
                        zapolnDrinkPropLabs();
                        drinkLabs = true;
                    }
                }

            }
            else
            {
                drink.alpha = 0;
            }
        }

        // Level-up and warning scale in at the centre for their 1000-wide ranges; every other
        // value scales them out.
        if ( curentRoom >= 20000 &  curentRoom < 21000)
        {
            ShowPanel(0, levelUpPanel);
        }
        else
        {
            HidePanel(0, levelUpPanel);
        }
        if ( curentRoom >= 21000 &  curentRoom < 22000)
        {
            ShowPanel(0, warningPanel);
        }
        else
        {
            HidePanel(0, warningPanel);
        }

        // Each sliding panel is shown for its own value and hidden otherwise. Because they share
        // one anchor list, a new one cannot slide in until the previous one finishes sliding out.
        if ( curentRoom > 1000 &  curentRoom < 10000)
        {
            ShowPanel(1, shop);
        }
        else
        {
            HidePanel(1, shop);
        }


        if (curentRoom == 11)
        {
            ShowPanel(1, miniGameRoom);
        }
        else
        {
            HidePanel(1, miniGameRoom);	
        }
            
        if (curentRoom == 12)
        {
            ShowPanel(1, wardrobe);    
        }
        else
        {
            HidePanel(1, wardrobe); 
        }

        if (curentRoom == 22)
        {
            ShowPanel(1, selectAccessor);
        }
        else
        {
            HidePanel(1, selectAccessor);    
        }

        if (curentRoom > 220 && curentRoom < 224)
        {
            ShowPanel(2, newWardrobe);            
        }
        else
        {
            HidePanel(2, newWardrobe);            
        }

        if (curentRoom == 112)
        {
            ShowPanel(1, buyPlace);

        }
        else
        {
            HidePanel(1, buyPlace);
        }

        if (curentRoom > 23000 & curentRoom < 24000)
        {
            ShowPanel(1, statusPanel);
        }
        else
        {
            HidePanel(1, statusPanel);
        }

        zapolnIndicators();
		}
		
		/// <summary>
		/// Updates the coin label and level text, chooses which indicator flashes, and sets each
		/// slider to current value over that level's cap. For example, 30 experience against a cap
		/// of 120 gives 0.25.
		/// </summary>
		private void zapolnIndicators()
		{

			coinLabel.text = playerProperties.myProp.kolMonet.ToString();
			
			// The first matching state wins. Flashes are cleared only in the final branch, when
			// nothing is going on.
			if (playerProperties.myProp.isSleeping) {
				indTonus.flash = true;
			} else if (playerProperties.myProp.isPlayingGame || playerProperties.myProp.isPlayingBall) {
				indRadost.flash = true;
			} else if (playerProperties.myProp.isFoodClick) {
				indGolod.flash = true;
				int add_sitost = foodController.thisScript.foodSitostPtArray [selFoodNumb];
			} else if (playerProperties.myProp.isDrinkClick) {
				// Drinks 0 to 3 flash tonus, drink 4 flashes joy, and drink 5 flashes nothing.
				switch (selDrinkNumb) {
				case 0:
				case 1:
				case 2:
				case 3:
					indTonus.flash = true;
					break;
				case 4:
					indRadost.flash = true;
					break;
				case 5:
					break;
				}
			
			} else {
				indGolod.flash = false;
				indRadost.flash = false;
				indTonus.flash = false;
				labelMain.text = playerProperties.myProp.myLevel.ToString ();
				indMain.prwValue = 0;
			}
			
			labelMain.text = playerProperties.myProp.myLevel.ToString ();
			
			// All caps are indexed by myLevel - 1, so myLevel must be between 1 and the array
			// lengths.
			indMain.sliderValue = (float)playerProperties.myProp.myOpit / (float)playerProperties.myProp.opitPtInLevArray [playerProperties.myProp.myLevel - 1];
			indRadost.sliderValue = playerProperties.myProp.radost / playerProperties.myProp.radostPtInLevArr [playerProperties.myProp.myLevel - 1];
			indGolod.sliderValue = playerProperties.myProp.sitost / playerProperties.myProp.sitostPtInLevArr [playerProperties.myProp.myLevel - 1];
			indTonus.sliderValue = playerProperties.myProp.tonus / playerProperties.myProp.tonusPtInLevArr [playerProperties.myProp.myLevel - 1];
	}

	#region Area selecting for accessors

	
	/// <summary>
	/// Recursively puts txt on every descendant renderer of obj (not on obj itself). Any child
	/// listed in stopObjs is skipped together with its whole subtree. The texture is switched to
	/// point filtering first.
	/// </summary>
	public void SetTexturePreview(GameObject obj, Texture txt, GameObject[] stopObjs)
	{
		txt.filterMode = FilterMode.Point;
		
		foreach (Transform child in obj.transform)
		{
			bool skipObj = false;
			
			foreach (GameObject item in stopObjs)
			{
				if (child.gameObject.Equals (item))
				{
					skipObj = true;
					break;
				}
			}
			
			if (skipObj)
				continue;
			
			// Objects with several materials get the texture on each one.
			if (child.gameObject.renderer && child.gameObject.renderer.material) {
				if (child.gameObject.renderer.materials.Length > 1) {
					foreach (var m in child.gameObject.renderer.materials) {
						m.mainTexture = txt;
					}	
				} else {
						child.gameObject.renderer.material.mainTexture = txt;
				}
			}
	     
			skipObj = false;
			
			foreach (GameObject item in stopObjs)
			{
				if (child.gameObject.Equals (item))
				{
					skipObj = true;
					break;
				}
			}
			
			// Recursion happens only for children not in stopObjs.
			if (!skipObj)
				SetTexturePreview (child.gameObject, txt, stopObjs);
		}
	}
	#endregion
	#region [Demo room]

	/// <summary>
	/// The A key starts a capture of the overview camera's render texture.
	/// </summary>
	void LateUpdate(){ 
		
		if(Input.GetKeyDown("a")){
			StartCoroutine(TakeScreenShot()); 
		}
	}


	/// <summary>
	/// Builds names like screen_100x100_&lt;timestamp&gt;.png from the given numbers and the local
	/// time. The numbers are labels only; they do not resize anything.
	/// </summary>
	string fileName(int width, int height)
	{
		return string . Format (
		                        "screen_{0}x{1}_{2}.png",
		                        width, height,
		                        System . DateTime . Now . ToString ( "yyyy-MM-dd_HH-mm-ss" )
				);
	}


	/// <summary>
	/// ReadPixels copies from whatever render texture is active, so rt is made active for the read
	/// and the previous one is restored afterwards.
	/// </summary>
	Texture2D GetRTPixels(RenderTexture rt)
	{
		// Remember currently active render texture
		RenderTexture currentActiveRT = RenderTexture.active;
		// Set the supplied render texture as active
		RenderTexture.active = rt;

		Texture2D tex = new Texture2D(rt.width, rt.height);

		tex.ReadPixels(new Rect(0,0, tex.width, tex.height), 0, 0);
		RenderTexture.active = currentActiveRT;

		return tex;
	}

	public string path = string.Empty;
	/// <summary>
	/// Waits for the end of the frame so rendering is finished, then encodes the camera's target
	/// texture as PNG into the Snapshots folder under persistentDataPath. The camera needs a target
	/// texture, and path keeps the last file written.
	/// </summary>
	public IEnumerator TakeScreenShot()
	{
		yield return new WaitForEndOfFrame();
		Camera camOV = OVcamera.camera;
		var bytes = GetRTPixels(camOV.targetTexture).EncodeToPNG();

		var filename = fileName(100, 100);
		System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/Snapshots");
		path = Application.persistentDataPath + "/Snapshots/" + filename;
		System.IO.File.WriteAllBytes(path, bytes);
	
	}

	#endregion
}
