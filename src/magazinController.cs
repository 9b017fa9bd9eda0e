/*
 * Runs the in-game coin shop for either the Amazon or the Google Play store, chosen by
 * settings.targetStore. Awake finds the shop's UI children, shows the saved coin balance, disables
 * every buy button and subscribes to the chosen store's events. The store's product-list reply
 * then decides which of the five buttons become active. A purchase starts in buyProductWithID,
 * which raises the shared ActivityIndicator flag and a blocking collider; the store's success
 * callback maps the SKU to its index in kolCoinsArray, adds those coins, saves them and shows a
 * timed message. Update hides that message and re-evaluates the buttons whenever the indicator
 * flag changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class magazinController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awoken instance, so other scripts can reach the shop
	/// without a lookup.
	/// </summary>
	public static magazinController thisScript;
	/// <summary>
	/// True when the store's reply listed at least one of the five SKUs; Update only toggles
	/// buttons while it is true.
	/// </summary>
	private bool internetEnabled = false;
	/// <summary>
	/// Last ActivityIndicator state seen by Update, so buttons are switched only when the flag
	/// changes rather than every frame.
	/// </summary>
	private bool predSostoinieIndicatora = false;
	/// <summary>
	/// Seconds the success message stays visible, counted from tekRealTime.
	/// </summary>
	private float timerOtklMessag = 0;
	private float tekRealTime = 0;
	private int ind10 = 0;
	private int ind65 = 0;
	private int ind150 = 0;
	private int ind4 = 0;
	private int ind5 = 0;
	public GameObject messagUspeshPokupka;
	public GameObject labelConnection;
	/// <summary>
	/// Its active state mirrors ActivityIndicator.activEnabled, so it is shown while a store
	/// request is pending.
	/// </summary>
	public GameObject colliderFonMagaz;

	/// <summary>
	/// Coins granted per pack, indexed like skus, so entry i pays for skus[i]; Start and
	/// addCoinsAndr read indices 0 to 4, so it needs at least five entries.
	/// </summary>
	public int[] kolCoinsArray;
    
	//__________GooglePlay
	public static string keyBuy1Coins = "1000cs"; //1$ test
	public static string keyBuy2Coins = "2000cs"; //1.99$
	public static string keyBuy3Coins = "4000cs"; //2.99$
	public static string keyBuy4Coins = "8000cs"; //3.99$
	public static string keyBuy5Coins = "10000cs"; //4.99$

	
	public static string keyBuy1CoinsAndr = "1000coins"; //1$ test
	public static string keyBuy2CoinsAndr = "2000coins"; //1.99$
	public static string keyBuy3CoinsAndr = "4000coins"; //2.99$
	public static string keyBuy4CoinsAndr = "8000coins"; //3.99$
	public static string keyBuy5CoinsAndr = "10000coins"; //4.99$
	
	/// <summary>
	/// Static initializers run in textual order, so this array sees the keys already assigned
	/// above; its order defines the 0–4 index used by addCoinsAndr and kolCoinsArray.
	/// </summary>
	public static string[] skus = { keyBuy1CoinsAndr, keyBuy2CoinsAndr, keyBuy3CoinsAndr, keyBuy4CoinsAndr, keyBuy5CoinsAndr };
	
	public static bool billingSupported = false;
	//-------------
	
	void Start()
	{
		// Runs after Awake, which assigned these labels, and shows each pack's coin amount from
		// kolCoinsArray.
		labKolCoins1.text = string.Empty + kolCoinsArray[0];
		labKolCoins2.text = string.Empty + kolCoinsArray[1];
		labKolCoins3.text = string.Empty + kolCoinsArray[2];
		labKolCoins4.text = string.Empty + kolCoinsArray[3];
		labKolCoins5.text = string.Empty + kolCoinsArray[4];
	}
	
	void Awake()
	{
		Holoville.HOTween.HOTween.Init(false, false, true);
		thisScript = this;
		
		magazinPanel = gameObject.GetComponent<UIPanel>();

		// The buttons, greyed sprites and labels below are looked up as direct children of
		// AnchorTop; if a name is missing, FindChild returns null and the following .gameObject
		// access throws.
		GameObject obj = gameObject.transform.FindChild("AnchorTop").gameObject;
		
		butBuy1Coins = obj.transform.FindChild("butBuy1").gameObject;
		butBuy2Coins = obj.transform.FindChild("butBuy2").gameObject;
		butBuy3Coins = obj.transform.FindChild("butBuy3").gameObject;
		butBuy4Coins = obj.transform.FindChild("butBuy4").gameObject;
		butBuy5Coins = obj.transform.FindChild("butBuy5").gameObject;
		
		// Each buy button has a greyed sprite shown in its place while it cannot be used.
		butBuy1NeActiv = obj.transform.FindChild("Sprite (buy1_no)").gameObject;
		butBuy2NeActiv = obj.transform.FindChild("Sprite (buy2_no)").gameObject;
		butBuy3NeActiv = obj.transform.FindChild("Sprite (buy3_no)").gameObject;
		butBuy4NeActiv = obj.transform.FindChild("Sprite (buy4_no)").gameObject;
		butBuy5NeActiv = obj.transform.FindChild("Sprite (buy5_no)").gameObject;
		
		// The balance label is found by tag anywhere in the scene, not under AnchorTop.
		kolCoinsLab = GameObject.FindGameObjectWithTag("mainCoinLab").GetComponent<UILabel>();

		labKolCoins1 = obj.transform.FindChild("labKolCoins1").gameObject.GetComponent<UILabel>();
		labKolCoins2 = obj.transform.FindChild("labKolCoins2").gameObject.GetComponent<UILabel>();
		labKolCoins3 = obj.transform.FindChild("labKolCoins3").gameObject.GetComponent<UILabel>();
		labKolCoins4 = obj.transform.FindChild("labKolCoins4").gameObject.GetComponent<UILabel>();
		labKolCoins5 = obj.transform.FindChild("labKolCoins5").gameObject.GetComponent<UILabel>();
		
		labPrice1 = obj.transform.FindChild("labPrice1").gameObject.GetComponent<UILabel>();
		labPrice2 = obj.transform.FindChild("labPrice2").gameObject.GetComponent<UILabel>();
		labPrice3 = obj.transform.FindChild("labPrice3").gameObject.GetComponent<UILabel>();
		labPrice4 = obj.transform.FindChild("labPrice4").gameObject.GetComponent<UILabel>();
		labPrice5 = obj.transform.FindChild("labPrice5").gameObject.GetComponent<UILabel>();

		labPrice1.text = "BUY 0.99$";
		labPrice2.text = "BUY 1.99$";
		labPrice3.text = "BUY 2.99$";
		labPrice4.text = "BUY 3.99$";
		labPrice5.text = "BUY 4.99$";

		updateKolCoins();
		
		// Buttons start disabled until the store reports which products exist.
		otklAllButBuy();

		// Any store other than Amazon takes the Google path here.
		if (settings.targetStore == settings.Store.AmazonStore)
		{
			Debug.Log ("AMAZONAMAZON");
			AmazonIAPManager.itemDataRequestFinishedEvent += HandleItemDataRequestFinishedEvent;
			AmazonIAPManager.itemDataRequestFailedEvent += HandleItemDataRequestFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent += HandlePurchaseSuccessfulEvent;
			AmazonIAPManager.purchaseFailedEvent += purchaseFailedEventAmazon;
			
			// The reply arrives in HandleItemDataRequestFinishedEvent, which fills _amazonItems
			// and enables the matching buttons.
			AmazonIAP.initiateItemDataRequest (skus);
		}
		else
		{
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSuccessful;
			
			string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			// Initialisation answers through billingSupportedEvent or billingNotSupportedEvent;
			// only the former goes on to query products.
			GoogleIAB.init (key);
			
			// Enable this to get verbose logging of billing activity
			GoogleIAB.enableLogging(Debug.isDebugBuild);
		}
	}
		
	public void updateKolCoins()
	{
		// Shows the saved value, not playerProperties.myProp.kolMonet; addCoinsAndr writes both
		// before calling this.
		kolCoinsLab.text = string.Empty + Load.LoadInt(settings.keyKolCoins);
	}

	/// <summary>
	/// Enables each buy button whose SKU appears in the store's product list and shows its greyed
	/// sprite otherwise. For example, if Google returned only 1000coins and 4000coins, buttons 1
	/// and 3 are active and 2, 4 and 5 are greyed. With no match, the connection label is shown and
	/// internetEnabled is cleared.
	/// </summary>
	public void proverkaNaVozmojnostPokupki()
	{
		// Returns without changes if any UI reference is null or destroyed.
		if (butBuy1Coins == null || butBuy1NeActiv == null ||
		    butBuy2Coins == null || butBuy2NeActiv == null ||
		    butBuy3Coins == null || butBuy3NeActiv == null ||
		    butBuy4Coins == null || butBuy4NeActiv == null ||
		    butBuy5Coins == null || butBuy5NeActiv == null ||
		    labKolCoins1 == null || labPrice1 == null ||
		    labKolCoins2 == null || labPrice2 == null ||
		    labKolCoins3 == null || labPrice3 == null ||
		    labKolCoins4 == null || labPrice4 == null ||
		    labKolCoins5 == null || labPrice5 == null ||
		    messagUspeshPokupka == null || labelConnection == null)
		{
			return;
		}
		
		bool isActiv1 = false;
		bool isActiv2 = false;
		bool isActiv3 = false;
		bool isActiv4 = false;
		bool isActiv5 = false;
		
		// Store lists are matched against the Andr keys only; for a store that is neither Amazon
		// nor Google Play nothing matches.
		if (settings.targetStore == settings.Store.AmazonStore)
		{
			for (int k = 0; k < _amazonItems.Count;k++ )
			{
				if (_amazonItems[k].sku.Equals(keyBuy1CoinsAndr))
				{
					isActiv1 = true;
				}
				if (_amazonItems[k].sku.Equals(keyBuy2CoinsAndr))
				{
					isActiv2 = true;
				}
				if (_amazonItems[k].sku.Equals(keyBuy3CoinsAndr))
				{
					isActiv3 = true;
				}
				if (_amazonItems[k].sku.Equals(keyBuy4CoinsAndr))
				{
					isActiv4 = true;
				}
				if (_amazonItems[k].sku.Equals(keyBuy5CoinsAndr))
				{
					isActiv5 = true;
				}
			}
		}
		else if (settings.targetStore == settings.Store.GooglePlay)
		{
			for (int i = 0;i < _googleProducts.Count;i++ )
			{
				if (_googleProducts[i].productId.Equals(keyBuy1CoinsAndr))
				{
					isActiv1 = true;
				}
				if (_googleProducts[i].productId.Equals(keyBuy2CoinsAndr))
				{
					isActiv2 = true;
				}
				if (_googleProducts[i].productId.Equals(keyBuy3CoinsAndr))
				{
					isActiv3 = true;
				}
				if (_googleProducts[i].productId.Equals(keyBuy4CoinsAndr))
				{
					isActiv4 = true;
				}
				if (_googleProducts[i].productId.Equals(keyBuy5CoinsAndr))
				{
					isActiv5 = true;
				}
			}
		}
		#region ne naydenIapShop
		// internetEnabled is decided before the pending-request override below, so an in-flight
		// purchase does not make the shop look offline.
		if (!isActiv1 &&
		    !isActiv2 &&
		    !isActiv3 &&
		    !isActiv4 &&
		    !isActiv5)
		{
			internetEnabled = false;
			if (labelConnection != null)
			{
				labelConnection.gameObject.SetActive(true);
			}
		}
		else
		{
			internetEnabled = true;
			if (labelConnection != null)
			{
				labelConnection.gameObject.SetActive(false);
			}
		}
		#endregion
		
		// A pending purchase or restore forces every button off, so none can be pressed until the
		// flag clears.
		if (ActivityIndicator.activEnabled)
		{
			isActiv1 = false;
			isActiv2 = false;
			isActiv3 = false;
			isActiv4 = false;
			isActiv5 = false;
		}
		
		if (isActiv1)
		{
			butBuy1Coins.SetActive(true);
			butBuy1NeActiv.SetActive(false);
		}
		else
		{
			butBuy1Coins.SetActive(false);
			butBuy1NeActiv.SetActive(true);
		}
		if (isActiv2)
		{
			butBuy2Coins.SetActive(true);
			butBuy2NeActiv.SetActive(false);
		}
		else
		{
			butBuy2Coins.SetActive(false);
			butBuy2NeActiv.SetActive(true);
		}
		if (isActiv3)
		{
			butBuy3Coins.SetActive(true);
			butBuy3NeActiv.SetActive(false);
		}
		else
		{
			butBuy3Coins.SetActive(false);
			butBuy3NeActiv.SetActive(true);
		}
		if (isActiv4)
		{
			butBuy4Coins.SetActive(true);
			butBuy4NeActiv.SetActive(false);
		}
		else
		{
			butBuy4Coins.SetActive(false);
			butBuy4NeActiv.SetActive(true);
		}
		if (isActiv5)
		{
			butBuy5Coins.SetActive(true);
			butBuy5NeActiv.SetActive(false);
		}
		else
		{
			butBuy5Coins.SetActive(false);
			butBuy5NeActiv.SetActive(true);
		}
	}
	
	//показ и откл всплывающего меседжа
	private void showUspeshPokupka()
	{
		// The realtime clock keeps the 3-second display unaffected by Time.timeScale; for example,
		// a message shown at 10.0 s is hidden by Update on the first frame at or after 13.0 s.
		timerOtklMessag = 3f;
		tekRealTime = Time.realtimeSinceStartup;

		// Falls back to a tag lookup when the assigned reference is empty.
		if (messagUspeshPokupka == null)
		{
			messagUspeshPokupka = GameObject.FindGameObjectWithTag("messagUspeshPokupka") as GameObject;
		}
		if (messagUspeshPokupka != null)
		{
			messagUspeshPokupka.SetActive(true);
		}
        updateKolCoins();
		Debug.Log("show message");
	}
	
	private void hideUspeshPokupka()
	{
		if (messagUspeshPokupka == null)
			messagUspeshPokupka = GameObject.FindGameObjectWithTag("messagUspeshPokupka") as GameObject;
		if (messagUspeshPokupka != null)
			messagUspeshPokupka.SetActive(false);
	}


	/// <summary>
	/// Unsubscribes from the static store events so they stop calling into this destroyed
	/// component.
	/// </summary>
	void OnDestroy()
	{
		if (settings.targetStore == settings.Store.AmazonStore)
		{
			AmazonIAPManager.itemDataRequestFinishedEvent -= HandleItemDataRequestFinishedEvent;
			AmazonIAPManager.itemDataRequestFailedEvent -= HandleItemDataRequestFailedEvent;
			AmazonIAPManager.purchaseSuccessfulEvent -= HandlePurchaseSuccessfulEvent;
			AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEventAmazon;
		}
		else if (settings.targetStore == settings.Store.GooglePlay)
		{
			GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
			GoogleIABManager.purchaseSucceededEvent -= purchaseSuccessful;
		}
	}

    #region amazonCallbacks
	void HandleItemDataRequestFailedEvent()
	{
		Debug.Log("itemDataRequestFailedEvent");
	}


	/// <summary>
	/// Items are appended; proverkaNaVozmojnostPokupki only checks presence, so a repeated reply
	/// adds duplicates without changing which buttons show.
	/// </summary>
	void HandleItemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
		Debug.Log("itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count + ", avaiable items: " + availableItems.Count);
		
		foreach (AmazonItem item in availableItems)
		{
			_amazonItems.Add(item);
		}
        proverkaNaVozmojnostPokupki();
	}
	
	/// <summary>
	/// A failed purchase only clears the pending state; Update then sees the flag drop and
	/// re-enables the available buttons.
	/// </summary>
	void purchaseFailedEventAmazon(string reason)
	{
		Debug.Log("purchaseFailedEventAmazon: " + reason);
		ActivityIndicator.activEnabled = false;
		colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
	}
	
	/// <summary>
	/// Each SKU maps to its position in skus; for example, 4000coins credits kolCoinsArray[2]. An
	/// SKU that matches none of the five grants nothing.
	/// </summary>
	void HandlePurchaseSuccessfulEvent(AmazonReceipt receipt)
	{
		Debug.Log("amazon purchaseSuccessfulEvent: " + receipt);
		
		if (receipt.sku.Equals(keyBuy1CoinsAndr))
		{
			addCoinsAndr(0);
		}
		if (receipt.sku.Equals(keyBuy2CoinsAndr))
		{
			addCoinsAndr(1);
		}
		if (receipt.sku.Equals(keyBuy3CoinsAndr))
		{
			addCoinsAndr(2);
		}
		if (receipt.sku.Equals(keyBuy4CoinsAndr))
		{
			addCoinsAndr(3);
		}
		if (receipt.sku.Equals(keyBuy5CoinsAndr))
		{
			addCoinsAndr(4);
		}
	}
    #endregion

	#region googleCallbacks
	void billingSupportedEvent()
	{
		billingSupported = true;
		Debug.Log("billingSupportedEvent");
		// Product details come back in queryInventorySucceededEvent.
		GoogleIAB.queryInventory(skus);
	}
		
	void billingNotSupportedEvent(string error)
	{
		billingSupported = false;
		Debug.Log("billingNotSupportedEvent: " + error);
	}
		
	/// <summary>
	/// Owned purchases are queued and consumption starts, then product details are stored and the
	/// buttons refreshed. This path consumes purchases without calling addCoinsAndr.
	/// </summary>
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log("queryInventorySucceededEvent");
		Prime31.Utils.logObject(purchases);
		Prime31.Utils.logObject(skus);
		
		Debug.Log("purchases.Count=" + purchases.Count + " skus.Count=" + skus.Count);
		
		foreach (GooglePurchase ss in purchases)
		{
			_googlePurchases.Add(ss);
		}
		consumeGooglePurchases();
		
		foreach (GoogleSkuInfo ss in skus)
		{
			_googleProducts.Add(ss);
		}
        proverkaNaVozmojnostPokupki();
	}

	/// <summary>
	/// Consumes the last queued purchase and removes it. The consume success and failure callbacks
	/// call this again, so the queue drains one request at a time. For example, with three queued
	/// purchases, three consume calls run one after another, and then the empty list ends the
	/// chain.
	/// </summary>
	private void consumeGooglePurchases()
	{
		Debug.Log("consumeGooglePurchases _googlePurchases.Count=" + _googlePurchases.Count);
		if (_googlePurchases.Count > 0)
		{
			GooglePurchase purchase = _googlePurchases[_googlePurchases.Count - 1];
			GoogleIAB.consumeProduct(purchase.productId);
			// Removed before the consume result arrives, so a failed consume is not retried.
			_googlePurchases.Remove(purchase);
		}
	}
		
	void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
	}
		
	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
		
	void purchaseFailedEvent(string error)
	{
		Debug.Log("purchaseFailedEvent: " + error);
		// Same reset as the Amazon failure path: the indicator drops and the collider hides.
		ActivityIndicator.activEnabled = false;
		colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
	}
		
	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		
		consumeGooglePurchases();
	}
		
	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
		
		// Moves on to the next queued purchase even after a failure.
		consumeGooglePurchases();
	}
		
	/// <summary>
	/// Credits the coins, then consumes the product so it can be bought again; the resulting
	/// consume callback continues the queue, or stops because it is empty.
	/// </summary>
	void purchaseSuccessful(GooglePurchase purchase)
	{
		Debug.Log("our purchased product: " + purchase);
		
		if (purchase.productId.Equals(keyBuy1CoinsAndr))
		{
			addCoinsAndr(0);
			
			GoogleIAB.consumeProduct(keyBuy1CoinsAndr);
		}
		if (purchase.productId.Equals(keyBuy2CoinsAndr))
		{
			addCoinsAndr(1);

			GoogleIAB.consumeProduct(keyBuy2CoinsAndr);
		}
		if (purchase.productId.Equals(keyBuy3CoinsAndr))
		{
			addCoinsAndr(2);

			GoogleIAB.consumeProduct(keyBuy3CoinsAndr);
		}
		if (purchase.productId.Equals(keyBuy4CoinsAndr))
		{
			addCoinsAndr(3);

			GoogleIAB.consumeProduct(keyBuy4CoinsAndr);
		}
		if (purchase.productId.Equals(keyBuy5CoinsAndr))
		{
			addCoinsAndr(4);
			
			GoogleIAB.consumeProduct(keyBuy5CoinsAndr);
		}
	}
    #endregion

	/// <summary>
	/// Adds kolCoinsArray[keyNom] to the in-memory balance, saves it, ends the pending state and
	/// shows the success message. For example, a balance of 500 with kolCoinsArray[1] = 2000 gives
	/// 2500, both in playerProperties and in storage. A keyNom outside kolCoinsArray's range throws
	/// before the balance changes.
	/// </summary>
	void addCoinsAndr(int keyNom)
	{
		int coins = playerProperties.myProp.kolMonet;

		Debug.Log("buy keyNom=" + keyNom);
		
		int kolPokData = kolCoinsArray[keyNom];
		coins += kolPokData;
		
		playerProperties.myProp.kolMonet = coins;
		Save.SaveInt(settings.keyKolCoins, coins);
		ActivityIndicator.activEnabled = false;
		colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
		showUspeshPokupka();
	}

	/// <summary>
	/// Sends the request to the configured store and raises the pending flag and the blocking
	/// collider; the store's success or failure callback clears them. For any other store nothing
	/// happens.
	/// </summary>
	public void buyProductWithID(string idProduct)
	{
		if (settings.targetStore == settings.Store.AmazonStore)
		{
			AmazonIAP.initiatePurchaseRequest(idProduct);
			Debug.Log("amazon try purchase product " + idProduct);
			ActivityIndicator.activEnabled = true;
			colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
		}
		else if (settings.targetStore == settings.Store.GooglePlay)
		{
			GoogleIAB.purchaseProduct(idProduct);
			Debug.Log("android try purchase product " + idProduct);
			ActivityIndicator.activEnabled = true;
			colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
		}
	}

	void Update()
	{
		//контроль показа уведомления о пополнении
		if (messagUspeshPokupka.activeSelf)
		{
			if (tekRealTime + timerOtklMessag <= Time.realtimeSinceStartup)
			{
				hideUspeshPokupka();
			}
		}

		// Button states are only managed while the panel is more than half visible; a flag change
		// made while it was hidden is acted on once it reappears, because predSostoinieIndicatora
		// still holds the last state seen.
		if (magazinPanel.alpha <= 0.5f)
		{
			return;
		}

		// Without any known product, the buttons stay as proverkaNaVozmojnostPokupki left them.
		if (internetEnabled)
		{
			if (ActivityIndicator.activEnabled)
			{
				if (!predSostoinieIndicatora)
				{
					predSostoinieIndicatora = true;
					otklAllButBuy();
				}
			}
			else
			{
				if (predSostoinieIndicatora)
				{
					predSostoinieIndicatora = false;

					proverkaNaVozmojnostPokupki();
				}
			}
		}
	}

	/// <summary>
	/// Greys out all five packs; used at startup and whenever a request becomes pending.
	/// </summary>
	private void otklAllButBuy()
	{
		butBuy1Coins.SetActive(false);
		butBuy2Coins.SetActive(false);
		butBuy3Coins.SetActive(false);
		butBuy4Coins.SetActive(false);
		butBuy5Coins.SetActive(false);
		butBuy1NeActiv.SetActive(true);
		butBuy2NeActiv.SetActive(true);
		butBuy3NeActiv.SetActive(true);
		butBuy4NeActiv.SetActive(true);
		butBuy5NeActiv.SetActive(true);
	}

	#region vostanovleniePokupok
	/// <summary>
	/// Only raises the pending state; restoreTransactionsFailed or restoreTransactionsFinished
	/// lower it again.
	/// </summary>
	public void vostanovleniePokupok()
	{
		ActivityIndicator.activEnabled = true;
		colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
		Debug.Log ("vostanovleniePokupok colliderFonMagaz true");
	}
	
	public void restoreTransactionsFailed(string error)
	{
		Debug.Log("restoreTransactionsFailed with error=" + error);
		ActivityIndicator.activEnabled = false;
		colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
		Debug.Log ("restoreTransactionsFailed colliderFonMagaz false");
	}
	
	public void restoreTransactionsFinished()
	{
		Debug.Log("restoreTransactionsFinished");
		ActivityIndicator.activEnabled = false;
		colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
		Debug.Log ("restoreTransactionsFinished colliderFonMagaz false");
	}
	
	/// <summary>
	/// Clears the pending flag and hides the blocking collider.
	/// </summary>
	void otklIndicator()
	{
		Debug.Log("time is out");
		colliderFonMagaz.SetActive (false);
		ActivityIndicator.activEnabled = false;
		colliderFonMagaz.SetActive (ActivityIndicator.activEnabled);
	}
	#endregion

	#region publik vars
	/// <summary>
	/// Filled only by the store callbacks and read by proverkaNaVozmojnostPokupki.
	/// </summary>
	private List<AmazonItem> _amazonItems = new List<AmazonItem>();
	
	private List<GoogleSkuInfo> _googleProducts = new List<GoogleSkuInfo>();
	/// <summary>
	/// Queue of owned purchases waiting to be consumed by consumeGooglePurchases.
	/// </summary>
	private List<GooglePurchase> _googlePurchases = new List<GooglePurchase>();
	
	private UIPanel magazinPanel;

	private GameObject butBuy1Coins;
	private GameObject butBuy2Coins;
	private GameObject butBuy3Coins;
	private GameObject butBuy4Coins;
	private GameObject butBuy5Coins;

	private GameObject butBuy1NeActiv;
	private GameObject butBuy2NeActiv;
	private GameObject butBuy3NeActiv;
	private GameObject butBuy4NeActiv;
	private GameObject butBuy5NeActiv;

	private UILabel kolCoinsLab;
	private UILabel labKolCoins1;
	private UILabel labKolCoins2;
	private UILabel labKolCoins3;
	private UILabel labKolCoins4;
	private UILabel labKolCoins5;

	private UILabel labPrice1;
	private UILabel labPrice2;
	private UILabel labPrice3;
	private UILabel labPrice4;
	private UILabel labPrice5;
	#endregion
}
