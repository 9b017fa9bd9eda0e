using UnityEngine;

public class rotateTexture : MonoBehaviour {

	void OnClick()
	{
		// Clicks do nothing once the round has ended.
		if (!winxController.thisScript.isEndGame)
		{
			UITexture tmpTex = gameObject.transform.parent.GetComponentInChildren <UITexture>();
			// Each click turns the sibling picture by -90 degrees, and the puzzle is checked after
			// every turn.
			tmpTex.gameObject.transform.localEulerAngles = new Vector3( 0, 0, tmpTex.transform.localEulerAngles.z - 90);
			winxController.thisScript.proveritPuzzle();
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
