/*
 * Runs a ball minigame: Start marks the ball game as playing, starts the player's ball animation
 * and a moment later throws the ball with a random force. Each collision plays a sound and, for
 * head, body or leg colliders, plays a reaction and adds radost points and maybe coins. A touch on
 * the ball pushes it and restarts the timer, and FixedUpdate ends the game once gameTime passes
 * without a touch.
 */
using UnityEngine;

public class ballController : MonoBehaviour {

	public double gameTime;
	public string[] colliderNamesArray;
	public int headIntersRadostPt;
	public int bodyIntersRadostPt;
	public int legsIntersRadostPt;

	public int headIntersCoins;
	public int bodyIntersCois;
	public int legsIntersCoins;
	public int probGiveCoins;

	private double myTime;
	private upravleniePlayer uprPlayer;
	
	// Use this for initialization
	void Start () {
		playerProperties.myProp.isPlayingBall = true;
		Invoke("brosok",0.01f);
		
		uprPlayer = GameObject.Find("OurPlayer").GetComponent<upravleniePlayer>();
		uprPlayer.setAnimBall();
	}

	void brosok()
	{
		// Integer Random.Range excludes its maximum, so the push is x -15 to 14, y -20 to -6 and z
		// 10 to 14.
		rigidbody.AddForce(new Vector3(Random.Range(-15,15),Random.Range(-20,-5),Random.Range(10,15)));
	}

	void OnCollisionEnter(Collision collision)
	{
		bool isTrueCollName = false;
		// Only the first ten names are checked, so colliderNamesArray needs at least ten entries,
		// and any match picks the body sound.
		for (int i=0;i<10;i++)
		{
			if (collision.gameObject.name==colliderNamesArray[i])
			{
				isTrueCollName = true;
				break;
			}
		}

		if (isTrueCollName)
		{
			audioSettings.thisScript.playBallBodySound();
		}
		else
		{
			audioSettings.thisScript.playBallSound();
		}

		// Index 0 is the head, 1 the body and 2 to 5 the legs, while 6 to 9 only change the sound.
		if (collision.gameObject.name==colliderNamesArray[0])
		{
			uprPlayer.setAnimBallHead();
			playerProperties.myProp.radost += headIntersRadostPt;

			//выпадание монеток
			if (Random.Range(0,100)<probGiveCoins)
			{
				playerProperties.myProp.kolMonet += headIntersCoins;
				Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
				settings.updateKeychainCoins();
			}
		}
		else if (collision.gameObject.name==colliderNamesArray[1])
		{
			uprPlayer.setAnimBallBody();
			playerProperties.myProp.radost += bodyIntersRadostPt;
			
			//выпадание монеток
			if (Random.Range(0,100)<probGiveCoins)
			{
				playerProperties.myProp.kolMonet += bodyIntersCois;
				Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
				settings.updateKeychainCoins();
			}
		}
		else if (collision.gameObject.name==colliderNamesArray[2] || collision.gameObject.name==colliderNamesArray[3]
		         || collision.gameObject.name==colliderNamesArray[4] || collision.gameObject.name==colliderNamesArray[5])
		{
			uprPlayer.setAnimBallLegs();
			playerProperties.myProp.radost += legsIntersRadostPt;
			
			//выпадание монеток
			if (Random.Range(0,100)<probGiveCoins)
			{
				playerProperties.myProp.kolMonet += legsIntersCoins;
				Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
				settings.updateKeychainCoins();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount>0)
		{
			if (Input.GetTouch (0).phase == TouchPhase.Began)
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit;
				if (gameObject.collider.Raycast (ray, out hit, 100.0F))
				{
					Debug.Log("touch began ball");
					Debug.Log("hit.point"+hit.point+" position"+transform.position);
					// Points from the touch to the centre and is scaled by 100, so a touch on the
					// left side pushes the ball right.
					Vector3 forseVector = new Vector3(transform.position.x-hit.point.x,transform.position.y-hit.point.y,transform.position.z-hit.point.z);
					Debug.Log("forceVector="+forseVector);
					hit.rigidbody.AddForceAtPosition(forseVector*100,hit.point);
					myTime = 0;
				}
			}
		}	
	}

	void FixedUpdate()
	{
		myTime += Time.deltaTime;
		if (myTime>=gameTime)
		{
			myTime = gameTime;
			gameOver();
		}
	}

	void gameOver()
	{
		playerProperties.myProp.isPlayingBall = false;
		Destroy(gameObject);
		uprPlayer.stopAnimBall();
	}
}
