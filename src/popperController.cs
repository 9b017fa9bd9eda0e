/*
 * Builds a 6×8 grid, spawns a shooter ball and launches it toward where the player taps. Start
 * first computes line coefficients for the left wall, the top and the right wall. It then fills
 * rows 4 and 5 with random-coloured prefabs carrying sequential tags and spawns the shooter with a
 * myPopperBall component. When a touch ends, the line from the shooter through the touch is
 * intersected with the borders. The shooter is pushed toward the first in-bounds hit.
 */
using UnityEngine;

public class popperController : MonoBehaviour {

	public GameObject[] ballPrefabs;

	public float leftX;
	public float rightX;
	public float topY;

	private GameObject myBall;

	private Vector3 myBallScreenPoint;

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so colours are 0 or 1.
	/// </summary>
	private int kolTypes = 2;

	private float[] koefsA;
	private float[] koefsB;
	private float[] koefsC;

	private Rigidbody myRigBody;

	private Vector2[] points1 = new Vector2[3];
	private Vector2[] points2 = new Vector2[3];


	// 0 - color
	// 1 - tag
	// 2 - X
	// 3 - Y
	public float[,,] balls = new float[6, 8, 4];


	/// <summary>
	/// Marks which of the 48 tags belong to grid balls; svobTag returns the lowest unmarked one.
	/// </summary>
	private bool[] tagArray = new bool[48];

	// Use this for initialization
	void Start () {

		// The border coefficients must exist before any touch is aimed in getIntersectPoint.
		getBordersKoef ();

		createBalls ();

		createMyBall ();

	}


	void createMyBall() {

		int idColor = Random.Range (0, kolTypes);

		myBall = (GameObject) Instantiate(ballPrefabs[idColor], new Vector3(0, -4f, 0), Quaternion.identity);

		// Its z is kept so touch positions later map back onto the shooter's depth.
		myBallScreenPoint = Camera.main.WorldToScreenPoint(myBall.transform.position);

		myRigBody = myBall.AddComponent<Rigidbody> ();

		myRigBody.useGravity = false;

		myRigBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

		myPopperBall myComp = myBall.AddComponent<myPopperBall> ();
		
		myComp.myType = idColor;

		ballProps myProps = myBall.GetComponent<ballProps> ();

		myProps.myTag = svobTag ();

	}


	void createBalls() {

		for (int i=0; i<48; i++) {

			tagArray[i] = false;

		}

		// Stays -1 through rows 0 to 3, so empty cells store colour -1 and tag -1. Rows 4 and 5
		// get tags 0 to 15. Cells sit at x = -3.5 + column and y = row.
		int maxTag = -1;

		for (int i=0; i<6; i++) {

			for(int j=0; j<8; j++) {

				int idColor = -1;

				float posX = -3.5f + j;
				float posY = i;

				if (i >= 4) {

					idColor = Random.Range(0, kolTypes);

					GameObject myBallMon = (GameObject) Instantiate(ballPrefabs[idColor], new Vector3(posX, posY, 0), Quaternion.identity);

					ballProps myProps = myBallMon.GetComponent<ballProps>();

					maxTag++;
					
					myProps.myTag = maxTag;

					tagArray[maxTag]=true;

				}

				balls[i, j, 0] = idColor;
				balls[i, j, 1] = maxTag;
				balls[i, j, 2] = posX;
				balls[i, j, 3] = posY;
			}
	
		}

	}

	/// <summary>
	/// After createBalls has used tags 0 to 15, this returns 16. It returns -1 when all 48 are
	/// taken.
	/// </summary>
	int svobTag() {

		for (int i=0; i<48; i++) {

			if(!tagArray[i])
				return i;

		}

		return -1;

	}


	// Update is called once per frame
	void Update () {

		if (Input.touchCount > 0) {
			
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				
				Vector3 curScreenPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, myBallScreenPoint.z);
				
				Vector3 curWorldPos = Camera.main.ScreenToWorldPoint(curScreenPoint);


				getIntersectPoint(curWorldPos);

			}

		}

	}



	void getIntersectPoint(Vector3 touchWorldPosition) {

		// Taps below the shooter are ignored.
		if (touchWorldPosition.y < myBall.transform.position.y)

			return;

		Vector2 point1 = new Vector2 ();

		point1.x = touchWorldPosition.x;
		point1.y = touchWorldPosition.y;

		Vector2 point2 = new Vector2 ();

		point2.x = myBall.transform.position.x;
		point2.y = myBall.transform.position.y;

		// Coefficients of the line A·x + B·y + C = 0 through the touch and the shooter.
		float koefA = point1.y - point2.y;
		float koefB = point2.x - point1.x;
		float koefC = point1.x*point2.y - point2.x*point1.y;

		Vector2 intersectPoint = new Vector2 (0, 0);

		bool isAccept = false;

		for (int k=0; k<3; k++) {

			float gtA = koefsA[k];
			float gtB = koefsB[k];
			float gtC = koefsC[k];

			// Lines with equal absolute A and B ratios count as parallel and are skipped.
			// Otherwise x is solved by Cramer's rule and y from whichever line has a nonzero B.
			// With no new solution, the previous border's point is kept.
			if(Mathf.Abs(koefA/gtA) != Mathf.Abs(koefB/gtB)) {

				if(gtB != 0) {
				
					float curX = (koefB*gtC - koefC*gtB)/(koefA*gtB-koefB*gtA);
					float curY = (-gtA*curX - gtC)/gtB;

					intersectPoint = new Vector2(curX, curY);

				} else if (koefB != 0) {

					float curX = (koefC*gtB - koefB*gtC)/(koefB*gtA - koefA*gtB);
					float curY = (-koefA*curX - koefC)/(koefB);

					intersectPoint = new Vector2(curX, curY);

				}

			}


			// A side wall is accepted if the hit lies above the shooter and no higher than topY.
			// The top is accepted if the hit lies between leftX and rightX. With none accepted,
			// the last computed point is used.
			if (k==2 || k==0) {

				if(intersectPoint.y > myBall.transform.position.y && intersectPoint.y <= topY) {

					isAccept = true;
				}

			}

			if(k==1 && intersectPoint.x >= leftX && intersectPoint.x <= rightX) {

				isAccept = true;
			}

			if(isAccept)

				break;

		}

		Debug.Log ("intersectPoint=" + intersectPoint);

		float forceX = intersectPoint.x - myBall.transform.position.x;
		float forceY = intersectPoint.y - myBall.transform.position.y;

		// Scales the direction so its larger component is 1 (-1 to the left) before multiplying by
		// 400; e.g. (2,4) becomes (0.5,1) and (-4,2) becomes (-1,0.5).
		if(Mathf.Abs(forceX) > forceY) {

			forceY = forceY/Mathf.Abs(forceX);
			forceX = Mathf.Sign(forceX);

		} else {

			forceX = forceX/forceY;
			forceY = 1;

		}

		myRigBody.AddForce (forceX * 400, forceY * 400, 0);

	}

	void getBordersKoef() {

		koefsA = new float[3];
		koefsB = new float[3];
		koefsC = new float[3];

		// The 0.01 offsets give each border a nonzero A and B, as long as topY is not 0 and rightX
		// differs from leftX.
		points1 [0] = new Vector2 (leftX, 0);
		points2 [0] = new Vector2 (leftX + 0.01f, topY); 

		points1 [1] = new Vector2 (leftX, topY );
		points2 [1] = new Vector2 (rightX, topY + 0.01f);

		points1 [2] = new Vector2 (rightX, 0);
		points2 [2] = new Vector2 (rightX + 0.01f, topY);

		for (int i=0; i<3; i++) {

			koefsA[i] = points1[i].y - points2[i].y;
			koefsB[i] = points2[i].x - points1[i].x;
			koefsC[i] = points1[i].x * points2[i].y - points2[i].x * points1[i].y;
		
		}

	}

}
