using UnityEngine;

public class fallingBallController : MonoBehaviour {
	
	public static fallingBallController thisScr;
	public int lives = 3; // kol-o zizneq
	public GameObject ballPrefab;
	public float[] speedCreateBall; // skor sozdania mechey (zavisit ot vremeni) - v levele n rassonat ca myaso

	public int curLevel; // tekuishiy level
	private double myTime; // tekuishee vremq (v sec)
	public int score; // kol-o ballov
	public int ballScore;  // vse potom na 1 bol'she
	public double gameTime;

	public bool isGameOver=false;
	public bool isTryAgain=false; // false esli propysk lichnyh razrushen
	public bool isMustTryAgain=false; // est' propysk lichnyh, jdu uihoda PERVOGO v zale
	public bool isObrOtschet=false; // obratnyi otschet do nachala igri
	public bool isNextLevel=false; // perexod na sled level
	public bool isMustNextLevel=false; // vse lichnye vnizy, uje mojno pereyti na next level
	public int kolCoinsForWin; // kol-o nagrad na next level
	public int kolRadostForWin; // kol-o nagrad na next level
	private int coinsSumm;
	private int radostSumm;
	
	int schet;
	
	private GameObject[] livesObj;

	UIPanel resultPanel;
	UILabel labTime;
	UILabel labScore;
	UILabel labHighScore;
	UILabel labLives;
	UILabel labYourResult;
	UILabel labMaxScore;
	UILabel labOtschet;
	UILabel labLevel;
	UILabel labYourRewards;

	
	// Use this for initialization
	void Start () {
		// Static handle that balls and the player use to reach this controller; the last one
		// started wins.
		thisScr=this;
		resultPanel=GameObject.Find("resultPanel").GetComponent<UIPanel>();
		labTime=GameObject.Find("labTime").GetComponent<UILabel>();
		labScore=GameObject.Find("labScore").GetComponent<UILabel>();
		labYourResult=GameObject.Find("labResult").GetComponent<UILabel>();
		labMaxScore=GameObject.Find("labMaxHight").GetComponent<UILabel>();
		labOtschet=GameObject.Find("labOtschet").GetComponent<UILabel>();
		labYourRewards=GameObject.Find("labYourRew").GetComponent<UILabel>();
		
		// Exactly three life icons, named life0 to life2, are expected; otobrLives shows the first
		// `lives` of them.
		livesObj=new GameObject[3];
		for (int i = 0; i < 3; ++i) {
			livesObj[i]=GameObject.Find("life"+i);
		}
		newGame();
	}

	private void newGame(){

		// A restart drops the waits, spawning and countdown of the game before it.
		CancelInvoke();
		isTryAgain=false;
		isMustTryAgain=false;
		isNextLevel=false;
		isMustNextLevel=false;
		isGameOver=false;
		// The countdown flag blocks the level timer and ball spawning until obrOtschet clears it.
		isObrOtschet=true;
		curLevel=0;
		
		score=0;
		myTime=0;
		
		lives=3;
		coinsSumm=0;
		radostSumm=0;
		
		schet=3;
		labOtschet.text=""+schet;
		InvokeRepeating("obrOtschet", 1, 1);
		
		otobrLives();
	}

	void otobrLives () {
		for (int i = 0; i < 3; ++i) {
			if (i+1<=lives) {
				livesObj[i].SetActive(true);
			} else {
				livesObj[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Runs every second from one second after newGame: shows 3, 2, 1, "Start", then starts
	/// spawning about four seconds in.
	/// </summary>
	private void obrOtschet(){
		schet--;
		if (schet>0) {
			labOtschet.text = ""+schet;
		} else if (schet==0) {
			labOtschet.text = "Start";
		} else if (schet==-1) {
			isObrOtschet=false;
			labOtschet.text = "";
			CancelInvoke("obrOtschet");
			// speedCreateBall needs an entry for every level reached, since curLevel grows by one
			// per completed level.
			InvokeRepeating("createNewBall", 0.1f, speedCreateBall[curLevel]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The level timer runs only during live play. At gameTime spawning stops, and the level
		// ends once the falling balls are gone.
		if (!isGameOver && !isObrOtschet && !isNextLevel && !isMustNextLevel && !isTryAgain && !isMustTryAgain) {
			myTime+=Time.deltaTime;
			if (myTime>=gameTime){
				isMustNextLevel=true;
				CancelInvoke("createNewBall");
			}
		}

 
		// After a hit, wait until no tagged balls remain so play resumes on an empty field.
		if (isMustTryAgain) {
			GameObject[] obs = GameObject.FindGameObjectsWithTag("fallingBall");
			if (obs.Length==0) {
				isMustTryAgain=false;
				isTryAgain=true;
				if (lives==1) labOtschet.text="Last live";
				else labOtschet.text="Try again";
				Invoke("tryAgain", 1.0f);
			}
		}

		if (isMustNextLevel) {
			GameObject[] obs = GameObject.FindGameObjectsWithTag("fallingBall");
			if (obs.Length==0) {
				isMustNextLevel=false;
				nextLevel();
			}
		}

		zapolnLabs();
	}

	private void tryAgain(){
		isTryAgain=false;
		labOtschet.text="";
		InvokeRepeating("createNewBall", 0.1f, speedCreateBall[curLevel]);
	}
	
	private void createNewBall(){
		
		float x=Random.Range(-1.9f, 1.9f);
		
		GameObject mech = Instantiate(ballPrefab, new Vector3(x,6,0), Quaternion.identity) as GameObject;
		
	}
	

	
	public void ballIntersect(){
		// Spawning stops on every hit and restarts from tryAgain.
		CancelInvoke("createNewBall");

		// Keeps lives from going below zero.
		if (lives>0){
			lives--;
			if (lives<=0){
				gameOver();
			} else {
				isMustTryAgain=true;
			}
		}
		otobrLives();
	}

	public void ballPast(){
		score+=ballScore;
	}

	
	/// <summary>
	/// The result panel is filled first, while score and coinsSumm still hold this game's values.
	/// </summary>
	private void gameOver(){
		isGameOver=true;
		CancelInvoke("createNewBall");
		showResultPanel();
		destroyBalls();
		saveNagradi();
	}

	public void saveNagradi() {
		
		// Coins are written to storage; radost is only added in memory here. What is paid is
		// cleared, so a later exit pays only what is earned after it.
		playerProperties.myProp.kolMonet+=coinsSumm;
		Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();
		playerProperties.myProp.radost+=radostSumm;
		coinsSumm=0;
		radostSumm=0;
	}
	
	private void destroyBalls(){
		GameObject[] allBalls=GameObject.FindGameObjectsWithTag("fallingBall");
		foreach (GameObject ball in allBalls) {
			Destroy(ball);
		}
	}
	
	private void nextLevel(){
		isNextLevel=true;
		// Rewards build up per completed level and are credited only at game over.
		coinsSumm+=kolCoinsForWin;
		radostSumm+=kolRadostForWin;
		myTime=0;
		curLevel++;
		labOtschet.text="Level Complete";
		Invoke("changeLabNL", 1.0f);
	}
	
	private void changeLabNL(){
		labOtschet.text="Next Level";
		Invoke("startNextLev", 0.5f);
	}
	
	private void startNextLev(){
		isNextLevel=false;
		labOtschet.text="";
		InvokeRepeating("createNewBall", 0.1f, speedCreateBall[curLevel]);
	}
		
	public void restartGame(){
		hideResultPanel();
		newGame();
	}
	
	void zapolnLabs(){
		// Remaining time, e.g. gameTime 90, myTime 15.4: dif 74.6, min 1, sec 14, shown "01:14".
		// Hours are computed but not shown.
		double dif=gameTime-myTime;
		int hr = (int)dif / 3600;
		int min=(int)(dif-(hr*3600)) / 60;
		int sec=(int)(dif-(hr*3600)-(min*60));
		
		labTime.text=string.Format("Time: {0:D2}:{1:D2}", min, sec);
		labScore.text="Score: "+score;
	}
	
	
	private void showResultPanel() {
		int maxScore=Load.LoadInt(settings.keyMaxScoreFallingBall);

		
		// The stored best is overwritten only when beaten.
		if (score>maxScore) {
			maxScore=score;
			Save.SaveInt(settings.keyMaxScoreFallingBall, maxScore);
		}
		
		labYourResult.text="Your score: "+score;
		labMaxScore.text="Max score: "+maxScore;
		labYourRewards.text="Your reward: "+coinsSumm+" coins";
		if (resultPanel!=null) {
			resultPanel.alpha=1;
		}
	}
	private void hideResultPanel() {
		if (resultPanel!=null) {
			resultPanel.alpha=0;
		}
	}
}
