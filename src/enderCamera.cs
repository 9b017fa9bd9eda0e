/*
 * Start aligns the camera's x with OurPlayer and publishes this instance through thisScript. Other
 * code then calls the move methods to slide it 4.2 units left or right with iTween over
 * timeMoveCamera seconds. Each move starts from the position at the moment of the call.
 */
using UnityEngine;

public class enderCamera : MonoBehaviour {

	public float timeMoveCamera;

	public static enderCamera thisScript;

	// Use this for initialization
	void Start () {
		thisScript = this;
		gameObject.transform.position = new Vector3(GameObject.Find("OurPlayer").transform.position.x,
		                                            transform.position.y,transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void moveCameraRight()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(transform.position.x+4.2f,transform.position.y,transform.position.z), "time",timeMoveCamera, "delay",0.0, "easeType","easeOutExpo"));
	}

	public void moveCameraLeft()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(transform.position.x-4.2f,transform.position.y,transform.position.z), "time",timeMoveCamera, "delay",0.0, "easeType","easeOutExpo"));
	}
}
