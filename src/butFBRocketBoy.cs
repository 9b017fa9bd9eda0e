/*
 * Hides its own object at Start. On click it sets nomMessage to 2 through 6 by the loaded scene
 * name and posts to Facebook; other scenes keep the previous nomMessage.
 */
using UnityEngine;

public class butFBRocketBoy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
		
	}
	
	void OnClick()
	{
		if (Application.loadedLevelName=="RocketBoyGame")
		{
			FacebookTwitter.thisObj.nomMessage = 2;
		}
		else if (Application.loadedLevelName=="MemoryGame")
		{
			FacebookTwitter.thisObj.nomMessage = 3;
		}
		else if (Application.loadedLevelName=="PuzzleScene")
		{
			FacebookTwitter.thisObj.nomMessage = 4;
		}
		else if (Application.loadedLevelName=="puzzleWinx")
		{
			FacebookTwitter.thisObj.nomMessage = 5;
		}
		else if (Application.loadedLevelName=="falling_ball")
		{
			FacebookTwitter.thisObj.nomMessage = 6;
		}
		FacebookTwitter.thisObj.sendMessageToFacebook();
	}
}
