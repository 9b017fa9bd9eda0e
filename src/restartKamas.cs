/*
 * Button that sits at local y -140 and reloads the PuzzleScene scene when clicked.
 */
using UnityEngine;

public class restartKamas : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
    {
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -140, gameObject.transform.localPosition.z);
	
	}

	void OnClick()
    {
        Application.LoadLevel("PuzzleScene");
    }

}
