using UnityEngine;

public class pokazPic : MonoBehaviour
{
	void OnClick () 
	{
		// NGUI calls this on click and passes this cover object to the controller.
		memoryGameController.thisScr.butClick(gameObject);
	}
	
// Use this for initialization
	void Start ()
	{	
	}
	
// Update is called once per frame
	void Update ()
	{	
	}
}
