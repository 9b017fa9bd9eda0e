/*
 * Moves a shot ball into the controller's grid after it hits a grid ball tagged "popperBalls". On
 * the first such contact it freezes the ball, then puts the contact point in one of four quadrants
 * around the hit ball's centre. It finds the hit ball's cell by matching its tag in
 * popperController.balls, storing the row and column in ballI and ballJ for the neighbour checks.
 * It then tries the two neighbouring cells on that side, nearer side first. The first empty one
 * gets this ball's colour and tag, and the ball is moved to that cell's stored position.
 */
using UnityEngine;

public class myPopperBall : MonoBehaviour {

	public int myType;

	private popperController myContr;


	private int ballI;
	private int ballJ;
	/// <summary>
	/// Set once a "popperBalls" contact has been handled, so later contacts are ignored.
	/// </summary>
	private bool isCollision = false;

	// Use this for initialization
	void Start () {
		myContr = GameObject.Find ("PopperController").GetComponent<popperController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision) {

		if(collision.gameObject.tag == "popperBalls" && !isCollision) {

			Debug.Log("OnCollisionEnter");

			// Freezing all axes stops the shot so the force applied by the controller no longer
			// moves it.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

			Vector3 contactPoint = collision.contacts[0].point;

			Debug.Log("contactPoint="+contactPoint+" collision.gameObject.transform.position="+collision.gameObject.transform.position);

			int sector = 0;

			// Quadrants relative to the hit ball's centre: 1 is upper left, 2 upper right, 3 lower
			// right and 4 lower left; a contact exactly level with or above the centre's x falls
			// on the left side.
			if (contactPoint.x > collision.gameObject.transform.position.x) {

				if(contactPoint.y > collision.gameObject.transform.position.y) {

					sector = 2;

				} else {

					sector = 3;

				}

			} else {

				if (contactPoint.y > collision.gameObject.transform.position.y) {
					
					sector = 1; 
					
				} else {

					sector = 4;

				}

			}

			findFreePos(sector, contactPoint, collision.gameObject.transform.position, collision.gameObject.GetComponent<ballProps>().myTag);

			// Runs after findFreePos returns, so the flag ends true even though findFreePos clears
			// it.
			isCollision = true;

		}

	}

	/// <summary>
	/// The four side points lie 0.5 from the hit ball's centre. In each quadrant the side whose
	/// point is nearer the contact is tried first. For example, with the centre at (0,0) and the
	/// contact at (-0.4,0.1), sector 1 gives a distance of about 0.14 to left and 0.57 to top, so
	/// left is tried first.
	/// </summary>
	void findFreePos(int sector, Vector3 contPoint, Vector3 centerPoint, int tagNumb) {

		Vector2 left = new Vector2 (centerPoint.x - 0.5f, centerPoint.y);
		Vector2 top = new Vector2 (centerPoint.x, centerPoint.y + 0.5f);
		Vector2 right = new Vector2 (centerPoint.x + 0.5f, centerPoint.y);
		Vector2 bottom = new Vector2 (centerPoint.x, centerPoint.y - 0.5f);

		ballI = -1;
		ballJ = -1;

		findIndByTag (tagNumb);

		// A tag not found in the grid leaves both indices at -1, and nothing is placed.
		if (ballI != -1 && ballJ != -1) {

			Debug.Log ("sector=" + sector);

			switch (sector) {

				case 1: 
					if (Mathf.Sqrt (Mathf.Pow (contPoint.x - left.x, 2) + Mathf.Pow (contPoint.y - left.y, 2)) < Mathf.Sqrt (Mathf.Pow (contPoint.x - top.x, 2) + Mathf.Pow (contPoint.y - top.y, 2))) {

						Debug.Log ("left");

						// The && short-circuits, so the second cell is tried only when the first
						// is occupied; each free check places the ball itself on success.
						if (!freeLeft () && !freeTop ()) {

							pasteLeftTop ();

						}

					} else {

						Debug.Log ("top");

						if (!freeTop () && !freeLeft ()) {

							pasteLeftTop ();

						}

					}
					break;

				case 2:
				
					if (Mathf.Sqrt (Mathf.Pow (contPoint.x - top.x, 2) + Mathf.Pow (contPoint.y - top.y, 2)) < Mathf.Sqrt (Mathf.Pow (contPoint.x - right.x, 2) + Mathf.Pow (contPoint.y - right.y, 2))) {

						Debug.Log ("top");

						if (!freeTop () && !freeRight()) {

							pasteRightTop();

						}

					} else {

						Debug.Log("right");

						if (!freeRight() && !freeTop()) {

							pasteRightTop();

						}

					}
					break;
				
				case 3:
					if (Mathf.Sqrt (Mathf.Pow (contPoint.x - bottom.x, 2) + Mathf.Pow (contPoint.y - bottom.y, 2)) < Mathf.Sqrt (Mathf.Pow (contPoint.x - right.x, 2) + Mathf.Pow (contPoint.y - right.y, 2))) {

						Debug.Log ("bottom");

						if (!freeBottom () && !freeRight()) {

							pasteRightBottom();

						}

					} else {

						Debug.Log("right");
						
						if (!freeRight() && !freeBottom()) {
							
							pasteRightBottom();
							
						}
					}
					break;
				
				case 4:
					if (Mathf.Sqrt (Mathf.Pow (contPoint.x - bottom.x, 2) + Mathf.Pow (contPoint.y - bottom.y, 2)) < Mathf.Sqrt (Mathf.Pow (contPoint.x - left.x, 2) + Mathf.Pow (contPoint.y - left.y, 2))) {

						Debug.Log ("bottom");

						if (!freeBottom () && !freeLeft()) {

							pasteLeftBottom();

						}

					} else {

						Debug.Log("left");
						
						if (!freeLeft() && !freeBottom()) {
							
							pasteLeftBottom();
							
						}
					}
					break;
			}

		}

		isCollision = false;

	}

	/// <summary>
	/// Scans row by row and keeps the first cell whose stored tag matches. Empty cells hold tag -1,
	/// so they never match a real tag.
	/// </summary>
	void findIndByTag(int ballTag) {

		bool isFound = false;

		for (int i=0; i<6; i++) {

			for (int j=0; j<8; j++) {

				if (myContr.balls[i,j,1] == ballTag) {

					ballI = i;
					ballJ = j;

					isFound = true;
					
					break;

				}

			}
			
			if (isFound) {
				
				break;
				
			}
			
		}

	}


	/// <summary>
	/// Reached only when both neighbours on the hit side are occupied; these methods only log.
	/// </summary>
	void pasteLeftTop() {

		Debug.Log ("pasteLeftTop");
		
	}
	
	void pasteRightTop() {

		Debug.Log ("pasteRightTop");
		
	}
	
	void pasteRightBottom() {

		Debug.Log ("pasteRightBottom");
		
	}
	
	void pasteLeftBottom() {

		Debug.Log ("pasteLeftBottom");
		
	}






	/// <summary>
	/// Columns run 0 to 7 with x rising with the column, so column 0 has no left neighbour.
	/// </summary>
	bool freeLeft() {

		Debug.Log ("freeLeft");

		if (ballJ < 1)

			return false;

		if (myContr.balls [ballI, ballJ - 1, 0] == -1) {

			Debug.Log ("pasteLeft");

			pasteBall(ballI, ballJ - 1);

			return true;

		} else
			return false;
	}

	/// <summary>
	/// Column 7 is the last, so there is no cell to its right.
	/// </summary>
	bool freeRight() {

		Debug.Log ("freeRight");

		if (ballJ > 6)
			
			return false;

		if (myContr.balls [ballI, ballJ + 1, 0] == -1) {

			Debug.Log ("pasteRight");

			pasteBall(ballI, ballJ + 1);

			return true;

		} else
			return false;
	}

	/// <summary>
	/// Rows run 0 to 5 with y equal to the row, so "top" is row + 1 and row 5 has none above it.
	/// </summary>
	bool freeTop() {

		Debug.Log ("freeTop");

		if (ballI > 4)
			
			return false;

		if (myContr.balls [ballI + 1, ballJ, 0] == -1) {

			Debug.Log ("pasteTop");

			pasteBall(ballI + 1, ballJ);

			return true;

		} else
			return false;
	}

	bool freeBottom() {

		Debug.Log ("freeBottom");

		if (ballI < 1)
			
			return false;

		// As in the other checks, a free cell here also places the ball.
		if (myContr.balls [ballI - 1, ballJ, 0] == -1) {

			Debug.Log ("pasteBottom");

			pasteBall(ballI - 1, ballJ);

			return true;

		} else
			return false;
	}

	/// <summary>
	/// Writes the colour (slot 0) and tag (slot 1) into the controller's grid cell, then snaps the
	/// ball to that cell's stored X and Y at z 0.
	/// </summary>
	void pasteBall(int newI, int newJ) {

		myContr.balls [newI, newJ, 0] = myType;

		myContr.balls [newI, newJ, 1] = gameObject.GetComponent<ballProps> ().myTag;

		gameObject.transform.position = new Vector3 (myContr.balls [newI, newJ, 2], myContr.balls [newI, newJ, 3], 0);
		
	}

}
