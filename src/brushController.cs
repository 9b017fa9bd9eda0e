using UnityEngine;


/// <summary>
/// Brushing mini-game: time spent touching each body part is summed, and a part's dirt is cleared
/// once that time reaches timeForClear.
/// </summary>
public class brushController : MonoBehaviour {

	public static brushController thisScript;

	/// <summary>
	/// Used only to count contacts; keep it in step with the switch in OnTriggerStay.
	/// </summary>
	private string[] nameCollidersArray = new string[]{"collider_head","collider_body","collider_arm_l","collider_hand_l","collider_arm_r","collider_hand_r",
	                                "collider_hip_r","collider_shin_r","collider_hip_l","collider_shin_l"};
	
	public double timeForClear = 1;
	public int porogDirtyProc;
	public int probGiveCoins;
	public int kolCoinsForClean;
	private double[] timeBrushArray;
	private upravleniePlayer playerControl;
	private bool isTriggerStay;
	private int kolPartIntersect;

	public GameObject ourBrushParticlePrefab;
	private GameObject ourBrushParticle;
	//координаты касания на экране
	Vector3 curTouchScreenPoint;
	//преобразованные мировые координаты касания (для того чтобы поставить следом за ними
	//движущуюся частицу пены
	Vector3 curTouchWorldPosition;

	// Use this for initialization
	void Start () {
		thisScript = this;
		// Slot 0 is the head, 1 the body, 2 and 3 the arms, 4 and 5 the legs; the slots match
		// dirtyArray.
		timeBrushArray = new double[6];
		for (int i=0;i<6;i++)
		{
			timeBrushArray[i] = 0;
		}
		playerControl = GameObject.Find("OurPlayer").GetComponent<upravleniePlayer>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		int kolVhod = 0;
		for (int i=0;i<nameCollidersArray.Length;i++)
		{
			if (other.gameObject.name == nameCollidersArray[i])
			{
				kolVhod++;
			}
		}
		if (kolVhod>0)
		{
			// Above zero means the brush touches at least one pet collider.
			kolPartIntersect++;
		}
	}

	void OnTriggerExit(Collider other)
	{
		int kolVhod = 0;
		for (int i=0;i<nameCollidersArray.Length;i++)
		{
			if (other.gameObject.name == nameCollidersArray[i])
			{
				kolVhod++;
			}
		}
		if (kolVhod>0)
		{
			kolPartIntersect--;
		}
	}


	void OnTriggerStay(Collider other)
	{
		switch (other.gameObject.name) {
			case "collider_head":
				triggerStayPart(0);
				break;
			case "collider_body":
				triggerStayPart(1);
				break;
			// Arm and hand colliders feed slots 2 and 3 together, and leg colliders feed 4 and 5,
			// so each pair clears at once.
			case "collider_arm_l":
				triggerStayPart(3);
				triggerStayPart(2);
				break;
			case "collider_hand_l":
				triggerStayPart(3);
				triggerStayPart(2);
				break;
			case "collider_arm_r":
				triggerStayPart(2);
				triggerStayPart(3);
				break;
			case "collider_hand_r":
				triggerStayPart(2);
				triggerStayPart(3);
				break;
			case "collider_hip_r":
				triggerStayPart(4);
				triggerStayPart(5);
				break;
			case "collider_shin_r":
				triggerStayPart(4);
				triggerStayPart(5);
				break;
			case "collider_hip_l":
				triggerStayPart(4);
				triggerStayPart(5);
				break;
			case "collider_shin_l":
				triggerStayPart(4);
				triggerStayPart(5);
				break;
		}
	}

	void triggerStayPart(int partNumb)
	{
		// Reset when the part is cleared, so new dirt needs timeForClear of brushing again.
		timeBrushArray[partNumb] += Time.deltaTime;
		isTriggerStay = true;
	}

	// Update is called once per frame
	void Update () {
		if (kolPartIntersect>0)
		{
			playerControl.myAnimator.SetBool("abort_anim",true);
			playerControl.myAnimator.SetBool("washing",true);
			//включить на проигрывание музыку
			if (!audioSettings.thisScript.isStartBrush)
			{
				audioSettings.thisScript.playBrushSound();
			}
			
			if (Input.touchCount>0)
			{
				if (Input.GetTouch (0).phase == TouchPhase.Moved)
				{
					//переводим координаты касания на экране в мировые
					curTouchScreenPoint = new Vector3( Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,
					                                   Camera.main.WorldToScreenPoint(new Vector3(0f,0f,-1f)).z);;
					// Depth comes from the point (0,0,-1), so the foam sits at that point's
					// distance from the camera.
					curTouchWorldPosition = Camera.main.ScreenToWorldPoint( curTouchScreenPoint);
	
					//смотрим, если старая пена ещё на экране, то просто двигаем новую частицу пены за касанием
					if (ourBrushParticle==null)
					{
						// A particle destroyed elsewhere compares equal to null, so a fresh one is
						// spawned.
						ourBrushParticle = (GameObject)Instantiate(ourBrushParticlePrefab,curTouchWorldPosition,Quaternion.identity);
					}
					else
					{
						ourBrushParticle.transform.position = curTouchWorldPosition;
					}
				}
			}
		}
		else
		{
			if (ourBrushParticle!=null)
			{
				Destroy(ourBrushParticle);
			}
			playerControl.myAnimator.SetBool("washing",false);
			//выключить на проигрывание музыку
			audioSettings.thisScript.stopAllSounds();
		}
		
		//проверка для дальнейшего вычисления процента грязи по времени
		for (int i=0;i<6;i++)
		{
			if (playerProperties.myProp.dirtyArray[i]>0 && timeBrushArray[i]>=timeForClear)
			{
				// Pays only for dirt above porogDirtyProc: with a threshold of 50 and dirt at 60,
				// probGiveCoins 40 gives a 40% chance.
				if (playerProperties.myProp.dirtyArray[i]>porogDirtyProc && Random.Range(0,100)<probGiveCoins)
				{
					playerProperties.myProp.kolMonet += kolCoinsForClean;
					Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
					settings.updateKeychainCoins();
				}
				// Zeroing the dirt makes each dirtying pay out at most once.
				playerProperties.myProp.dirtyArray[i] = 0;
				timeBrushArray[i] = 0;
			}
		}
	}
	
	void OnDestroy()
	{
		//отключение звука по окончании работы со щёткой
		audioSettings.thisScript.stopAllSounds();

		Destroy (ourBrushParticle);
	}
}
