using UnityEngine;

public class exitMiniGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// Pays the current scene's rewards not yet paid before leaving; other scenes save nothing here.
		if (Application.loadedLevelName=="PuzzleScene")
		{
			GameController.thisScr.saveCoins();
		}
		else if (Application.loadedLevelName=="puzzleWinx")
		{
			winxController.thisScript.saveNagradi();
		}
		else if (Application.loadedLevelName=="falling_ball")
		{
			fallingBallController.thisScr.saveNagradi();
		}
		else if (Application.loadedLevelName=="SkyJump")
		{
			skyJumpController.thisScr.saveNagradi();
		}

		playerProperties.myProp.isPlayingGame = false;
		// Set before loading scene index 1 so that scene can tell it was reached from a mini-game.
		Save.SaveBool(settings.keyFromMiniGame,true);

		audioSettings.thisScript.playBackgroundSound();
		
		Application.LoadLevel(1);
	}
}
