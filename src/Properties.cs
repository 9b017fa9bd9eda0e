/*
 * Turns a first touch on this ball's collider into a drag start on the shared GameController,
 * storing the ball's tag and touch point, and spins bonus balls while time runs.
 */
using UnityEngine;

public class Properties : MonoBehaviour {

	public bool bonus;
	public int myTag;
	
	private GameObject myObj;
	private GameController myContr;


	void Start () {
		myObj = GameObject.Find ("Controller");
		myContr = myObj.GetComponent <GameController>();
	}
	
	void Update () {
		// A timeScale of 0 pauses both the touch check and the bonus spin.
		if ( Time.timeScale > 0 )
		{
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch (0);
				if (touch.phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
					RaycastHit hit;
					// Only the first child's collider is tested, up to 100 units along the ray.
					if ( transform.GetChild (0).collider.Raycast (ray, out hit, 100.0f) )
					{
						int myTmpTag = gameObject.GetComponent <Properties>().myTag;
						// The touch is ignored while the controller reports isMove.
						if (!myContr.isMove)
						{
							Debug.Log ("myContr.isBallTouchBegan = true");
							myContr.isBallTouchBegan = true;
							myContr.touchBallTag = myTmpTag;
							myContr.startTouchPoint = touch.position;
						}
					}
				}
			}
		
			if (bonus)
			{
				transform.GetChild(0).transform.Rotate(new Vector3(0, 1, 0), 300 * Time.deltaTime);
			}
		}
	}
}
