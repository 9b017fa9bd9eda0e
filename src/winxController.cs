/*
 * Runs a timed rotation puzzle over a series of levels. Start loads every image under winxBigPic,
 * finds the result labels, copies the per-level time limits and calls newPuzzle. newPuzzle removes
 * the old tiles, resets the timer and picks an unused image different from the last one. 0.05 s
 * later createCells builds a 3 by 4 grid and loadPicsInCells gives each cell a cut of the image at
 * a random quarter turn. Tile clicks turn a tile and call proveritPuzzle; once every tile is
 * upright, gameWin records the time, adds to the running reward and moves on one second later. If
 * FixedUpdate's timer reaches the level limit, gameOver pays the reward and shows the results.
 */
using UnityEngine;

public class winxController : MonoBehaviour {
	
	public static winxController thisScript;
	
	/// <summary>
	/// Prefix of the saved flag for each image index; true marks that image as already used.
	/// </summary>
	public static string keyOpenPuzzle = "keyOpenPuzzle";
	
	public GameObject cellPrefab;
	public UIPanel resultPlashka;
	public UILabel labTime;
	public UILabel labResult;
	public UILabel labMaxHeight;
	public UILabel labMyTime;
	public UILabel labYourRew;
	
	public double[] gameTime;
	public int[] levelsTime;
	public int kolCoinsForWin;
	public int ptRadostForWin;
	
	/// <summary>
	/// Grid centre in the anchor's local units; 3 by 4 cells of 200 span 600 by 800 around it.
	/// </summary>
	Vector2 centerPoint = new Vector2(0, -45);

	int cellCountY = 4;
	int cellCountX = 3;
	int cellWidth = 200;
	
	UnityEngine.Object [] bigPicObjArray;
	int randomPicNumb;
	/// <summary>
	/// No image index reaches this value, so only the saved flags limit the first pick.
	/// </summary>
	int oldPicNumb = 1000000;
	double myTime;
	Texture2D myText;
	/// <summary>
	/// Set after a win or loss; it stops the timer and blocks tile turns until newPuzzle clears it.
	/// </summary>
	[HideInInspector] public bool isEndGame;
	int coinsSumm;
	int radostSumm;

	public int winxLevel;

	void Awake()
	{
		thisScript = this;
	}

	void Start () {
		bigPicObjArray = Resources.LoadAll ("winxBigPic/");
		
		resultPlashka = GameObject.Find ("resultPanel").GetComponent <UIPanel>();
		labTime = GameObject.Find ("labTime").GetComponent <UILabel>();
		labResult = GameObject.Find ("labResult").GetComponent <UILabel>();
		labMaxHeight = GameObject.Find ("labMaxTime").GetComponent <UILabel>();
		labMyTime = GameObject.Find ("labYourTime").GetComponent <UILabel>();
		labYourRew = GameObject.Find ("labYourRew").GetComponent <UILabel>();
		
		// The limits are copied into doubles so the timer can be compared with them and capped at
		// them.
		gameTime = new double[levelsTime.Length];
		for (int i = 0; i < levelsTime.Length; i++)
		{
			gameTime[i] = levelsTime[i];
		}
		
		newPuzzle();
	}
	
	public void restartPuzzle()
	{
		Application.LoadLevel ("puzzleWinx");
	}
	
	void deleteCells()
	{
		GameObject [] cells = GameObject.FindGameObjectsWithTag("cellTag");
		foreach (GameObject G in cells)
		{
			// The tile's texture was cut for this puzzle alone.
			Destroy (G.GetComponentInChildren <UITexture>().mainTexture);
			Destroy (G);
		}
	}
	
	void createCells()
	{
		Debug.Log ("createCells()");
		for (int i = 0; i < cellCountY; i++)
		{
			for (int j = 0; j < cellCountX; j++)
			{
				// With 3 columns of 200, j 0..2 give x -200, 0, 200; with 4 rows, i 0..3 give y
				// 255, 55, -145, -345, top row first.
				float PosX = centerPoint.x - (cellCountX / 2f - 0.5f) * cellWidth + j * cellWidth;
				float PosY = centerPoint.y + (cellCountY / 2f - 0.5f) * cellWidth - i * cellWidth;
					
				// подгружаем префаб клетки
				GameObject cellObj = (GameObject) Instantiate (cellPrefab);
				// Names run from cell00 to cell32, row then column; loadPicsInCells and
				// proveritPuzzle find the cells by these names.
				cellObj.name = "cell" + i + j;
				cellObj.transform.parent = GameObject.Find ("AnchorCenter").transform;
				cellObj.transform.localPosition = new Vector3(PosX, PosY, 0);
				cellObj.transform.localScale = new Vector3(1,1,1);
				BoxCollider myBoxCol = cellObj.GetComponentInChildren <BoxCollider>();
				myBoxCol.size = new Vector3(cellWidth, cellWidth);
				
				// ставим размеры картинке из пререфаба
				GameObject myTexObj = cellObj.transform.FindChild("Texture").gameObject;
				myTexObj.transform.localScale = new Vector3(cellWidth, cellWidth, 1);
			}
		}
		
		// Filling happens right after creation, so myText must already have been set by newPuzzle.
		loadPicsInCells();
	}
	
	void newPuzzle()
	{
		Debug.Log ("newPuzzle()");
		deleteCells();
		// Destroy completes only at the end of the frame, so building the new cells a little later
		// keeps GameObject.Find by name from returning an old cell.
		Invoke ("createCells", 0.05f);
		myTime = 0;
		hideResult();
		isEndGame = false;
		
		proverkaOpenedPuzzle();
		
		// ищем новую картинку
		bool isFind = true;
		// Draws until the image has no true flag and differs from the last one;
		// proverkaOpenedPuzzle has just cleared every flag if all images were used.
		while (isFind)
		{
			randomPicNumb = Random.Range(0, bigPicObjArray.Length);
			
			if ( !(Load.LoadBool (keyOpenPuzzle + randomPicNumb)) && randomPicNumb != oldPicNumb )
			{
				isFind = false;
				Save.SaveBool (keyOpenPuzzle + randomPicNumb, true);
			}
		}
		oldPicNumb = randomPicNumb;
		
		myText = (Texture2D) bigPicObjArray[randomPicNumb];
	}
	
	void loadPicsInCells()
	{
		for (int i = 0; i < cellCountY; i++)
		{
			for (int j = 0; j < cellCountX; j++)
			{	
				// Texture pixel rows count from the bottom, so cut row i goes to grid row
				// cellCountY-1-i: cut 0 lands in the bottom row. The image must cover 600 by 800
				// pixels.
				Texture2D tmpText = getTexFromTexByRect (myText, new Rect(j * cellWidth, i * cellWidth, cellWidth, cellWidth));
				GameObject cellObj = GameObject.Find ("cell" + (cellCountY - 1 - i) + j);
				UITexture cellText = cellObj.GetComponentInChildren <UITexture>();
				cellText.mainTexture = tmpText;
				// Tiles start at 0, 90, 180 or 270 degrees; a tile drawn at 0 is already upright.
				cellText.gameObject.transform.localEulerAngles = new Vector3(0, 0, 
				                                                             90 * Random.Range(0, 4));
			}
		}
	}
	
	Texture2D getTexFromTexByRect (Texture2D texForCut, Rect rectForCut)
	{
		// Builds a new texture from the rectangle's pixels, so the source must be readable; each
		// tile texture is later destroyed in deleteCells.
		Color [] myColors = texForCut.GetPixels((int)rectForCut.x, (int)rectForCut.y, (int)rectForCut.width, (int)rectForCut.height);
		Texture2D newText = new Texture2D((int)rectForCut.width, (int)rectForCut.height);
		newText.filterMode = FilterMode.Point;
		newText.SetPixels (myColors);
		newText.Apply();
		return newText;
	}
	
	public void proveritPuzzle()
	{
		int kol = 0;
		
		for (int i = 0; i < cellCountY; i++)
		{
			for (int j = 0; j < cellCountX; j++)
			{	
				GameObject cellObj = GameObject.Find ("cell" + (cellCountY - 1 - i) + j);
				UITexture cellText = cellObj.GetComponentInChildren <UITexture>();
				// Unity reports z in 0..360, so four -90 turns bring a tile back to about 0; any
				// angle above 1 degree counts as unsolved.
				if (cellText.transform.localEulerAngles.z > 1)
				{
					kol++;
				}
			}
		}
		
		if(kol == 0)
		{
			gameWin();
		}
	}
	
	void gameWin()
	{
		labResult.text = "You win!!!";
		
		// записываем время
		if ( myTime < Load.LoadFloat (settings.keyMinTimePuzzle + winxLevel) ||  Load.LoadFloat (settings.keyMinTimePuzzle + winxLevel) < 1)
		{
			Save.SaveFloat (settings.keyMinTimePuzzle + winxLevel, (float)myTime);
		}
		
		// Coins and radost keep adding up across levels until saveNagradi pays them out; the
		// reward shown counts this win.
		coinsSumm += kolCoinsForWin;
		radostSumm += ptRadostForWin;
		
		zapolnitResults();
		isEndGame = true;
		// The next level starts after one second.
		Invoke ("nextLevel", 1);
	}
	
	public void nextLevel()
	{
		winxLevel++;
		// Past the last level, winxLevel stays at the final index, so the last level repeats.
		if (winxLevel > levelsTime.Length - 1)
		{
			winxLevel = levelsTime.Length - 1;
		}
		
		newPuzzle();
	}
	
	public void restartLevel()
	{
		// Goes back to level 0 without paying out or clearing the running reward.
		winxLevel = 0;
		newPuzzle();
	}
	
	void zapolnitResults()
	{
		// меняем время
		int h = (int)myTime / (60*60);
		int m = (int)(myTime - h*60*60) / (60);
		int s = (int)(myTime - h*60*60 - m*60);
		labMyTime.text = string.Format("Your time:  {0:D2}:{1:D2}", m, s);
			
		// получаем общий результат
		double str = Load.LoadFloat (settings.keyMinTimePuzzle + winxLevel);
		h = (int)str / (60*60);
		m = (int)(str - h*60*60) / (60);
		s = (int)(str - h*60*60 - m*60);
		labMaxHeight.text = string.Format("Min time:  {0:D2}:{1:D2}", m, s);
		
		// количество монет
		labYourRew.text = "Your reward: " + coinsSumm + " coins";
	}
	
	void showResult()
	{
		resultPlashka.alpha = 1;
	}
	
	void hideResult()
	{
		resultPlashka.alpha = 0;
	}
	
	void proverkaOpenedPuzzle()
	{
		int kolOpenedPuzzle = 0;
		
		for (int i = 0; i < bigPicObjArray.Length; i++)
		{
			// Counts images whose flag is still false; zero means all images were used, and then
			// every flag is cleared.
			if (!Load.LoadBool(keyOpenPuzzle + i))
			{
				kolOpenedPuzzle++;
			}
		}
		
		// если все  пазлы пройдены ??!!
		if (kolOpenedPuzzle == 0)
		{
			for (int i = 0; i < bigPicObjArray.Length; i++)
			{
				Save.SaveBool(keyOpenPuzzle + i, false);
			}
		}
	}
	
	void Update () {
		
	}

	void FixedUpdate () {
		if (!isEndGame)
		{
			myTime += Time.deltaTime;
			// Inside FixedUpdate, Time.deltaTime is the fixed step. At the limit the timer is
			// capped at the limit and the round is lost.
			if (myTime >= gameTime[winxLevel])
			{
				myTime = gameTime[winxLevel];
				gameOver();
			}
			zapolnTimeLab();
		}
	}

	void zapolnTimeLab()
	{
		// меняем время
		double myTimeOst = gameTime[winxLevel] - myTime;
		int h = (int)myTimeOst / (60*60);
		int m = (int)(myTimeOst - h*60*60) / (60);
		int s = (int)(myTimeOst - h*60*60 - m*60);
		labTime.text = string.Format("Time:  {0:D2}:{1:D2}", m, s);
	}
	
	public void saveNagradi ()
	{
		// Adds the running coins to the player's total, saves it and updates it through settings.
		playerProperties.myProp.kolMonet += coinsSumm;
		Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();
		
		playerProperties.myProp.radost += radostSumm;
		// Paid once: a later exit or restart starts from 0.
		coinsSumm = 0;
		radostSumm = 0;
	}

	void gameOver()
	{
		labResult.text = "Game over!!!";
		
		// записываем время
		if ( Load.LoadFloat (settings.keyMinTimePuzzle + winxLevel) < 1 )
		{
			Save.SaveFloat( settings.keyMinTimePuzzle + winxLevel, (float) myTime);
		}
		
		zapolnitResults();
		// сохраняем монетки
		saveNagradi();
		isEndGame = true;
		// The result panel is shown here; gameWin fills the same labels without showing it.
		showResult();
		
	}
	
}
