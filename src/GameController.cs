/*
 * Runs a 6x6 sliding match-three puzzle in which a drag slides one row or column of balls with
 * wrap-around, and a release keeps the slide only if it forms a line of three or more. Grid state
 * lives in stars, where cells 6..11 of an 18x18 array are the board and the outer cells hold wrap
 * copies of the dragged line. It also lives in newStarArr, which holds the 6x6 board plus six rows
 * of spawned balls above it, while scene balls are found by the number in their Properties
 * component. After a release, scanArrayAndResult and deleteAndMove call each other through Invoke
 * to clear matches, drop balls and rescan until nothing matches, then reopen input or end the
 * game. A level timer, a periodic bonus ball and the win, time-out and no-move endings run
 * alongside.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour {
	/// <summary>
	/// Assigned in Start to the running instance, so it is reachable through the class.
	/// </summary>
	public static GameController thisScr;
	/// <summary>
	/// Seconds elapsed in the current level, advanced in Update and compared with
	/// gameTime[puzzleLevel]; startGame resets it.
	/// </summary>
	public double myTime;
	public double[] gameTime;//время игры
	public float levelScore;//очки которые нужно набрать
	public float score;//набранные очки
	public UILabel labTime;
	public UILabel labScore;
	public UILabel labResult;
	public UILabel labMaxScore;
	public UILabel labYourRew;
	public UIPanel resultPanel;
	public int[] levelsTime;//время для каждого уровня
	public int kolCoinsForWin;//ввести количество начисляемое монет при победе
	public int kolRadostForWin;//ввести количество начисляемой радости при победе
	public int puzzleLevel;
	public Camera myMainCam;
	public AudioClip audioVzriv;
	public AudioClip audioLevel;
	public AudioClip audioTimeOut;
	public AudioClip audioButton;
	public GameObject particleVzriv;
	public GameObject[] ballPrefabs;////////Prefaby shariki
	/// <summary>
	/// Update consumes this flag together with touchBallTag only while isMove is false, then clears
	/// it.
	/// </summary>
	public bool isBallTouchBegan;
	/// <summary>
	/// True while balls are animating or being scanned; it blocks both starting and moving a drag.
	/// </summary>
	public bool isMove;
	public int touchBallTag;
	public Vector2 startTouchPoint;
	public Texture[] textureBall;///////Tekstury shariki
	/// <summary>
	/// Marks which of the numbers 0..99 board balls are using; svobTag hands out the lowest free
	/// one. Wrap copies use 100+t and 200+t instead, outside this range.
	/// </summary>
	private bool[] tagArray = new bool[100];
	/// <summary>
	/// Indexed [row, column, field]. World position is x = -8.5 + column and y = -8.5 + row, so the
	/// board cells 6..11 span -2.5..2.5. Rows 12..17 also hold freshly spawned balls during
	/// deleteAndMove.
	/// </summary>
	private float[,,] stars = new float[18,18,5];//содержит тип,тег,x,y,z
	/// <summary>
	/// Rows 0..5 are the board (board row r is stars row r+6) and rows 6..11 are spawned balls.
	/// Field 0 is type, 1 the number, 2 a fall offset or 1 for destroy, and 3 the match group id,
	/// where 0 means none.
	/// </summary>
	private float[,,] newStarArr = new float[12,6,4];//создать массив, хранящий значения типа и тега
	private float tempScore;
	private float rightBorder;
	private float leftBorder;
	private float topBorder;
	private float bottomBorder;
	private int touchRow;
	private int touchColl;
	private int n;
	private int kolBlokov;
	public bool isEnableTouchMove;
	private bool firstScan;
	/// <summary>
	/// Points by group size: sizes 0..2 give 0, and size s from 3 to 14 gives 10+5*(s-3), so 3
	/// gives 10 and 5 gives 20.
	/// </summary>
	private int[] scoreBlock = new int[15];
	/// <summary>
	/// Set from the start of each scan until a scan finds no match; counterBonusStar does not place
	/// a bonus while it is set.
	/// </summary>
	private bool isScanOrDel;
	/// <summary>
	/// Per group id: [0] the cell count, [1] and [2] the summed x and y, [3] the points. Group ids
	/// index its 10 rows.
	/// </summary>
	private float[,] kolStarInBlock = new float[10,4];//создать массив - количество звезд в блоке
	private Vector3 ballVectorWorld;
	private Vector3 ballScreenPoint;
	private bool isTimeOut;
	private bool isGameOver;
	private bool isGameWin;
	private int coinsSumm;
	private int radostSumm;
	private int counter;
	private int bonusInterval = 20;
	/// <summary>
	/// -13 in these two fields means no bonus is active.
	/// </summary>
	private int currBonusTag = -13;
	private int currBonusType = -13;
	/// <summary>
	/// Axis of the current drag: true for a row, false for a column.
	/// </summary>
	private bool isGoriz=true;
	// Use this for initialization
	void Start () {
		thisScr=this;
		labTime=GameObject.Find("labTime").GetComponent<UILabel>();
		labScore=GameObject.Find ("labScore").GetComponent<UILabel>();
		resultPanel=GameObject.Find ("resultPanel").GetComponent<UIPanel>();
		labResult=GameObject.Find ("labResult").GetComponent<UILabel>();
		labMaxScore=GameObject.Find ("labMaxHight").GetComponent<UILabel>();
		myMainCam=GameObject.Find ("Main Camera").GetComponent<Camera>();
		labYourRew=GameObject.Find ("labYourRew").GetComponent<UILabel>();
		gameTime = new double[levelsTime.Length];
		for(int i=0;i<levelsTime.Length; i++) {
			gameTime[i] = levelsTime[i];
		}
		resultPanel.alpha=0;
		// Gives a square viewport of 0.55 screen heights, centred horizontally. For a 1920x1080
		// screen, ratio = 594/1920 ≈ 0.309, which makes a 594x594 pixel area starting at x ≈
		// 0.345.
		float ratio = Screen.height*0.55f/Screen.width;
		myMainCam.rect=new Rect( (1f-ratio)/2f,0.225f,ratio,0.55f);
		startGame ();
	}
	
	void startGame () {
		isTimeOut = false;
		isGameOver = false;
		isGameWin = false;
		score = 0;
		myTime=0;
		// Number 0..14 scores 0, then sizes 3..14 get 10, 15, 20 and so on.
		for(int j=0;j<100;j++){tagArray[j] = false;} 
		for(int o=0;o<15;o++) {scoreBlock[o] = 0;}
		for(int l=3;l<15;l++) {scoreBlock[l] = 10+5*(l-3);}
		int tagNum=0;
		for(int i = 6; i < 12; i++) {
			for(int j=6;j<12;j++) {
				// The integer Range excludes its upper bound, so types are 0..6 and ballPrefabs
				// needs at least seven entries.
				int ballType=UnityEngine.Random.Range(0,7);
				stars [i,j,0]=ballType;
				stars [i,j,1]=tagNum;
				tagArray [tagNum] = true;
				// Each ball spawns 3 units above its cell, while stars stores the final cell. The
				// tween drops it 3 units in i/8 seconds (0.75 s for row 6, 1.375 s for row 11),
				// which finishes before the 1.5 s scan.
				float nPosx=-8.5f+j;
				float nPosy=-8.5f+i+3;
				stars [i,j,2]=nPosx;
				stars [i,j,3]=nPosy-3;
				stars [i,j,4]=0;
				GameObject nowStarObj = (GameObject)Instantiate(ballPrefabs[ballType], new Vector3(nPosx, nPosy, 0), Quaternion.identity);
				Properties ttt = nowStarObj.GetComponent <Properties>();
				ttt.myTag=tagNum;
				tagNum++;
				float vremyaPoleta=i/8.0f;
				iTween.MoveBy(nowStarObj,iTween.Hash("y",-3,"time",vremyaPoleta,"delay",0,"easeType","easeOutExpo"));
			}
		}
		// Both axes span -2.5..2.5; a dragging finger is clamped to this box.
		rightBorder=stars[6,11,2];
		leftBorder=stars[6,6,2];
		bottomBorder=stars[6,6,3];
		topBorder=stars[11,6,3];
		// The scan reads newStarArr, so it must mirror the new board.
		for(int i=6;i<12;i++) {
			for(int j=6;j<12;j++) {
				newStarArr[i-6,j-6,0]=stars[i,j,0];
				newStarArr[i-6,j-6,1]=stars[i,j,1];
			}
		}
		// Input stays closed until the first scan. With firstScan false, a board that starts with
		// no match goes straight to the branch that reopens input and checks for a possible move.
		isMove=true;
		Invoke("scanArrayAndResult",1.5f);
		// Each ending must cancel this repeat before startGame runs again, or a second repeat
		// would start.
		InvokeRepeating ("counterBonusStar", 0f, 1.0f);
	}
	
	void nextLevel() {
		puzzleLevel++;
		// Past the last level, the last level repeats.
		if (puzzleLevel > levelsTime.Length - 1) {
			puzzleLevel = levelsTime.Length - 1;
		}
		startGame ();
	}
	
	/// <summary>
	/// Linear search over every object with the "tagBall" tag on each call; it returns null when no
	/// ball has that number.
	/// </summary>
	GameObject getBallByTag(int findTag) {
		GameObject[] array=GameObject.FindGameObjectsWithTag ("tagBall");
		foreach (GameObject ball in array) {
			Properties ttt = ball.GetComponent <Properties>();
			if(ttt.myTag==findTag) {return ball;}
		}
		return null;
	}
	
	void otobrGui() {
		// Casts before dividing. With 125.7 s left: hours 0, minutes 2, seconds 5, shown as
		// "02:05"; hours are not displayed.
		double oldTime=gameTime[puzzleLevel]-myTime;
		int otstat1=(int)oldTime/3600;
		int otstat2=(int)(oldTime-otstat1*3600)/60;
		int otstat3=(int)(oldTime-otstat1*3600-otstat2*60);
		labTime.text=string.Format ("Time: {0:D2}:{1:D2}",otstat2,otstat3);
		labScore.text="Score: "+score;
	}
	
	void Update () {
		// Nothing runs after the game ends, is won or times out.
		if(!isTimeOut&&!isGameOver&&!isGameWin) {
			otobrGui ();
			myTime+=Time.deltaTime;
			if(myTime>=gameTime[puzzleLevel]) {vklTimeOut();isTimeOut=true;}
			// A touch on a ball is taken only with input open. Its cell is found by number among
			// the board cells, and its row, column and home world and screen positions are
			// recorded.
			if (isBallTouchBegan == true && !isMove) {
				for(int i=6;i<12;i++) {
					for(int j=6;j<12;j++) {
						if(stars [i,j,1]==touchBallTag) {
							touchRow=i;
							touchColl=j;
							ballVectorWorld=new Vector3(stars [i,j,2],stars[i,j,3],stars [i,j,4]);
							ballScreenPoint = Camera.main.WorldToScreenPoint (ballVectorWorld);
						}
					}
				}
				isBallTouchBegan=false;////////
				isEnableTouchMove=true;
				isGoriz = true;
				// Copies fill cells 0..5 and 12..17 with the type of board column t%6+6 (t=0 takes
				// column 6, t=17 takes column 11), so the row repeats on both sides. They are
				// numbered 100+t.
				for(int t=0;t<18;t++) {
					if(t<6||t>=12) {
						stars [touchRow,t,0]=stars[touchRow,t%6+6,0];
						float nPosx=-8.5f+t;
						float nPosy=-8.5f+touchRow;
						GameObject nowStarObj = (GameObject)Instantiate(ballPrefabs[(int)stars [touchRow,t,0]], new Vector3(nPosx, nPosy, 0), Quaternion.identity);
						Properties ttt = nowStarObj.GetComponent <Properties>();
						ttt.myTag=100+t;
						stars [touchRow,t, 2]=nPosx;
						stars [touchRow,t, 3]=nPosy;
						stars [touchRow,t, 4]=0;
						stars [touchRow,t, 1]=ttt.myTag;
					}
				}
			}
			
			if (Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Moved && isEnableTouchMove && !isMove){
					// Keeps the ball's screen depth so the finger maps onto the board plane.
					Vector3 fingerPos = new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,ballScreenPoint.z);
					Vector3 curentPos = Camera.main.ScreenToWorldPoint(fingerPos);
					if (curentPos.x > rightBorder) {
						curentPos = new Vector3(rightBorder,curentPos.y,curentPos.z);
					} else if (curentPos.x < leftBorder) {
						curentPos = new Vector3(leftBorder,curentPos.y,curentPos.z);
					}
					if (curentPos.y > topBorder) {
						curentPos = new Vector3(curentPos.x,topBorder,curentPos.z);
					} else if (curentPos.y < bottomBorder) {
						curentPos = new Vector3(curentPos.x,bottomBorder,curentPos.z);
					}
					float deltX = curentPos.x - ballVectorWorld.x;
					float deltY = curentPos.y - ballVectorWorld.y;
					// A drag counts as horizontal only when it is mostly sideways and within half
					// a cell vertically. A diagonal drag moves nothing that frame.
					if(Mathf.Abs (deltX) >  Mathf.Abs (deltY) && Mathf.Abs (deltY)<=0.5f) {
						// Switching from a column drag destroys the column copies, returns the
						// column's six board balls home and rebuilds the row copies.
						if(!isGoriz) {
							isGoriz = true;
							for(int t=0;t<6;t++) {
								GameObject ball = getBallByTag(200+t);
								Destroy(ball);
							}
							for(int t=12;t<18;t++) {
								GameObject ball = getBallByTag(200+t);
								Destroy(ball);
							}
							for(int t=6;t<12;t++) {
								GameObject ball = getBallByTag((int)stars[t,touchColl,1]);
								ball.transform.position = new Vector3(stars[t,touchColl,2],stars[t,touchColl,3],0);
							}
							for(int t=0;t<18;t++) {
								if(t<6||t>=12) {
									stars [touchRow,t,0]=stars[touchRow,t%6+6,0];
									float nPosx=-8.5f+t;
									float nPosy=-8.5f+touchRow;
									GameObject nowStarObj = (GameObject)Instantiate(ballPrefabs[(int)stars [touchRow,t,0]], new Vector3(nPosx, nPosy, 0), Quaternion.identity);
									Properties ttt = nowStarObj.GetComponent <Properties>();
									ttt.myTag=100+t;
									stars [touchRow,t, 2]=nPosx;
									stars [touchRow,t, 3]=nPosy;
									stars [touchRow,t, 4]=0;
									stars [touchRow,t, 1]=ttt.myTag;
								}
							}
						}
						// Shifts all 18 balls of the row from their home positions, so copies
						// slide into view at the wrapped ends.
						for(int i=0;i<18;i++) {
							GameObject ball = getBallByTag((int)stars[touchRow,i,1]);
							ball.transform.position = new Vector3(stars[touchRow,i,2]+deltX,stars[touchRow,i,3],0);
						}
					} else if(Mathf.Abs (deltY) >  Mathf.Abs (deltX) && Mathf.Abs (deltX)<=0.5f) {
						// Mirror of the horizontal case: destroys the row copies, resets the row
						// and builds column copies numbered 200+t.
						if(isGoriz) {
							isGoriz = false;
							for(int t=0;t<6;t++) {
								GameObject ball = getBallByTag(100+t);
								Destroy(ball);
							}
							for(int t=12;t<18;t++) {
								GameObject ball = getBallByTag(100+t);
								Destroy(ball);
							}
							for(int t=6;t<12;t++) {
								GameObject ball = getBallByTag((int)stars[touchRow,t,1]);
								ball.transform.position = new Vector3(stars[touchRow,t,2],stars[touchRow,t,3],0);
							}
							for(int t=0;t<18;t++) {
								if(t<6||t>=12) {
									stars [t,touchColl,0]=stars[t%6+6,touchColl,0];
									float nPosx=-8.5f+touchColl;
									float nPosy=-8.5f+t;
									GameObject nowStarObj = (GameObject)Instantiate(ballPrefabs[(int)stars [t,touchColl,0]], new Vector3(nPosx, nPosy, 0), Quaternion.identity);
									Properties ttt = nowStarObj.GetComponent <Properties>();
									ttt.myTag=200+t;
									stars [t,touchColl, 2]=nPosx;
									stars [t,touchColl, 3]=nPosy;
									stars [t,touchColl, 4]=0;
									stars [t,touchColl, 1]=ttt.myTag;
								}
							}
						}
						for(int i=0;i<18;i++) {
							GameObject ball = getBallByTag((int)stars[i,touchColl,1]);
							ball.transform.position = new Vector3(stars[i,touchColl,2],stars[i,touchColl,3]+deltY,0);
						}
					}
				}
			}
			// On release, input closes, the board is snapshotted into newStarArr and the dragged
			// line is rotated there by the drag rounded to whole cells.
			if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && isEnableTouchMove && !isMove) || (Input.touchCount < 0 && isEnableTouchMove && !isMove)){
				isEnableTouchMove=false;
				isMove=true;
				for(int i=6;i<12;i++) {
					for(int j=6;j<12;j++) {
						newStarArr[i-6,j-6,0]=stars[i,j,0];
						newStarArr[i-6,j-6,1]=stars[i,j,1];
					}
				}
				GameObject ball = getBallByTag(touchBallTag);
				Vector3 nowPos=new Vector3(ball.transform.position.x,ball.transform.position.y,ball.transform.position.z);
				if(isGoriz) {
					int deltaRow=0;
					float deltaM=nowPos.x-ballVectorWorld.x;
					// Truncates toward zero, then rounds away from zero at half a cell. For
					// example, 1.6 gives 2, -1.4 stays -1 and -0.5 gives -1.
					deltaRow=(int)deltaM;
					if(Mathf.Abs(deltaM-deltaRow)>=0.5) {
						deltaRow = (deltaM>0) ? deltaRow+1 : deltaRow-1;
					}
					float[,] tempArray=new float[6,2];
					for(int i=0;i<6;i++) {
						// The clamped drag keeps |deltaM| at 5 or below, so i+deltaRow lies in
						// -5..10 and one ±6 correction wraps it. For example, with deltaRow 2 the
						// ball at 5 goes to 1.
						int toukda=i+deltaRow;
						if(toukda>=6) {toukda-=6;}
						if(toukda<0) {toukda+=6;}
						tempArray[toukda,0]=newStarArr[touchRow-6,i,0];
						tempArray[toukda,1]=newStarArr[touchRow-6,i,1];
					}
					for(int i=0;i<6;i++) {
						newStarArr[touchRow-6,i,0]=tempArray[i,0];
						newStarArr[touchRow-6,i,1]=tempArray[i,1];
					}
				} else {
					int deltaColl=0;
					float deltaM=nowPos.y-ballVectorWorld.y;
					deltaColl=(int)deltaM;
					if(Mathf.Abs(deltaM-deltaColl)>=0.5) {
						deltaColl = (deltaM>0) ? deltaColl+1 : deltaColl-1;
					}
					float[,] tempArray=new float[6,2];
					for(int i=0;i<6;i++) {
						int toukda=i+deltaColl;
						if(toukda>=6) {toukda-=6;}
						if(toukda<0) {toukda+=6;}
						tempArray[toukda,0]=newStarArr[i,touchColl-6,0];
						tempArray[toukda,1]=newStarArr[i,touchColl-6,1];
					}
					for(int i=0;i<6;i++) {
						newStarArr[i,touchColl-6,0]=tempArray[i,0];
						newStarArr[i,touchColl-6,1]=tempArray[i,1];
					}
				}
				// Tells the scan this is the release scan, so a failure animates the line back
				// instead of ending the game.
				firstScan=true;
				scanArrayAndResult();
			}
		}
	}
	
	void scanArrayAndResult() {
		isScanOrDel=true;
		if(scanNewStarArr()) {
			// Commits the rotated board into stars and snaps each ball to its cell, which ends the
			// drag offset.
			for(int i=0;i<6;i++) {
				for(int j=0;j<6;j++) {
					stars [i+6,j+6,0]=newStarArr[i,j,0];
					stars [i+6,j+6,1]=newStarArr[i,j,1];
					GameObject ball = getBallByTag((int)stars [i+6,j+6,1]);
					ball.transform.position=new Vector3(stars [i+6,j+6,2],stars[i+6,j+6,3],0);
				}
			}
			// The matching slide is kept, so the wrap copies are destroyed; cascade scans skip
			// this.
			if(firstScan) {
				firstScan=false;
				if(isGoriz) {
					for(int t=0;t<18;t++) {
						if(t<6||t>=12) {
							GameObject ball = getBallByTag((int)stars[touchRow,t,1]);
							Destroy(ball);
						}
					}
				} else {
					for(int t=0;t<18;t++) {
						if(t<6||t>=12) {
							GameObject ball = getBallByTag((int)stars[t,touchColl,1]);
							Destroy(ball);
						}
					}
				}
			}
			// A matched ball with the bonus flag spreads its group id to its 3x3 neighbours inside
			// the board, so they are removed and scored with its group.
			for(int i=0;i<6;i++) {
				for(int j=0;j<6;j++) {
					if(newStarArr[i,j,3]!=0) {
						GameObject ball = getBallByTag((int)newStarArr[i,j,1]);
						Properties ttt = ball.GetComponent <Properties>();
						if(ttt.bonus) {
							Debug.Log("bonus row="+i+" col="+j);
							float typeZvezdy=newStarArr[i,j,2];
							for(int d=i-1;d<=i+1;d++) {
								for(int t=j-1;t<=j+1;t++) {
									Debug.Log("d="+d+" t="+t);
									if(d>=0&&d<6&&t>=0&&t<6) {
										newStarArr[d,t,3]=newStarArr[i,j,3];
										newStarArr[d,t,2]=typeZvezdy;
									}
								}
							}
						}
					}
				}
			}
			deleteAndMove();
		} else {
			// No match after a move: animate the row or column back to where it started and
			// destroy the copies once they arrive. Input reopens when they are gone, timed by the
			// ball at index 11.
			if(firstScan) {
				if(isGoriz) {
					for(int i=0;i<18;i++) {
						GameObject ball = getBallByTag((int)stars[touchRow,i,1]);
						float vremya=0.18f*Mathf.Abs (ball.transform.position.x-stars[touchRow,i,2]);
						iTween.MoveTo(ball,iTween.Hash("position",new Vector3(stars[touchRow,i,2],stars[touchRow,i,3],0),"time",vremya,"delay",0,"easeType","easeOutExpo"));
						if(i<6||i>=12) {Destroy(ball,vremya);}
						if(i==11) {Invoke ("setIsMoveNo",vremya);}
					}
				} else {
					for(int i=0;i<18;i++) {
						GameObject ball = getBallByTag((int)stars[i,touchColl,1]);
						float vremya=0.18f*Mathf.Abs (ball.transform.position.y-stars[i,touchColl,3]);
						iTween.MoveTo(ball,iTween.Hash("position",new Vector3(stars[i,touchColl,2],stars[i,touchColl,3],0),"time",vremya,"delay",0,"easeType","easeOutExpo"));
						if(i<6||i>=12) {Destroy(ball,vremya);}
						if(i==11) {Invoke ("setIsMoveNo",vremya);}
					}
				}
			} else {
				// A cascade or the opening scan ended with no match, so input reopens; if hodIs
				// finds no slide that could make a line, the game ends.
				isMove=false;
				if(!hodIs()) {
					Debug.Log ("GAME OVER");
					isGameOver=true;
					vklGameOver();
				}
			}
			isScanOrDel = false;
		}
	}
	
	void setIsMoveNo() {
		isMove = false;
	}
	
	bool scanNewStarArr() {
		n=6;
		int iskal=0;
		for(int i=0;i<n;i++) {
			for(int j=0;j<n;j++) {
				// Only board rows are cleared; rows 6..11 are never given a group id.
				newStarArr[i,j,3]=0;
			}
		}
		for(int i=0;i<n;i++) {
			for(int j=0;j<n;j++) {
				// & binds tighter than &&, so the i<n-2 check guards all three reads. Only
				// unmarked cells start a new group.
				if(i<n-2 && newStarArr[i,j,0]==newStarArr[i+1,j,0] & newStarArr[i,j,0]==newStarArr[i+2,j,0] & newStarArr[i,j,3]==0) {
					iskal++;
					// Each new group gets the next id, starting at 1.
					proverkaStolb(iskal,(int)newStarArr[i,j,0],i,j,3);
				}
				if(j<n-2 && newStarArr[i,j,0]==newStarArr[i,j+1,0] & newStarArr[i,j,0]==newStarArr[i,j+2,0] & newStarArr[i,j,3]==0) {
					iskal++;
					proverkaStroki(iskal,(int)newStarArr[i,j,0],i,j,3);
				}
			}
			
		}
		if(iskal>0) {return true;} else {return false;} 
	}
	
	/// <summary>
	/// Marks the horizontal run of type ttt through (x0, y0) with group zzz if it has two or more
	/// cells, then follows same-type neighbours into proverkaStolb so L and T shapes join one
	/// group. koll is the run length minus one, plus positive branch results. Branching is skipped
	/// only when both lenOld and koll are below 1.
	/// </summary>
	int proverkaStroki(int zzz,int ttt,int x0,int y0,int lenOld) {
		int koll=-1;
		int  nachKoord=0;
		int y01=y0;
		// Stops at the first other type or at -1. For the row 0 0 X X X 0 with y0=2, y01 ends at
		// 1, and the count walk gives koll 2 and marks columns 2..4.
		while(newStarArr[x0,y01,0]==ttt) {
			y01--;
			if (y01<0) {break;}
		}
		int y02=y01+1;
		while(newStarArr[x0,y02,0]==ttt) {
			y02++;koll++;
			if(y02>=n) {break;}
		}
		if(koll>0) {
			y02=y01+1;
			while(newStarArr[x0,y02,0]==ttt) {newStarArr[x0,y02,3]=zzz;y02++;
				if(y02>=n) {break;}
			}
		}
		if(!(lenOld<1&koll<1)) {
			y02=y01+1;
			while(newStarArr[x0,y02,0]==ttt) {
				bool isRazv=false;
				// Only unmarked neighbours branch. When the lower one branches, the upper is
				// skipped, because proverkaStolb scans the whole column run through that cell in
				// both directions.
				if(x0+1<n &&newStarArr[x0+1,y02,0]==ttt & newStarArr[x0+1,y02,3]==0) {
					isRazv=true;int nn = proverkaStolb(zzz,ttt,x0,y02,koll);
					if(nn>0) {nachKoord+=nn;}
				}
				if(x0-1>=0 & !isRazv &&newStarArr[x0-1,y02,0]==ttt & newStarArr[x0-1,y02,3]==0) {
					int nn = proverkaStolb(zzz,ttt,x0,y02,koll);
					if(nn>0) {nachKoord+=nn;}
				}
				y02++;
				if(y02>=n) {break;}
			}
		}
		koll+=nachKoord;
		
		return koll;
	}
	
	/// <summary>
	/// Column counterpart of proverkaStroki. Its neighbour test is "not already in this group"
	/// rather than "unmarked", so a run already in another group is re-marked with zzz.
	/// </summary>
	int proverkaStolb(int zzz,int ttt,int x0,int y0,int lenOld) {
		int koll=-1;
		int nachKoord=0;
		int x01=x0;
		while(newStarArr[x01,y0,0]==ttt) {
			x01--;
			if (x01<0) {break;}
		}
		int x02=x01+1;
		while(newStarArr[x02,y0,0]==ttt) {
			x02++;koll++;
			if(x02>=n) {break;}
		}
		if(koll>0) {
			x02=x01+1;
			while(newStarArr[x02,y0,0]==ttt) {newStarArr[x02,y0,3]=zzz;x02++;
				if(x02>=n) {break;}
			}
		}
		if(!(lenOld<1&koll<1)) {
			x02=x01+1;
			while(newStarArr[x02,y0,0]==ttt) {
				bool isRazv=false;
				if(y0+1<n && newStarArr[x02,y0+1,0]==ttt & newStarArr[x02,y0+1,3]!=zzz) {
					isRazv=true;int nn = proverkaStroki(zzz,ttt,x02,y0,koll);
					if(nn>0) {nachKoord+=nn;}
				}
				if(y0-1>=0 & !isRazv && newStarArr[x02,y0-1,0]==ttt & newStarArr[x02,y0-1,3]!=zzz) {
					int nn = proverkaStroki(zzz,ttt,x02,y0,koll);
					if(nn>0) {nachKoord+=nn;}
				}
				x02++;
				if(x02>=n) {break;}
			}
		}
		koll+=nachKoord;
		
		return koll;
	}
	
	void deleteAndMove() {
		// Spawns a 6x6 block of new balls in stars rows 12..17 (y 3.5..8.5, above the board) with
		// free numbers, mirrored in newStarArr rows 6..11.
		for(int i=12;i<18;i++) {
			for(int j=6;j<12;j++) {
				int tag_ = svobTag();
				tagArray[tag_]=true;
				int ballType=UnityEngine.Random.Range(0,7);
				stars [i,j,0]=ballType;
				stars [i,j,1]=tag_;
				float nPosx=-8.5f+j;
				float nPosy=-8.5f+i;
				stars [i,j,2]=nPosx;
				stars [i,j,3]=nPosy;
				stars [i,j,4]=0;
				GameObject nowStarObj = (GameObject)Instantiate(ballPrefabs[ballType], new Vector3(nPosx, nPosy, 0), Quaternion.identity);
				Properties ttt = nowStarObj.GetComponent <Properties>();
				ttt.myTag=tag_;
				newStarArr[i-6,j-6,0]=ballType;
				newStarArr[i-6,j-6,1]=tag_;
			}
		}
		kolBlokov=0;
		int massSvob=0;
		// For rows 0..6 of each column, field 2 becomes 1 for matched cells, 0 for row 0, or minus
		// the number of matched cells below. For example, with matches at rows 1 and 2, row 0 gets
		// 0, rows 1 and 2 get 1, and rows 3..6 get -2. kolBlokov collects the highest group id.
		for(int j=0;j<6;j++) {
			for(int i=0;i<7;i++) {
				if((int)newStarArr[i,j,3]>kolBlokov) {kolBlokov=(int)newStarArr[i,j,3];}
				if(newStarArr[i,j,3]!=0) {
					newStarArr[i,j,2]=1;massSvob++;
				} else if(i==0) {
					newStarArr[i,j,2]=0;
				} else {
					int svdnStarCount=0;
					for (int k=0;k<i;k++) {
						if(newStarArr[k,j,3]!=0) {svdnStarCount++;}
					}
					newStarArr[i,j,2]=-svdnStarCount;
				}
			}
		}
		// Rows 7..11 sit above every board cell, so they fall as far as row 6.
		for(int i=7;i<12;i++) {
			for(int j=0;j<6;j++) {
				newStarArr[i,j,2]=newStarArr[6,j,2];
			}
		}
		int vremyaPoleta=0;
		for(int k=0;k<10;k++) {
			kolStarInBlock[k,0]=0;
			kolStarInBlock[k,1]=0;
			kolStarInBlock[k,2]=0;
			kolStarInBlock[k,3]=0;
		}
		for(int i=0;i<12;i++) {
			for(int j=0;j<6;j++) {
				if(newStarArr[i,j,2]==1) {
					GameObject ball = getBallByTag((int)newStarArr[i,j,1]);
					Properties ttt = ball.GetComponent <Properties>();
					// Clearing the bonus ball cancels its pending expiry and the bonus record.
					if(ttt.bonus) {
						Debug.Log("pered CancelInvoke destroyBonus");
						currBonusTag = -13;
						currBonusType = -13;
						CancelInvoke("destroyBonus");
						Debug.Log("!!!!!!!CancelInvoke destroyBonus");
					}
					Vector3 velBlokDest=new Vector3(ball.transform.position.x,ball.transform.position.y,ball.transform.position.z);
					iTween.RotateBy(ball,new Vector3(0,3,0),0.3f);
					Destroy(ball,0.3f);
					tagArray[(int)newStarArr[i,j,1]]=false;
					GameObject nowObj = (GameObject)Instantiate(particleVzriv, velBlokDest, Quaternion.identity);
					kolStarInBlock[(int)newStarArr[i,j,3],0]++;
					kolStarInBlock[(int)newStarArr[i,j,3],1]+=stars [i+6,j+6,2];
					kolStarInBlock[(int)newStarArr[i,j,3],2]+=stars [i+6,j+6,3];
				} else if(newStarArr[i,j,2]==0) {
				} else {
					GameObject ball = getBallByTag((int)newStarArr[i,j,1]);
					int otstup=(int)newStarArr[i,j,2];
					if(otstup<vremyaPoleta) {vremyaPoleta=otstup;}
					stars[i+6+otstup,j+6,0]=newStarArr[i,j,0];
					stars[i+6+otstup,j+6,1]=newStarArr[i,j,1];
					float vremPoleta=-0.2f*otstup;////скоростьПадения
					if(isTimeOut) {} else {
						iTween.MoveTo(ball,iTween.Hash("position",new Vector3(stars[i+6+otstup,j+6,2],stars[i+6+otstup,j+6,3],0),"time",vremPoleta,"delay",0.6f,"easeType","easeOutExpo"));}
					newStarArr[i+otstup,j,0]=newStarArr[i,j,0];
					newStarArr[i+otstup,j,1]=newStarArr[i,j,1];
					newStarArr[i,j,1]=-1;
				}
			}
		}
		// Two groups of 3 with kolBlokov 2 give 12 each, 24 in all; a single group of 4 gives 15.
		// tempScore is capped at levelScore.
		for(int i=0;i<10;i++) {
			int ttt=scoreBlock[(int)kolStarInBlock[i,0]];
			kolStarInBlock[i,3]=ttt;
			if(ttt>0) {if(kolBlokov>1) {score+=ttt*1.2f;tempScore+=ttt*1.2f;} else {score+=ttt;tempScore+=ttt;}
				if(tempScore>levelScore) {tempScore=levelScore;}
			}
		}
		// Whatever is still numbered here is a spawned ball that did not land on the board. In a
		// column with no match, that is all six.
		for(int i=6;i<12;i++) {
			for(int j=0;j<6;j++) {
				if(newStarArr[i,j,1]!=-1) {
					GameObject ball = getBallByTag((int)newStarArr[i,j,1]);
					Destroy(ball);
					tagArray[(int)newStarArr[i,j,1]] = false;
				}
			}
		}
		// vremyaPoleta holds the most negative offset; a 3-row fall waits 1.35 s, past the 0.6 s
		// delay and the 0.6 s tween. After a time-out nothing is scheduled, so the cascade stops.
		if(score>=levelScore) {
			Invoke ("gameWin",(-0.25f*vremyaPoleta+0.6f));
		} else if(isTimeOut) {
			
		} else {
			Invoke("scanArrayAndResult",-0.25f*vremyaPoleta+0.6f);
		}
	}
	
	/// <summary>
	/// Returns the lowest free number in 0..99, or -1 if all are taken.
	/// </summary>
	int svobTag() {
		for(int i=0;i<100;i++) {
			if(tagArray[i] == false) {return i;}
		}
		return -1;
	}
	
	/// <summary>
	/// Looks for a single slide that could make three in a row. Two adjacent balls (with the column
	/// on either side of them) or a gap pattern only need that colour somewhere in the needed
	/// column (or row), because that line can be slid to bring it in. The last two loops cover runs
	/// that wrap round the ends.
	/// </summary>
	bool hodIs() {
		for(int i=0;i<6;i++) {
			for(int j=0;j<5;j++) {
				if(newStarArr[i,j,0]==newStarArr[i,j+1,0]) {
					// For example, if columns 2 and 3 of a row match, it is true when that type
					// appears anywhere in column 4 or column 1. A gap match at columns 2 and 4
					// looks in column 3.
					if ((j<4 && provStolb(j+2,(int)newStarArr[i,j+1,0])) || (j>0 && provStolb(j-1,(int)newStarArr[i,j,0]))) {return true;}
				} else if(j<4 && newStarArr[i,j,0]==newStarArr[i,j+2,0] && provStolb(j+1,(int)newStarArr[i,j+2,0])) {return true;}
			}
		}
		for(int i=0;i<6;i++) {
			for(int j=0;j<5;j++) {
				if(newStarArr[j,i,0]==newStarArr[j+1,i,0]) {
					if ((j<4 && provStroki(j+2,(int)newStarArr[j+1,i,0])) || (j>0 && provStroki(j-1,(int)newStarArr[j,i,0]))) {return true;}
				} else if(j<4 && newStarArr[j,i,0]==newStarArr[j+2,i,0] && provStroki(j+1,(int)newStarArr[j+2,i,0])) {return true;}
			}
		}
		// Cells 0, 1 and 5 sliding right by one land at 1, 2 and 0; cells 0, 4 and 5 sliding left
		// by one land at 5, 3 and 4.
		for(int i=0;i<6;i++) {
			if(newStarArr[i,0,0]==newStarArr[i,1,0] && newStarArr[i,0,0]==newStarArr[i,5,0] ||
			   newStarArr[i,0,0]==newStarArr[i,4,0] && newStarArr[i,0,0]==newStarArr[i,5,0]) {return true;}
		}
		for(int i=0;i<6;i++) {
			if(newStarArr[0,i,0]==newStarArr[1,i,0] && newStarArr[0,i,0]==newStarArr[5,i,0] ||
			   newStarArr[0,i,0]==newStarArr[4,i,0] && newStarArr[0,i,0]==newStarArr[5,i,0]) {return true;}
		}
		return false;
	}
	
	/// <summary>
	/// True if the type appears in any row of column nomStolb; provStroki does the same along a
	/// row.
	/// </summary>
	bool provStolb(int nomStolb,int ballType) {
		for(int i=0;i<6;i++) {
			if(newStarArr[i,nomStolb,0]==ballType) {return true;}
		}
		return false;
	}
	
	bool provStroki(int nomStr,int ballType) {
		for(int i=0;i<6;i++) {
			if(newStarArr[nomStr,i,0]==ballType) {return true;}
		}
		return false;
	}
	
	/// <summary>
	/// Ticks once a second. Every bonusInterval ticks outside a scan, it flags a random board ball
	/// (Range excludes 6, giving cells 6..11) and schedules expiry in 15 s. During a scan the
	/// counter keeps climbing, so the bonus comes on the first free tick.
	/// </summary>
	void counterBonusStar() {
		counter++;
		if(counter>=bonusInterval && !isScanOrDel) {
			counter = 0;
			int rndStarY = (int)(6 + UnityEngine.Random.Range(0,6));
			int rndStarX = (int)(6 + UnityEngine.Random.Range(0,6));
			GameObject ball = getBallByTag((int)stars[rndStarY,rndStarX,1]);
			if(ball!=null) {
				Properties ttt = ball.GetComponent <Properties>();
				ttt.bonus=true;
				currBonusTag = (int)stars[rndStarY,rndStarX,1];
				currBonusType = (int)stars[rndStarY,rndStarX,0];
				Invoke("destroyBonus",15);
			}
		}
	}
	
	void destroyBonus() {
		// Acts only while the game is running and a bonus is recorded; the record is reset only if
		// the ball is found.
		if(!isGameOver && !isTimeOut && !isGameWin && currBonusTag != -13 && currBonusType != -13) {
			GameObject ball = getBallByTag (currBonusTag);
			if(ball!=null) {
				Properties ttt = ball.GetComponent <Properties>();
				ttt.bonus=false;
				currBonusTag = -13;
				currBonusType = -13;
			}
		}
	}
	
	/// <summary>
	/// Ignored after a time-out, which may already have ended the round.
	/// </summary>
	void gameWin() {if(!isTimeOut) {
			Debug.Log ("gameWin");
			// Cancelled so the startGame reached through nextLevel starts a single fresh repeat.
			CancelInvoke("counterBonusStar");
			isGameWin=true;labResult.text="You win!!!";
			otobrMaxScore ();
			Invoke ("nextLevel", 2f);
			coinsSumm+=kolCoinsForWin;
			radostSumm+=kolRadostForWin;
			// Stops any fall tween, explodes and destroys every board ball before the next level
			// builds a new board.
			for(int i=6;i<12;i++) {
				for(int j=6;j<12;j++) {
					GameObject ball = getBallByTag((int)stars [i,j,1]);
					Vector3 velBlokDest=new Vector3(ball.transform.position.x,ball.transform.position.y,ball.transform.position.z);
					GameObject nowObj = (GameObject)Instantiate(particleVzriv, velBlokDest, Quaternion.identity);
					nowObj.particleSystem.startDelay=0;
					iTween.Stop(ball);
					Destroy(ball);
				}
			}
		}
	}
	
	/// <summary>
	/// Stores the score, truncated to int, as the best score when it is higher, then shows the
	/// stored best and the coins accumulated so far.
	/// </summary>
	void otobrMaxScore() {
		if (score > Load.LoadInt (settings.keyMaxScorePuzzle)) {
			Save.SaveInt (settings.keyMaxScorePuzzle, (int)score);
		}
		labMaxScore.text = "Max score: " + Load.LoadInt (settings.keyMaxScorePuzzle);
		labYourRew.text = "Your reward: "+coinsSumm+" coins";
	}
	
	/// <summary>
	/// Adds the accumulated coins to the player's total and persists that total, then adds the
	/// accumulated radost.
	/// </summary>
	public void saveCoins() {
		playerProperties.myProp.kolMonet+=coinsSumm;
		Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();
		playerProperties.myProp.radost+=radostSumm;
		coinsSumm=0;radostSumm=0; // paid once: a later exit pays only what is earned after it
	}
	
	void vklTimeOut() {
		// Cancelling the pending rescan stops any cascade after the end.
		CancelInvoke("counterBonusStar");
		CancelInvoke("scanArrayAndResult");
		labResult.text="Time is up!";
		otobrMaxScore ();
		saveCoins();
		resultPanel.alpha = 1;
		animateBalls();
		// Board balls fly out and are removed at 0.7 s, while this removes at once any copies
		// numbered 100 and above left by a drag in progress.
		deleteBalls();
	}
	
	void vklGameOver() {
		// Reached only from a scan that found no match, so there is no pending rescan to cancel.
		CancelInvoke("counterBonusStar");
		labResult.text="No more moves";
		otobrMaxScore ();
		saveCoins();
		resultPanel.alpha = 1;
		animateBalls();
		deleteBalls();
	}
	
	void animateBalls() {
		for(int i=6;i<12;i++) {
			for(int j=6;j<12;j++) {
				float rndY;
				float rndX;
				GameObject ball = getBallByTag((int)stars [i,j,1]);
				// Rows 9..11 fly up and rows 6..8 down; columns 9..11 go right and 6..8 left. The
				// distance is 5..8 units (the integer Range excludes 9) over 0.2..0.7 s.
				if(i>8) {rndY=ball.transform.position.y+UnityEngine.Random.Range(5,9);} else {rndY=ball.transform.position.y-UnityEngine.Random.Range(5,9);}
				if(j>8) {rndX=ball.transform.position.x+UnityEngine.Random.Range(5,9);} else {rndX=ball.transform.position.x-UnityEngine.Random.Range(5,9);}
				float vremya=UnityEngine.Random.Range(0.2f,0.7f);
				iTween.Stop(ball);
				iTween.MoveTo(ball,iTween.Hash("position",new Vector3(rndX,rndY,0),"time",vremya,"delay",0,"easeType","easeOutCirc"));
			}
		}
		// The 0.7 s delay matches the longest tween.
		Invoke("delMyBalls",0.7f);
	}
	
	void delMyBalls () {
		for(int i=6;i<12;i++) {
			for(int j=6;j<12;j++) {
				GameObject ball = getBallByTag((int)stars [i,j,1]);
				iTween.Stop(ball);
				Destroy(ball);
			}
		}
	}
	
	/// <summary>
	/// Destroys only balls numbered 100 or more, which are the wrap copies.
	/// </summary>
	void deleteBalls () {
		GameObject[] array=GameObject.FindGameObjectsWithTag ("tagBall");
		foreach (GameObject ball in array) {
			Properties ttt = ball.GetComponent <Properties>();
			if(ttt.myTag>=100) {
				Destroy(ball);
			}
		}
	}
}
