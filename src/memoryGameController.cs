/*
 * Runs a 4×3 memory card game. On start it loads the pictures from Resources, finds the UI labels
 * by name, deals each picture number to two random grid cells and shows their textures. Picture
 * buttons report clicks through the static thisScr instance, and clicked buttons are hidden and
 * queued in pairs, each pair being compared after a short delay. A match raises the score and
 * hides both cells, while a miss shows the buttons again and lowers the score. The game ends when
 * the score drops below zero, the time runs out, or no cell is left active, which pays the coin
 * reward.
 */
using UnityEngine;

public class memoryGameController : MonoBehaviour
{
	public static memoryGameController thisScr;
	
	public int score=10;
	public UIPanel panelEndGame;
	public UILabel labScore;
	public UILabel labTime;
	public UILabel labEndGame;
	public UILabel labMaxScore;
	public UILabel labYourRew;
	
	public double gameTime; //время, в течение которого нужно отгадать все картинки
	public int kolCoinsForWin; //количество монет, выигранных при победе 
	public int ptRadostForWin;
	public int addScore=3;
	public int subtrScore=1;
	
	/// <summary>
	/// Picture number for each grid cell, indexed [row, column], where -1 marks a cell not yet
	/// dealt.
	/// </summary>
	private int[,] numbArray=new int[4,3];
	/// <summary>
	/// Next free slot in buttArray, cycling through 0 to 3 so that a second pair can be opened
	/// while the first is still waiting for its check.
	/// </summary>
	private int butInd=0;
	private int randPicNumb=0;
	private int iMax=4; private int jMax=3;
	
	private bool isGameOver=false;
	private bool isGameWin=false;
	
	private double myTime=0; //для измерения времени игры
	private Object[] pictArray;
	private GameObject[] buttArray;
	
	void Start()
	{
		thisScr=this;
		
		pictArray=Resources.LoadAll("memoryGame/");
		buttArray=new GameObject[4];
			
		panelEndGame=GameObject.Find("resultPanel").GetComponent<UIPanel>();
		labScore=GameObject.Find("labScore").GetComponent<UILabel>();
		labTime=GameObject.Find("labTime").GetComponent<UILabel>();
		labEndGame=GameObject.Find("labResult").GetComponent<UILabel>();
		labMaxScore=GameObject.Find("labMaxHight").GetComponent<UILabel>();
		labYourRew=GameObject.Find("labYourRew").GetComponent<UILabel>();
		hideEndGamePlashka();
		
		newGame();
		
		zapolnLabScore();
		zapolnTimeLab();
	}
	
	private void newGame()
	{		
		zapolnitMassiv();
		zapolnitTexturi();
	}
	
	private void zapolnitMassiv()
	{
		//обнуляем 2-мерный массив
		for(int i=0; i<iMax; i++)
		{
			for(int j=0; j<jMax; j++)
			{
				numbArray[i,j]=-1;
			}
		}
		
		//присваиваем 2-м ячейкам одинаковые номера
		bool ok=true;
		// Deals one pair per pass until no cell holds -1, so the 12 cells take six pairs and at
		// least six loaded pictures are needed for the search below to find a new number each
		// time.
		while(ok)
		{
			int i=0; int j=0;
			//первой ячейке присваиваем случайный номер
			while(numbArray[i,j]>-1)
			{
				i=Random.Range(0,iMax);
				j=Random.Range(0,jMax);
			}
			
			int i1=0; int j1=0;
			//2-й ячейке тоже присваиваем случайный номер
			while(numbArray[i1,j1]>-1 || (i==i1 && j==j1))
			{
				i1=Random.Range(0,iMax);
				j1=Random.Range(0,jMax);
			}
			
			//у двух выбранных ячеек одинаковый случайный номер картинки          
			bool ok2=true;
			// Draws picture numbers until one turns up that no cell uses yet, so each picture
			// lands on exactly two cells.
			while(ok2)
			{
				randPicNumb=Random.Range(0,pictArray.Length);
				
				bool ok3=false;
				for(int k=0; k<iMax; k++)
				{
					for(int l=0; l<jMax; l++)
					{
						if(numbArray[k,l]==randPicNumb)
						{
							ok3=true;
							break;
						}
					}
					if(ok3)
					{
						break;
					}
				}
				
				if(!ok3)
				{
					ok2=false;
				}
			}
			
			numbArray[i,j]=randPicNumb;
			numbArray[i1,j1]=randPicNumb;
			
			ok=false;
			for(int k=0; k<iMax; k++)
			{
				for(int l=0; l<jMax; l++)
				{
					if(numbArray[k,l]==-1)
					{
						ok=true;
						break;
					}
				}
				if(ok)
				{
					break;
				}
			}
		}
	}
	
	private void zapolnitTexturi()
	{
		for(int i=0; i<iMax; i++)
		{
			for(int j=0; j<jMax; j++)
			{
				// Array row i maps to the scene cell named with row iMax-1-i, so numbArray[0,2]
				// fills cell32.
				GameObject cell=GameObject.Find("cell"+(iMax-1-i)+j);
				UITexture pic=cell.GetComponentInChildren<UITexture>();
				//берем (i,j)-ю ячейку массива numbArray, получаем случайный номер, сразу же по номеру грузим текстуру
				pic.mainTexture=(Texture2D)pictArray[numbArray[i,j]];
				cell.GetComponent<cellProperty>().nomPic=numbArray[i,j];
			}
		}
	}
	
	public void butClick(GameObject but) //вызывается из скрипта pokazPic на объекте Pic0.. Pic11
	{
		if(buttArray[butInd]==null && !isGameOver)
		{
			but.SetActive(false);
			buttArray[butInd]=but;
			butInd++;
			
			// The first click fills slot 0 and the second fills slot 1, which schedules
			// checkEqualFirst. The third and fourth fill slots 2 and 3, reset butInd to 0 and
			// schedule checkEqualSecond. A click that reaches a slot its check has not yet cleared
			// is ignored.
			if(butInd%2==0)
			{
				if(butInd==2)
				{
					Invoke("checkEqualFirst",0.6f);
				}
				else
				{
					butInd=0;
					Invoke("checkEqualSecond",0.6f);
				}
			}
		}		
	}
	
	private void checkEqualFirst()
	{
		bool ok=checkEqual(0,1);
		if(ok)
		{
			addScoreFunc();
			deletePics(0,1);
		}
		else
		{
			actFirstButts();
			subtrScoreFunc();
		}
	} 
	
	private void checkEqualSecond()
	{
		bool ok=checkEqual(2,3);
		if(ok)
		{
			addScoreFunc();
			deletePics(2,3);
		}
		else
		{
			actSecondButts();
			subtrScoreFunc();
		}
	}
	
	private void addScoreFunc()
	{
		score+=addScore;
		zapolnLabScore();
	}
	
	private void subtrScoreFunc()
	{
		score-=subtrScore;
		// Below zero the game ends, and the score label keeps its last non-negative value.
		if(score<0)
		{
			gameOver();
		}
		else
		{
			zapolnLabScore();
		}
	}
	
	private void gameOver()
	{
		isGameOver=true;
		// A pair still waiting for its check is not counted after the end.
		CancelInvoke("checkEqualFirst");
		CancelInvoke("checkEqualSecond");
		labEndGame.text="Game Over";
		labMaxScore.text="max score: "+Load.LoadInt(settings.keyMaxScoreMemoryGame);
		labYourRew.text="Your reward: 0 coins";
		showEndGamePlashka();
	}
	
	private void zapolnLabScore()
	{
		labScore.text="Score: "+score;
	}
	
	private bool checkEqual(int first, int second)
	{
		// Buttons are children of their cells, and the cellProperty on each cell holds the picture
		// number set in zapolnitTexturi.
		GameObject but1=buttArray[first].gameObject.transform.parent.gameObject;
		GameObject but2=buttArray[second].gameObject.transform.parent.gameObject;
		if(but1.GetComponent<cellProperty>().nomPic==but2.GetComponent<cellProperty>().nomPic) //если номер картинки одинаковый
		{
			return true;
		}
		return false;
	}
	
	private void deletePics(int nom1, int nom2)
	{
		GameObject but1=buttArray[nom1].gameObject.transform.parent.gameObject;
		GameObject but2=buttArray[nom2].gameObject.transform.parent.gameObject;
		// Deactivating the cells hides them from GameObject.Find, which checkGameEnd depends on.
		but1.SetActive(false);
		but2.SetActive(false);
		buttArray[nom1]=null;
		buttArray[nom2]=null;
		
		checkGameEnd();
	} 
	
	private void actFirstButts()
	{
		setButActive(0);
		setButActive(1);
	}
	
	private void actSecondButts()
	{
		setButActive(2);
		setButActive(3);
	}
	
		
	private void setButActive(int ind)
	{
		buttArray[ind].SetActive(true);
		buttArray[ind]=null;
	}
	
	private void checkGameEnd()
	{
		bool ok=false;
		for(int i=0; i<iMax; i++)
		{
			for(int j=0; j<jMax; j++)
			{
				// GameObject.Find returns only active objects, so any cell found here means a pair
				// is still left. If none is found, the game is won.
				GameObject but=GameObject.Find("cell"+(iMax-1-i)+j);
				if(but!=null)
				{
					ok=true;
					break;
				}
			}
			if(ok)
			{
				break;
			}
		}
		
		if(!ok)
		{
			gameWin();
		}
	}
	
	private void gameWin()
	{
		isGameWin=true;
		labEndGame.text="You win!";
		// The stored best score is replaced only when this win beats it.
		if(score>Load.LoadInt(settings.keyMaxScoreMemoryGame))
		{
			Save.SaveInt(settings.keyMaxScoreMemoryGame,score);
		}
		
		labMaxScore.text="max score: "+Load.LoadInt(settings.keyMaxScoreMemoryGame);
		labYourRew.text="Your reward: "+kolCoinsForWin+" coins";
		
		showEndGamePlashka();
		
		// The coin reward is added to the player's total, which is then saved and passed on
		// through settings.updateKeychainCoins.
		playerProperties.myProp.kolMonet+=kolCoinsForWin;
		Save.SaveInt(settings.keyKolCoins,playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();
		
		playerProperties.myProp.radost+=ptRadostForWin;
	}
	
	private void showEndGamePlashka()
	{
		panelEndGame.alpha=1;
	}
	
	private void hideEndGamePlashka()
	{
		panelEndGame.alpha=0;
	}
	
	public void newMemoryGame() //вызывается после нажатия кнопки restart в конце игры
	{
		Application.LoadLevel("MemoryGame");
	}
	
	
// Update is called once per frame
	void Update ()
	{	
	}
	
	void FixedUpdate()
	{
		// The clock runs only while neither end state is set, and inside FixedUpdate
		// Time.deltaTime gives the fixed timestep.
		if(!isGameOver && !isGameWin)
		{
			myTime+=Time.deltaTime;
			if(myTime>=gameTime)
			{
				// Clamping makes the time label show 00:00 once the time is up.
				myTime=gameTime;
				gameOver();
			}
			zapolnTimeLab();
		}
	}
	
	private void zapolnTimeLab()
	{
		double gameTime1=gameTime-myTime;
		// With 125.7 seconds left, hours is 0, minut is 2 and second is 5, shown as 02:05, because
		// hours is never displayed.
		int hours=(int)gameTime1/3600;
		int minut=(int)(gameTime1-hours*3600)/60;
		int second=(int)(gameTime1-hours*3600-minut*60);
		labTime.text=string.Format("Time: {0:D2}:{1:D2}",minut,second);
	}
}
