/*
 * Restart button for the mini-game scenes: Start places it at local y -140, and a click restarts
 * the game of whichever scene is loaded.
 */
using UnityEngine;

public class restartMiniGame : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -140, gameObject.transform.localPosition.z);

    }

    /// <summary>
    /// Matched by exact scene name; PuzzleScene restarts by reloading, the others through their
    /// controller's static instance, and any other scene does nothing.
    /// </summary>
    void OnClick()
    {
        if (Application.loadedLevelName == "RocketBoyGame")
        {
            rocketBoyController.thisScript.restartRocketBoy();
        }
        else if (Application.loadedLevelName == "MemoryGame")
        {
            memoryGameController.thisScr.newMemoryGame();
        }
        else if (Application.loadedLevelName == "PuzzleScene")
        {
            Application.LoadLevel("PuzzleScene");
        }
        else if (Application.loadedLevelName == "puzzleWinx")
        {
            winxController.thisScript.restartLevel();
        }
        else if (Application.loadedLevelName == "falling_ball")
        {
            fallingBallController.thisScr.restartGame();
        }
        else if (Application.loadedLevelName == "SkyJump")
        {
            skyJumpController.thisScr.restartGame();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
