/*
 * Moves the player sideways by device tilt, kept within ±1.9, and picks a walk or idle clip while
 * the controller's flags say play is running. A ball that touches the player is destroyed and
 * reported as a lost life. It reads fallingBallController.thisScr, so that controller's Start must
 * run first.
 */
using UnityEngine;

public class fallingBallPlayer : MonoBehaviour {
	
	private float maxX=1.9f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!fallingBallController.thisScr.isGameOver && !fallingBallController.thisScr.isMustTryAgain && !fallingBallController.thisScr.isTryAgain) {
			// Tilt is scaled per frame. For example, an acceleration.x of 0.5 moves the player
			// 0.15 units.
			float distX=Input.acceleration.x*0.3f;
			
			float actX;
			if (Mathf.Abs(transform.position.x+distX)<maxX) {
				actX=transform.position.x+distX;
			} else {
				// A step past the edge snaps to the edge on the side the player is already on.
				actX=transform.position.x>0 ? maxX : -maxX;
			}
			
			
			transform.position=new Vector3(actX, transform.position.y, transform.position.z);
			
			// Tilt under 0.03 counts as level. The IsPlaying checks keep a running clip from
			// restarting every frame.
			if (Mathf.Abs(Input.acceleration.x)>0.03f) {
				if (Input.acceleration.x>0f && !animation.IsPlaying("go_right")) {
					animation.Play("go_right");
					Debug.Log("go_right");
				} else if (Input.acceleration.x<0f && !animation.IsPlaying("go_left")) {
					animation.Play("go_left");
					Debug.Log("go_left");
				}
			} else if (!animation.IsPlaying("Idle")) {
				animation.Play("Idle");
				Debug.Log("Idle");
			}
		} else if (fallingBallController.thisScr.isGameOver) {
			animation.Stop();
		}
		
	}
	
	void OnTriggerEnter (Collider other) {
		// After a hit, ballIntersect sets isMustTryAgain, so balls that land before the retry cost
		// no further life.
		if (!fallingBallController.thisScr.isTryAgain && !fallingBallController.thisScr.isMustTryAgain && !fallingBallController.thisScr.isNextLevel && !fallingBallController.thisScr.isMustNextLevel){
			Debug.Log("OnTriggerEnter");
			Destroy(other.gameObject);
			fallingBallController.thisScr.ballIntersect();
			animation.Play("hit");
		}
	}
}
