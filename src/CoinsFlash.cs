/*
 * Watches the player's coin count and reacts to any change by flashing the coin label red, playing
 * a sound and running the coin button through frames 11 to 20. Between changes, the button plays
 * frames 1 to 10 once every 10 seconds. Each sprite name is just the frame number.
 */
using UnityEngine;

public class CoinsFlash : MonoBehaviour
{
	[HideInInspector]
	public UILabel coinLabel;

	private bool firstTimeStart = true;

	private int oldCoins;

	private bool flashCoinsEnabled;

	private int flashCounter;

	private float curTime;

	private Color oldColor;

	[HideInInspector]
	public UIImageButton coinButton;

	private int curentFrame = 1;

	private int curentAnimation;

	private float animationTime;

	private void Start()
	{
		coinLabel = GameObject.Find("CoinsLabel").GetComponent<UILabel>();
		oldColor = coinLabel.color;
		coinButton = GameObject.Find("CoinBtn").GetComponent<UIImageButton>();
	}

	private void Update()
	{
		// The first count becomes the baseline, so the scene's start does not trigger a flash.
		if (firstTimeStart)
		{
			firstTimeStart = false;
			oldCoins = playerProperties.myProp.kolMonet;
		}
		// A change during a flash or during frames 11–20 restarts both from the beginning.
		if (oldCoins != playerProperties.myProp.kolMonet)
		{
			flashCoinsEnabled = true;
			flashCounter = 0;
			curTime = 0f;
			audioSettings.thisScript.playCoinsUpdate();
			curentAnimation = 1;
			curentFrame = 11;
			animationTime = 0f;
		}
		if (flashCoinsEnabled)
		{
			curTime += Time.deltaTime;
			// The color toggles every 0.2 s, and each return to the normal color is counted. The
			// third return ends the flash, so the label turns red three times over about 1.2 s.
			if ((double)curTime > 0.2)
			{
				curTime = 0f;
				if (coinLabel.color == oldColor)
				{
					coinLabel.color = Color.red;
				}
				else
				{
					coinLabel.color = oldColor;
					flashCounter++;
					if (flashCounter > 2)
					{
						flashCoinsEnabled = false;
					}
				}
			}
		}
		oldCoins = playerProperties.myProp.kolMonet;
		if (curentAnimation == 0)
		{
			// Idle cycle: frames 1 to 10 at 0.08 s each, then a wait until 10 s after the last
			// frame, then a restart from frame 1.
			if (animationTime >= 0.08f && curentFrame <= 10)
			{
				animationTime = 0f;
				coinButton.target.spriteName = string.Empty + curentFrame;
				curentFrame++;
			}
			else if (animationTime >= 10f)
			{
				animationTime = 0f;
				curentFrame = 1;
			}
		}
		else if (animationTime >= 0.08f && curentFrame <= 20)
		{
			// After a change, frames 11 to 20 play at 0.08 s each, and then the idle cycle resumes
			// from frame 1.
			animationTime = 0f;
			coinButton.target.spriteName = string.Empty + curentFrame;
			curentFrame++;
		}
		else if (curentFrame > 20)
		{
			curentAnimation = 0;
			curentFrame = 1;
			animationTime = 0f;
		}
		animationTime += Time.deltaTime;
	}
}
