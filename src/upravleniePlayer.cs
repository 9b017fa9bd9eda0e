using UnityEngine;

/// <summary>
/// The pet ("OurPlayer"): moves between the four rooms, eats, drinks, washes, plays ball, sleeps,
/// goes to the toilet, grows up with its level, and shows in its bubble what it wants.
/// </summary>
public class upravleniePlayer : MonoBehaviour {

	public static upravleniePlayer thisScr;

	public Animator myAnimator;
	/// <summary>
	/// Parts that keep their own texture when the skin is put on (accessory points).
	/// </summary>
	public GameObject[] stopObjs;
	/// <summary>
	/// The room the pet is in, 0..3.
	/// </summary>
	public int nomKom;
	public GameObject currentFood, currentDrink;

	public GameObject[] particlePrefabs;
	public GameObject ballPrefab;
	/// <summary>
	/// The pet's model for levels 1-4, 5-9 and 10 and up.
	/// </summary>
	public GameObject[] models;
	public doorScript toiletDoor;
	public float timeMovePlayer = 1f;
	public float timeEat = 2f;
	public float timeInToilet = 3f;
	/// <summary>
	/// Seconds after the last toilet visit until the pet wants to go again.
	/// </summary>
	public double timeToiletLimit = 3600;
	/// <summary>
	/// Seconds without any action until the bubble shows what the pet wants.
	/// </summary>
	public double timeBezdeistvLimit = 15;

	private GameObject brush, brushCollider, ball;

	void Awake () {
		thisScr = this;
	}

	void Start () {
		// GUIcontroller.Start has set the restored room: the rooms stand 4.2 apart from room 1's place.
		transform.position = new Vector3(transform.position.x + nomKom * 4.2f, transform.position.y, transform.position.z);
		myAnimator.SetBool("sleep", playerProperties.myProp.isSleeping);
		vzroslenie();
		DirtInit();
	}

	void Update () {
		playerProperties props = playerProperties.myProp;
		if (props.timeToilet > timeToiletLimit && !props.isWantToilet)
		{
			props.isWantToilet = true;
			myAnimator.SetBool("want_toilet", true);
		}
		if (props.timeBezdeistv > timeBezdeistvLimit)
		{
			CloudController.ShowDesire(lowestNeed());
			props.setTimeBezdZero();
		}
		if (props.isVerySad && (props.radost > 0 || props.tonus > 0 || props.sitost > 0))
		{
			props.isVerySad = false;
			myAnimator.SetBool("very_sad", false);
		}
	}

	/// <summary>
	/// 1 shower, 2 game, 3 food or 4 sleep: the need that is lowest against this level's maximum
	/// (cleanliness is 100 less the mean dirt).
	/// </summary>
	int lowestNeed()
	{
		playerProperties props = playerProperties.myProp;
		int lev = props.myLevel - 1;
		float dirt = 0;
		for (int i = 0; i < props.dirtyArray.Length; i++)
		{
			dirt += props.dirtyArray[i];
		}
		float[] needs = {
			1f - dirt / props.dirtyArray.Length / 100f,
			props.radost / props.radostPtInLevArr[lev],
			props.sitost / props.sitostPtInLevArr[lev],
			props.tonus / props.tonusPtInLevArr[lev] };
		int lowest = 0;
		for (int i = 1; i < needs.Length; i++)
		{
			if (needs[i] < needs[lowest])
				lowest = i;
		}
		return lowest + 1;
	}

	public void movePlayerLeft()
	{
		nomKom--;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x - 4.2f, transform.position.y, transform.position.z), "time", timeMovePlayer, "delay", 0.0, "easeType", "easeOutExpo"));
		enderCamera.thisScript.moveCameraLeft();
	}

	public void movePlayerRight()
	{
		nomKom++;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x + 4.2f, transform.position.y, transform.position.z), "time", timeMovePlayer, "delay", 0.0, "easeType", "easeOutExpo"));
		enderCamera.thisScript.moveCameraRight();
	}

	public void vklParticle(int n)
	{
		Instantiate(particlePrefabs[n], transform.position, Quaternion.identity);
	}

	void pay(int price)
	{
		playerProperties.myProp.kolMonet -= price;
		Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();
	}

	/// <summary>
	/// The food appears, is paid for and fills the pet; it is gone once eaten.
	/// </summary>
	public void createFood(int n)
	{
		currentFood = (GameObject)Instantiate(foodController.thisScript.foodPrefabs[n], transform.position, Quaternion.identity);
		pay(foodController.thisScript.foodPriceArray[n]);
		playerProperties.myProp.sitost += foodController.thisScript.foodSitostPtArray[n];
		myAnimator.SetBool("eat", true);
		Destroy(currentFood, timeEat);
		Invoke("stopEat", timeEat);
	}

	/// <summary>
	/// Drinks 0..3 give energy, drink 4 joy and drink 5 a level.
	/// </summary>
	public void createDrink(int n)
	{
		currentDrink = (GameObject)Instantiate(foodController.thisScript.drinkPrefabs[n], transform.position, Quaternion.identity);
		pay(foodController.thisScript.drinkPriceArray[n]);
		playerProperties props = playerProperties.myProp;
		if (n <= 3)
		{
			props.tonus += foodController.thisScript.drinkPropertyArray[n];
		}
		else if (n == 4)
		{
			props.radost += foodController.thisScript.drinkPropertyArray[n];
		}
		else if (props.myOpit < props.opitPtInLevArray[props.myLevel - 1])
		{
			props.myOpit = props.opitPtInLevArray[props.myLevel - 1];
		}
		myAnimator.SetBool("eat", true);
		Destroy(currentDrink, timeEat);
		Invoke("stopEat", timeEat);
	}

	void stopEat()
	{
		myAnimator.SetBool("eat", false);
	}

	/// <summary>
	/// Called on press and on release of the shower button: the first call makes the brush, the
	/// next removes it.
	/// </summary>
	public void createShowerBrush()
	{
		if (brush == null)
		{
			brush = (GameObject)Instantiate(foodController.thisScript.brushPrefab, transform.position, Quaternion.identity);
			brushCollider = (GameObject)Instantiate(foodController.thisScript.brushColliderPrefab, transform.position, Quaternion.identity);
			playerProperties.myProp.isWash = true;
		}
		else
		{
			Destroy(brush);
			Destroy(brushCollider);
			brush = null;
			brushCollider = null;
			playerProperties.myProp.isWash = false;
		}
	}

	public void playBall()
	{
		if (ball == null)
		{
			ball = (GameObject)Instantiate(ballPrefab, transform.position + new Vector3(0f, 1f, -2f), Quaternion.identity);
		}
	}

	public void setAnimBall()
	{
		myAnimator.SetBool("ball", true);
	}

	public void setAnimBallHead()
	{
		setAnimBallHit("ball_head");
	}

	public void setAnimBallBody()
	{
		setAnimBallHit("ball_body");
	}

	public void setAnimBallLegs()
	{
		setAnimBallHit("ball_legs");
	}

	void setAnimBallHit(string hit)
	{
		myAnimator.SetBool("ball_head", hit == "ball_head");
		myAnimator.SetBool("ball_body", hit == "ball_body");
		myAnimator.SetBool("ball_legs", hit == "ball_legs");
	}

	public void stopAnimBall()
	{
		myAnimator.SetBool("ball", false);
		setAnimBallHit(string.Empty);
	}

	/// <summary>
	/// The refusal: the pet wants the toilet (wantToilet) or is too tired; with showDesire the
	/// bubble shows what it wants instead.
	/// </summary>
	public void setAnimNo(bool wantToilet, bool showDesire)
	{
		myAnimator.SetBool("no", true);
		Invoke("stopAnimNo", 1f);
		if (showDesire)
		{
			CloudController.ShowDesire(wantToilet ? 1 : 4);
		}
	}

	void stopAnimNo()
	{
		myAnimator.SetBool("no", false);
	}

	public void makeSleep()
	{
		setSleep(true);
	}

	public void wakeUp()
	{
		setSleep(false);
	}

	void setSleep(bool sleep)
	{
		playerProperties.myProp.isSleeping = sleep;
		playerProperties.myProp.otklLookTarger = sleep;
		Save.SaveBool(settings.keyIsSleeping, sleep);
		myAnimator.SetBool("sleep", sleep);
	}

	public void makeVerySad()
	{
		playerProperties.myProp.isVerySad = true;
		myAnimator.SetBool("very_sad", true);
	}

	public void goToilet()
	{
		playerProperties props = playerProperties.myProp;
		if (props.isWantToilet)
		{
			myAnimator.SetBool("go_to_toilet", true);
			toiletDoor.goIn();
			props.timeToilet = 0;
			Save.SaveFloat(settings.keyTimeToilet, 0f);
			props.isWantToilet = false;
			myAnimator.SetBool("want_toilet", false);
			Invoke("outToilet", timeInToilet);
		}
	}

	void outToilet()
	{
		toiletDoor.goOut();
		myAnimator.SetBool("go_to_toilet", false);
	}

	/// <summary>
	/// Shows the model for the pet's age: levels 1-4, 5-9, 10 and up.
	/// </summary>
	public void vzroslenie()
	{
		int lev = playerProperties.myProp.myLevel;
		int age = lev < 5 ? 0 : (lev < 10 ? 1 : 2);
		for (int i = 0; i < models.Length; i++)
		{
			models[i].SetActive(i == age);
		}
	}

	/// <summary>
	/// Puts the pet's current skin on it, a bundled skin or else a user's one.
	/// </summary>
	public void DirtInit()
	{
		string skinName = playerProperties.myProp.skinName;
		Texture skin = SkinsManager.TextureForName("basic/" + skinName);
		if (skin == null)
			skin = SkinsManager.TextureForName("userSkins/" + skinName);
		if (skin != null)
			GUIcontroller.thisScript.SetTexturePreview(gameObject, skin, stopObjs);
	}
}
