/*
 * Restart button for the memory game: it moves to local y -140 on start and reloads the game when
 * clicked.
 */
using UnityEngine;

public class restartMemoryGame : MonoBehaviour
{
	
// Use this for initialization
	void Start ()
	{
		gameObject.transform.localPosition=new Vector3(gameObject.transform.localPosition.x,-140,gameObject.transform.localPosition.z);
	}
	
	void OnClick()
	{
		memoryGameController.thisScr.newMemoryGame();
	}
}
