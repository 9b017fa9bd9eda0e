/*
 * Runs a one-round rocket climb. Start looks up the UI, shows the start speed, begins a one-second
 * countdown, places coins up the track and starts a jumping TAP label. While the countdown runs,
 * each new touch adds speed. When it ends, showGo 1.5 s later sets isPolet. From then on
 * FixedUpdate lifts the rocket by its speed, steers it with device tilt and lets the speed decay.
 * When the speed falls below 1, gameOver shows the height, keeps the best height and pays coins
 * and radost by distance. Coin hits and the restart button reach this instance through thisScript.
 */
using UnityEngine;

public class rocketBoyController : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake so the coin trigger and the restart button can call this instance.
	/// </summary>
	public static rocketBoyController thisScript;
	
	public GameObject rocketBoy;
	public GameObject [] coinsPrefabs;
	public int addSpeedForTouch;
	public int startSpeed;
	public int addSpeedForCoin;
	
	// UI
	public UILabel labOtschet;
	public UILabel labOurSpeed;
	public UILabel labResult;
	public UILabel labMaxHight;
	public UILabel labInfo;
	public UILabel labTap;
	public UILabel labYourRew;
	public UIPanel resultPanel;
	public UIPanel socialPanel;
	
	public int distanceForCoins;
	public int kolCoinsForDist;
	public int radostForDistance;

	bool isPolet;
	/// <summary>
	/// True only during the countdown; while set, each new touch adds addSpeedForTouch.
	/// </summary>
	bool isNaborSkorosti = true;
	int maxOtschet = 5;
	int tekOtschet;
	float ourSpeed;
	float maxX = 3f;
	
	float moveTapTime = 0.4f;
	
	void Awake()
	{
		thisScript = this;
	}

	void Start () {
		
		// UI controls
		labOtschet = GameObject.Find ("labOtschet").GetComponent <UILabel>();
		labOurSpeed = GameObject.Find ("labSpeed").GetComponent <UILabel>();
		labResult = GameObject.Find ("labResult").GetComponent <UILabel>();
		labMaxHight = GameObject.Find ("labMaxHight").GetComponent <UILabel>();
		labInfo = GameObject.Find ("labInfo").GetComponent <UILabel>();
		labTap = GameObject.Find ("labTap").GetComponent <UILabel>();
		labYourRew = GameObject.Find ("labYourRew").GetComponent <UILabel>();
		resultPanel = GameObject.Find ("resultPanel").GetComponent <UIPanel>();
		socialPanel = GameObject.Find ("socialPanel").GetComponent <UIPanel>();
		resultPanel.alpha = 0;
		socialPanel.alpha = 0;
		
		
		
		ourSpeed = startSpeed;
		otobrSpeed();
		
		tekOtschet = maxOtschet;
		// obrOtschet first runs after one second, then every second until it cancels itself.
		InvokeRepeating ("obrOtschet", 1.0f, 1.0f);
		
		// создаем монетки
		createCoins ();
		
		// анимируем слово ТАП
		Invoke ("moveLabTap", 1);
	}
	
	void moveLabTap ()
	{
		labTap.text = "TAP";
		float xTap = 0;
		float yTap = 0;
		
		// Alternates the label between two x bands so every call makes it jump: from x -6.6 or
		// more it goes to -7.4..-7.0, otherwise to -6.6..-6.1.
		if (labTap.transform.position.x >= -6.6)
		{
			xTap = Random.Range (-7.4f, -7.0f);
		}
		else
		{
			xTap = Random.Range (-6.6f, -6.1f);
		}
		yTap = Random.Range (-0.4f, 0.4f);
		
		labTap.transform.position = new Vector3(xTap, yTap, labTap.transform.position.z);
		
		// Each call shortens the next delay by 0.015 s, so the jumps speed up: 0.4, 0.385, 0.37 s
		// and so on.
		moveTapTime -= 0.015f;
		Invoke ("moveLabTap", moveTapTime);
	}

	void createCoins()
	{
		// Twenty coins are placed in a column, the first at y 8 and each next one 10 to 14 units
		// higher.
		int coinPointY = 8;
		
		int kol = 0;
		int tmpRand = 0;
		
		// creating coins
		for (int i = 0; i < 20; i++)
		{
			// Re-rolls until the index differs from the previous prefab, so no prefab appears
			// twice in a row; kol starts at 0, so the first coin is never prefab 0.
			while (tmpRand == kol)
			{
				tmpRand = Random.Range (0, coinsPrefabs.Length);
			}
			kol = tmpRand;
			GameObject tmp = Instantiate (coinsPrefabs[tmpRand], 
			             new Vector3(0, coinPointY, 0), Quaternion.identity) as GameObject;
			
			coinPointY += Random.Range (10, 15);
		}
	}
	
	void obrOtschet()
	{
		labOtschet.text = "" + tekOtschet;
		// The value is shown before the decrement: with maxOtschet 5 the label reads 5, 4, 3, 2,
		// 1, and the call that shows 1 ends the countdown.
		tekOtschet--;
		if (tekOtschet == 0)
		{
			CancelInvoke ("obrOtschet");
			CancelInvoke ("moveLabTap");
			labTap.text = "";
			Invoke ("showGo",1.5f);
			// Taps stop adding speed here, 1.5 s before showGo starts the flight.
			isNaborSkorosti = false;
		}
		
	}
	
	void showGo()
	{
		labOtschet.transform.localScale = new Vector3(80, 80, 32);
		labOtschet.color = new Color (1,0,0, 1);
		labOtschet.text = "GO!";
		labInfo.gameObject.SetActive (false);
		zapusk ();
		Invoke ("hideGo", 1);
	}
	
	void hideGo () {
		labOtschet.text = "";
	}
	
	void zapusk()
	{
		isPolet = true;
	}
	
	void otobrSpeed()
	{
		labOurSpeed.text = "OUR SPEED: " + (int)ourSpeed;
	}
	
	void FixedUpdate()
	{
		if (isNaborSkorosti)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					ourSpeed += addSpeedForTouch;
					otobrSpeed();
				}
			}
		}
		
		if ( isPolet )
		{
			// x moves by tilt times 0.3; if that would take |x| to maxX or beyond, x snaps to
			// +maxX or -maxX on its current side. y rises by half the speed per second.
			rocketBoy.transform.position = 
				new Vector3( Mathf.Abs( rocketBoy.transform.position.x + Input.acceleration.x * 0.3f ) < maxX ? rocketBoy.transform.position.x + Input.acceleration.x * 0.3f : rocketBoy.transform.position.x > 0 ? maxX : -maxX,
			            rocketBoy.transform.position.y + ourSpeed * Time.fixedDeltaTime * 0.5f, rocketBoy.transform.position.z);
			// Speed loses its own share each step: with a 0.02 s step, 100 becomes 98.
			ourSpeed -= ourSpeed * Time.fixedDeltaTime;
			// The truncation ends the flight once speed drops below 1, not only at exactly zero.
			if ( (int)ourSpeed <= 0)
			{
				ourSpeed = 0;
				isPolet = false;
				gameOver();
			}
			otobrSpeed();
		}
	}
	
	void gameOver()
	{
		resultPanel.alpha = 1;
		
		// высчитываем результат
		labResult.text = "YOUR RESULTS " + (int)rocketBoy.transform.position.y;
		
		// сохраняем результат если он максимальный
		if ((int)rocketBoy.transform.position.y > Load.LoadInt (settings.keyMaxHight))
		{
			Save.SaveInt (settings.keyMaxHight, (int)rocketBoy.transform.position.y);
		}
		
		// читаем максимальный результат
		labMaxHight.text = "max hight:  " + Load.LoadInt (settings.keyMaxHight);
		
		// награды
		int kolCoins = (int)rocketBoy.transform.position.y / distanceForCoins;
		playerProperties.myProp.kolMonet += kolCoinsForDist * kolCoins;
		Save.SaveInt (settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins ();
		
		playerProperties.myProp.radost += radostForDistance * kolCoins;
		labYourRew.text = "Your reward: " + kolCoinsForDist * kolCoins + " coins";
	}
	
	public void coinIntersect()
	{
		ourSpeed += addSpeedForCoin;
	}
	
	public void restartRocketBoy()
	{
		// Reloading the scene starts a new round with fresh state and countdown.
		Application.LoadLevel ("RocketBoyGame");
	}	
}
