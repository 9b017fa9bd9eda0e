/*
 * Button that sits at local y -140 and restarts the current winx puzzle level when clicked.
 */
using UnityEngine;

public class restartPuzzleWinx : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -140, gameObject.transform.localPosition.z);
	}
	
	void OnClick()
  {
		winxController.thisScript.restartLevel();
  }
}
