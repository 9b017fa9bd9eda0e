using UnityEngine;

public class autoDestroyBall : MonoBehaviour {
	
	void Start () {}
	
	// Update is called once per frame
	void Update () {
	
		
		// Below y -2 the ball counts as dodged: score first, then destroy.
		if (transform.position.y<-2) { // uichtosh9tsa vne ekrana
			fallingBallController.thisScr.ballPast(); // podvig ochkov
			Destroy(gameObject);
		}
	}
}
