/*
 * Keeps the pet's persistent stats (coins, level, experience, tonus, radost, sitost, dirt and
 * timers) on one object that survives scene loads and is reachable as the static myProp. Awake
 * either seeds and saves defaults on the first launch or reloads the saved values and ages them by
 * the minutes since the saved quit time through pereschetSvoistv. Each frame Update drains or
 * refills the three stats according to the activity flags, pays coins and experience when a stat
 * refills after dropping below its threshold, and raises the level when experience suffices.
 * Pausing saves everything through savePlayerProps and schedules local reminders; resuming ages
 * the stats again and cancels them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class playerProperties : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; Update itself writes coins through it.
	/// </summary>
	public static playerProperties myProp;
	public int kolMonet;
	/// <summary>
	/// myLevel is 1-based: every per-level array below is read at index myLevel-1.
	/// </summary>
	public int myLevel, maxLevel;
	public int myOpit;
	public float tonus, radost, sitost;
	/// <summary>
	/// Six dirt values, each capped at 100 by Update; later launches replace this array with the
	/// saved one.
	/// </summary>
	public float[] dirtyArray;
	public string skinName;
    public string hatName, shoesName, tieName;
    public bool isRecord;
	public bool isPlay;
	
	/// <summary>
	/// Per-level maximum tonus, sitost and radost, and the experience needed to level up, all
	/// indexed by myLevel-1.
	/// </summary>
	public int[] tonusPtInLevArr;
	public int[] sitostPtInLevArr;
	public int[] radostPtInLevArr;
    public int[] opitPtInLevArray;
	
	/// <summary>
	/// Rates per minute: uv* values are points gained (uvTonusPtMin per level), um* values are
	/// percent of the level maximum lost; dirt instead gains uvDirtyProc every uvDirtyTime minutes.
	/// </summary>
	public float[] uvTonusPtMin;
	public float umTonusProcMin;
    public float umTonusProcMinGame;
	public float umSitostProcMin;
    public float umSitostProcMinGame;
	public float umRadostProcMin;
    public float umRadostProcMinSleep;
	public int uvRadostPtMin;
    public float uvDirtyProc, uvDirtyTime;          // %   мин
    public float uvDirtyTimeFood;
	
	/// <summary>
	/// A stat falling below its porog value arms that stat's reward; the coinsPorog* and opitPorog*
	/// arrays, indexed by myLevel-1, give the coins and experience paid when it then refills to the
	/// level maximum.
	/// </summary>
	public float porogTonusa, porogRadosti, porogSitosti;
	public int[] coinsPorogTonusa;
	public int[] coinsPorogSitosti;
	public int[] coinsPorogRadosti;
    public int[] opitPorogTonusa;
    public int[] opitPorogSitosti;
	public int[] opitPorogRadosti;

	public float porogTonusaProcForMG;				// порог тонуса
	public float porogSitostiProcForMG_Slip;		// порог сытоси для сладостей
	public float porogRadostiProcForAnim;

    /// <summary>
    /// makeNotifications reads entries 0 to 2 for the fixed 1-, 3- and 7-day reminders and entries
    /// 3 to 7 for the soonest stat event, so at least eight are needed.
    /// </summary>
    public String[] textNotifications;
    public String[] textNotifButts;
    /// <summary>
    /// Coins granted by nagradaZaVhod on the first launch of each new calendar day.
    /// </summary>
    public int kolCoinsForEnter;

    /// <summary>
    /// Activity flags set elsewhere; Update chooses stat rates from several of them and counts idle
    /// time only while they are clear.
    /// </summary>
    public bool isPlayingGame, isSleeping, isFoodClick, isDrinkClick, isPlayingBall,
		isSpeach, isMagazin, isWardrobe, isMiniGames, isWash, otklLookTarger, isVerySad, isWantToilet;
	/// <summary>
	/// Seconds: idle time, the unfinished part of the current dirt interval, and the toilet timer;
	/// offline time is added to the last two.
	/// </summary>
	public double timeBezdeistv, timeDirty, timeToilet;
    [HideInInspector]
    public bool toSkinMaker;
    /// <summary>
    /// Ids of reminders scheduled on pause, kept so stopNotifications can cancel them on resume.
    /// </summary>
    private readonly IList<int> _notificationIds = new List<int>();
	private string notifSound="notif.wav";
    public bool isIdle = true;
    public TrainerScript tranScript;
	/// <summary>
	/// Set when the matching stat drops below its threshold and cleared when the reward is paid, so
	/// each dip pays at most once; saved with the other stats.
	/// </summary>
	private bool isPorogRadosti, isPorogSitosti, isPorogTonusa;
    /// <summary>
    /// Midnight of the last day the entry reward was paid, or of the first launch.
    /// </summary>
    private DateTime maxDateTimeEnter;
    private bool isPaused;

    private void fluryStart()
    {
    }
	
	// Use this for initialization
	void Awake ()
    {
        stopNotifications();
		// Allocated before the branch so the first-launch loop has an array to fill.
		dirtyArray = new float[6];

		// Keeps this object and its stats alive across scene changes; other scripts reach it
		// through myProp.
		DontDestroyOnLoad (this.gameObject);
		myProp = this;
		
		// Needs an object named TrainingPanel carrying a TrainerScript in the starting scene,
		// otherwise GetComponent fails on null.
		tranScript = GameObject.Find("TrainingPanel").GetComponent<TrainerScript>();
		Input.multiTouchEnabled = false;

		// The saved bilZapuskKey flag records that a first launch happened; without it the
		// defaults below are applied, saved and training starts.
		if(!Load.LoadBool(settings.bilZapuskKey))
		{
			Save.SaveBool(settings.bilZapuskKey, true);
			tranScript.InitTrainig();
            timeToilet = 0;
            // Storing today's date means nagradaZaVhod pays nothing on later launches the same
            // day.
            maxDateTimeEnter = DateTime.Now.Date;
            myLevel = 1;
			myOpit = 0;
			tonus = 20f;
			radost = 20f;
			sitost = 20f;
			isPorogRadosti = false;
			isPorogSitosti = false;
			isPorogTonusa = false;
			kolMonet = 100;
			for (int i=0;i<6;i++) 
			{
				dirtyArray[i] = 30f;
			}
			skinName = "enderman_01";
            hatName = string.Empty;
            shoesName = string.Empty;
            tieName = string.Empty;
			
			
			Save.SaveString(settings.skinName, skinName);
			Save.SaveFloat(settings.keyRadost, radost);
			Save.SaveFloat(settings.keyTonus, tonus);
			Save.SaveFloat(settings.keySitost, sitost);
			Save.SaveInt(settings.keyKolCoins, kolMonet);					// монеты
			Save.SaveInt(settings.keyMyLevel, myLevel);						// левел
			Save.SaveInt(settings.keyMyOpit, myOpit);						// опыт до нового левела
			Save.SaveFloatArray(settings.keyDirty, dirtyArray);				// грязь
			
			Save.SaveBool(settings.keyIsPorogTonusa, isPorogTonusa);
			Save.SaveBool(settings.keyIsPorogSitosti, isPorogSitosti);
			Save.SaveBool (settings.keyIsPorogRadosti, isPorogRadosti);
			
            // Rewrites the saved coins, cells, game and skin flags from their CryptoPlayerPrefs
            // copies.
            settings.loadPrefsFromKeychain();

            Save.SaveInt(settings.keyMaxScoreMemoryGame, 0);			// макс, результат в мемори
            Save.SaveInt(settings.keyMaxHight, 0);                      // макс, результат в rockBoyGame
            Save.SaveFloat(settings.keyMinTimePuzzle, 60.0f);			// макс, результат в puzzle
            Save.SaveInt(settings.keyMaxScorePuzzle, 0);                // макс, результат в puzzleWinx
            Save.SaveInt(settings.keyMaxHeightSkyJump, 0);              // макс, высота в skyJump

            Save.SaveInt(settings.curentRoom, 1);

            // Written with DateTime.ToString, so nagradaZaVhod reads it back with
            // Convert.ToDateTime in the same culture.
            Save.SaveString(settings.keyMaxDateTimeEnter, maxDateTimeEnter.ToString());
            Save.SaveFloat(settings.keyTimeToilet, (float)timeToilet);
		}
		else
        {
            fluryStart();
            skinName = Load.LoadString(settings.skinName);
            hatName = Load.LoadString("HatName");
            shoesName = Load.LoadString("ShoesName");
            tieName = Load.LoadString("TieName");
            // Runs before the coin load below, so kolMonet takes the count from the
            // CryptoPlayerPrefs copy.
            settings.loadPrefsFromKeychain();

            kolMonet = Load.LoadInt(settings.keyKolCoins);
			isSleeping = Load.LoadBool(settings.keyIsSleeping);
			otklLookTarger = isSleeping;
			tonus = Load.LoadFloat(settings.keyTonus);
			radost = Load.LoadFloat(settings.keyRadost);
			sitost = Load.LoadFloat(settings.keySitost);
			myLevel = Load.LoadInt(settings.keyMyLevel);
			myOpit = Load.LoadInt(settings.keyMyOpit);
			dirtyArray = Load.LoadFloatArray(settings.keyDirty);
            timeToilet = Load.LoadFloat(settings.keyTimeToilet);
            
			isPorogTonusa = Load.LoadBool(settings.keyIsPorogTonusa);
			isPorogRadosti = Load.LoadBool(settings.keyIsPorogRadosti);
			isPorogSitosti = Load.LoadBool(settings.keyIsPorogSitosti);
            // The gap since the saved pause time ages the stats; quitting at 20:00 and relaunching
            // at 21:30 passes 90 minutes to pereschetSvoistv.
            string tempS = Load.LoadString(settings.keyQuitDateTime);
			TimeSpan timeDiff = System.DateTime.Now.Subtract(System.DateTime.Parse(tempS));

			pereschetSvoistv(timeDiff.TotalMinutes);

            // The daily reward runs 0.2 seconds later through Invoke rather than inside Awake;
            // only later launches reach it.
            Invoke("nagradaZaVhod", 0.2f);
		}
	}

    /// <summary>
    /// Compares only the date part of now with the stored date, so launches at 23:59 and 00:01 both
    /// pay, while two launches on one day pay once; then stores today, saves the coins, syncs the
    /// CryptoPlayerPrefs copy and shows the panel.
    /// </summary>
    private void nagradaZaVhod()
    {
        maxDateTimeEnter = Convert.ToDateTime(Load.LoadString(settings.keyMaxDateTimeEnter));
        if (DateTime.Now.Date > maxDateTimeEnter)
        {
            Debug.Log("nagradaZaVhod");
            maxDateTimeEnter = DateTime.Now.Date;
            Save.SaveString(settings.keyMaxDateTimeEnter, maxDateTimeEnter.ToString());
            kolMonet = kolMonet + kolCoinsForEnter;
            Save.SaveInt(settings.keyKolCoins, kolMonet);
            settings.updateKeychainCoins();
            GUIcontroller.thisScript.showEnterPanel();
        }
    }

	
	// Use this for initialization
	void Start ()
    {		
	}
	
	void FixedUpdate()
    {
	}
	
	
	// Update is called once per frame
	void Update ()
    {
		// Dirt grows only while not washing, in whole steps of uvDirtyTime minutes.
		if (!isWash)
        {
			timeDirty+= Time.deltaTime;
			if (timeDirty>=uvDirtyTime*60)
            {
				// Counts whole intervals and keeps the remainder, so a large offline gap applies
				// at once: with uvDirtyTime 2 an interval is 120 s, timeDirty 250 gives 2 steps
				// with 10 s left, and each slot gains 2*uvDirtyProc, capped at 100.
				int tempNum = (int)timeDirty/(int)(uvDirtyTime*60);
				timeDirty = timeDirty%(uvDirtyTime*60);
				
				for (int i = 0; i < 6; i ++)
                {
					dirtyArray[i]+=uvDirtyProc*tempNum;
					if (dirtyArray[i]>100) 
						dirtyArray[i]=100;
				}
			}
		}

        timeToilet+= Time.deltaTime;
		
		// Idle time accrues only with no play, sleep, speech, shop, wardrobe, mini game, wash,
		// training, very-sad or toilet state and isIdle set; setTimeBezdZero resets it.
		if (!isPlayingGame && !isSleeping && !isPlayingBall
			&&!isSpeach&&!isMagazin&&!isMiniGames&&!isWardrobe&&!isWash&&!TrainerScript.thisScr.training&&!isVerySad && !isWantToilet
		    && isIdle)
        {
			timeBezdeistv+= Time.deltaTime;
		}
		
		// радость =================================================================
		if (radost<0)
        { 
			// Each clamp runs before this frame's change, so a stat may sit slightly outside 0 to
			// maximum until the next frame.
			radost = 0; 
		}
        else if(radost>=radostPtInLevArr[myLevel-1])
        {
			radost = radostPtInLevArr[myLevel-1]; 
            // Example with porogRadosti 30 and maximum 100: radost 25 arms the flag, and climbing
            // back to 100 pays coinsPorogRadosti[myLevel-1] coins plus, below level 15,
            // opitPorogRadosti[myLevel-1] experience; during mini games the flag stays armed and
            // pays later.
            if (isPorogRadosti && !isMiniGames)
            {
				isPorogRadosti = false; 
				kolMonet+=coinsPorogRadosti[myLevel-1];
				Save.SaveInt(settings.keyKolCoins, myProp.kolMonet);
                settings.updateKeychainCoins();
                if(myLevel<15)
                {
                    myOpit += opitPorogRadosti[myLevel - 1];
                }
			}

		}
		if (radost<porogRadosti && isPorogRadosti == false)
        {
			isPorogRadosti = true;
        }
        // Play and ball raise radost by uvRadostPtMin points per minute up to the maximum;
        // otherwise it falls by a percent of the maximum per minute, using the sleep rate while
        // sleeping, and holds still during mini games.
        if (isPlayingGame||isPlayingBall)
        {
			if(radost < radostPtInLevArr[myLevel-1])
            {
				radost += uvRadostPtMin*Time.deltaTime/60.0f;
			}
		}
		else
        {
			// Example: umRadostProcMin 2 with maximum 100 removes 2 points per minute, about
			// 0.00067 in a 0.02 s frame.
			if (radost > 0 && !isMiniGames)
				radost-=(isSleeping?umRadostProcMinSleep:umRadostProcMin)*radostPtInLevArr[myLevel-1]/100.0f*Time.deltaTime/60.0f;
		}
		// тонус =================================================================
		if (tonus<0)
        { 
			tonus = 0; 
			
		}
        else if(tonus >= tonusPtInLevArr[myLevel - 1])
		{
			tonus = tonusPtInLevArr[myLevel-1];
            // Unlike radost, the tonus and sitost rewards are paid even during mini games.
            if (isPorogTonusa)
            {
				isPorogTonusa = false; 
				kolMonet+=coinsPorogTonusa[myLevel-1];
				Save.SaveInt(settings.keyKolCoins, myProp.kolMonet);
                settings.updateKeychainCoins();
                if (myLevel < 15)
                {
                    myOpit += opitPorogTonusa[myLevel - 1];
                }
			}
		}
		if (tonus<porogTonusa && isPorogTonusa == false)
        {
			isPorogTonusa = true;
        }
        // Sleep refills tonus by uvTonusPtMin[myLevel-1] points per minute; awake it drains by
        // percent of the maximum, at the game rate while playing or with the ball.
        if (isSleeping)
        {
			if(tonus<tonusPtInLevArr[myLevel-1]) 
			{
				tonus += uvTonusPtMin[myLevel-1]*Time.deltaTime/60.0f;
			}
			
		}
		else
        {
            if (tonus > 0)
            {
                tonus -= (isPlayingGame || isPlayingBall ? umTonusProcMinGame : umTonusProcMin) * tonusPtInLevArr[myLevel - 1] / 100.0f * Time.deltaTime / 60.0f;
            }
			
		}
		
		// Сытость =================================================================		
		if (sitost<0)
        { 
			sitost = 0; 
		}
        else if(sitost>=sitostPtInLevArr[myLevel-1])
        {
			sitost = sitostPtInLevArr[myLevel-1]; 
            if (isPorogSitosti)
            {
				isPorogSitosti = false; 
				kolMonet+=coinsPorogSitosti[myLevel-1];
				Save.SaveInt(settings.keyKolCoins, myProp.kolMonet);
                settings.updateKeychainCoins();
                if (myLevel < 15)
                {
                    myOpit += opitPorogSitosti[myLevel - 1];
                }
			}
		}
		if (sitost<porogSitosti && isPorogSitosti == false)
        {
			isPorogSitosti=true;
        }
        // Sitost drains whether sleeping or not, at the game rate during play or ball.
        if (sitost > 0)
        {
			sitost-=(isPlayingGame||isPlayingBall?umSitostProcMinGame:umSitostProcMin)*sitostPtInLevArr[myLevel-1]/100.0f*Time.deltaTime/60.0f;
		}
		
		// опыт ------------------------------------------------------
		if (myLevel<15)
        {
			if (myOpit>=opitPtInLevArray[myLevel-1])
            {
				newLevel();
			}
		}
	}
	
	/// <summary>
	/// Subtracts the requirement instead of zeroing, so 130 experience against a 100 requirement
	/// leaves 30 toward the next level; then refreshes the level-up message, wardrobe skin status
	/// and the head lookup, and at levels 5 and 10 also runs vzroslenie and refits the wardrobe
	/// points.
	/// </summary>
	void newLevel()
    {
        audioSettings.thisScript.playLevelUp();
		myOpit-=opitPtInLevArray[myLevel-1];
		myLevel++;
		
		// Only the level is saved here; experience is written by savePlayerProps.
		Save.SaveInt(settings.keyMyLevel, myLevel);

		GUIcontroller.thisScript.ShowLevelUpMsg(myLevel);
        GUIcontroller.thisScript.gameObject.GetComponent<WardrobeController>().UpdateSkinsStatus();
        CloudController.FindEnderSHead();

        if (myLevel == 5 || myLevel == 10)
        {
            upravleniePlayer.thisScr.vzroslenie();
            GUIcontroller.thisScript.newWardrobeController.FindParentPoints();
            GUIcontroller.thisScript.newWardrobeController.StartFitting();
        }
	}
	
	/// <summary>
	/// Writes every persistent stat, outfit name and threshold flag under the keys Awake reads
	/// back, and refreshes the CryptoPlayerPrefs coin copy; OnApplicationPause calls it.
	/// </summary>
	public void savePlayerProps()
    {
		Save.SaveString(settings.skinName, skinName);
        Save.SaveString("HatName", hatName);
        Save.SaveString("ShoesName", shoesName);
        Save.SaveString("TieName", tieName);
		
		Save.SaveInt (settings.keyMyLevel, myLevel);
		Save.SaveInt (settings.keyMyOpit, myOpit);
		Save.SaveFloat (settings.keyRadost, radost);
		Save.SaveFloat (settings.keyTonus, tonus);
		Save.SaveBool (settings.keyIsSleeping, isSleeping);
		
		Save.SaveFloat (settings.keySitost, sitost);
		Save.SaveInt (settings.keyKolCoins, kolMonet);
        settings.updateKeychainCoins();
		Save.SaveFloatArray (settings.keyDirty, dirtyArray);
		Save.SaveBool (settings.keyIsPorogRadosti, isPorogRadosti);
		Save.SaveBool (settings.keyIsPorogSitosti, isPorogSitosti);
		Save.SaveBool (settings.keyIsPorogTonusa, isPorogTonusa);
	}
	
	
	void OnApplicationQuit()
    {
    }
	
	
	void OnApplicationFocus(bool focusStatus)
    {
	}
	
	void OnApplicationPause(bool pauseStatus)
    {
		// Going to background saves state and the quit time, then schedules reminders; returning
		// applies the offline time and cancels them. The call with false at start, which follows
		// Awake's own count of the offline time, finds no pause before it.
		if (pauseStatus)
        {
			isPaused = true;
			// Parsed back with DateTime.Parse on resume and in Awake.
			Save.SaveString(
			    settings.keyQuitDateTime, System.DateTime.Now.ToString());
			
			savePlayerProps();
			GUIcontroller.thisScript.SaveBeforeChengeScene();
            makeNotifications();
		}
        else if (isPaused)
        {
			isPaused = false;
			string tempS = Load.LoadString(settings.keyQuitDateTime);
			
			TimeSpan timeDiff = System.DateTime.Now.Subtract(System.DateTime.Parse(tempS));

			pereschetSvoistv(timeDiff.TotalMinutes);
            stopNotifications();
		}
	}

    /// <summary>
    /// Schedules one reminder at the soonest stat event plus fixed ones at 1, 3 and 7 days,
    /// recording each id; every estimate is in seconds and starts at one day, so the estimate not
    /// computed for the current sleep state never wins.
    /// </summary>
    private void makeNotifications()
    {
        // Smallest delay so far; a candidate must be strictly under one day to replace it, else
        // the text is entry 3 at one day.
        int index = 86400;
        float timeVosstTonusa = 24 * 60 * 60;
        float timeBezTonusa = 24 * 60 * 60;
        float timeBezRadosti = 24 * 60 * 60;
        float timeBezSitosti = 24 * 60 * 60;

        if(isSleeping)
        {
            // Seconds to refill while sleeping: missing points divided by points per minute, times
            // 60.
            timeVosstTonusa = ((tonusPtInLevArr[myLevel - 1] - tonus) /
                uvTonusPtMin[myLevel - 1]) * 60;
        }
        else
        {
            // Seconds to drain to zero: the fraction left times 100 is percent left, divided by
            // percent per minute gives minutes, times 60 seconds; tonus 50 of 100 at 0.5 percent
            // per minute gives 100 minutes, 6000 s.
            timeBezTonusa = (tonus / tonusPtInLevArr[myLevel - 1]) * 100 / umTonusProcMin * 60;
        }
        
        if (!isSleeping)
        {
            timeBezRadosti = (radost / radostPtInLevArr[myLevel - 1]) * 100 / umRadostProcMin * 60;
        }
        else
        {
            timeBezRadosti = (radost / radostPtInLevArr[myLevel - 1]) * 100 / umRadostProcMinSleep * 60;
        }
        timeBezSitosti = (sitost / sitostPtInLevArr[myLevel - 1]) * 100 / umSitostProcMin * 60;


        float dirtyTimeVal = 24 * 60 * 60;
        // The cleanest slot reaches 100 last; minimum 40, uvDirtyProc 10 and uvDirtyTime 30 give 6
        // intervals, 180 minutes, 10800 s, and all slots at 100 leave one day.
        float minDirt = 100;
        for (int i = 0; i < 6; i++)
        {
            if (dirtyArray[i] < minDirt)
            {
                minDirt = dirtyArray[i];
            }
        }
        if(minDirt < 100)
        {
            dirtyTimeVal = ((100 - minDirt) / uvDirtyProc) * uvDirtyTime * 60;
        }
        
        int minNameIndex = 0;
        // Candidate i selects textNotifications[i + 3]; on a tie the earlier candidate is kept.
        int[] parametrArr = { (int)timeVosstTonusa, (int)timeBezTonusa, (int)timeBezRadosti,
                                (int)timeBezSitosti, (int)dirtyTimeVal};
        for (int i = 0; i < 5; i++)
        {
            if (parametrArr[i] < index)
            {
                index = parametrArr[i];
                minNameIndex = i;
            }
        }

        // Every delay passes through proveritTimeNotif to land in the daytime window.
        int _id = EtceteraAndroid.scheduleNotification(proveritTimeNotif(index), "Ender ",
            textNotifications[minNameIndex + 3], string.Empty, string.Empty);
        _notificationIds.Add(_id);

        _id = EtceteraAndroid.scheduleNotification(proveritTimeNotif(60 * 60 * 24), "Ender ",
            textNotifications[0], string.Empty, string.Empty);
        _notificationIds.Add(_id);
        _id = EtceteraAndroid.scheduleNotification(proveritTimeNotif(3 * 60 * 60 * 24), "Ender ",
            textNotifications[1], string.Empty, string.Empty);
        _notificationIds.Add(_id);
        _id = EtceteraAndroid.scheduleNotification(proveritTimeNotif(7 * 60 * 60 * 24), "Ender ",
            textNotifications[2], string.Empty, string.Empty);
        _notificationIds.Add(_id);
    }

    /// <summary>
    /// Returns seconds from now, at least one hour out and moved into 10:00 to 22:00 local time: a
    /// target at or after 22:00 becomes 10:00 next day, one before 10:00 becomes 10:00 that day; at
    /// 21:30 a 3600 s delay lands at 22:30 and returns 45000 s.
    /// </summary>
    private int proveritTimeNotif(double addSeconds)
    {
        const int minToShowNotif = 10;
        const int maxToShowNotif = 22;
        const int minTimeInSecondToWait = 3600;
        
        if(addSeconds < minTimeInSecondToWait)
        {
            addSeconds = minTimeInSecondToWait;
        }
        DateTime currentDT = DateTime.Now;
        DateTime dataBeforeAdd = currentDT.AddSeconds(addSeconds);

        DateTime finalData = dataBeforeAdd;

        if (dataBeforeAdd.Hour >= maxToShowNotif)
        {
            DateTime temp = dataBeforeAdd.AddDays(1);
            finalData = new DateTime(temp.Year, temp.Month, temp.Day, minToShowNotif, 0, 0);
        }
        else if (dataBeforeAdd.Hour < minToShowNotif)
        {
            DateTime temp = dataBeforeAdd;
            finalData = new DateTime(temp.Year, temp.Month, temp.Day, minToShowNotif, 0, 0);
        }
        double index = finalData.Subtract(currentDT).TotalSeconds;
        return (int)index;
    }

    /// <summary>
    /// Cancels each id recorded by makeNotifications, then empties the list so the next pause
    /// starts fresh.
    /// </summary>
    private void stopNotifications()
    {
        foreach (var _id in _notificationIds)
            EtceteraAndroid.cancelNotification(_id);        
        _notificationIds.Clear();
    }

	/// <summary>
	/// Ages the stats by offline minutes with Update's per-minute rates, clamping at 0 or the level
	/// maximum; radost uses the awake rate even while sleeping, and a negative gap changes nothing.
	/// </summary>
	private void pereschetSvoistv(double minutes)
    {
		if (minutes>=0)
        {
			radost-=(float)minutes*umRadostProcMin*radostPtInLevArr[myLevel-1]/100.0f;
			if (radost<0)
            {
				radost=0;
			}
			
			if (isSleeping)
            {
				tonus+=(float)minutes*uvTonusPtMin[myLevel-1];
				if (tonus>tonusPtInLevArr[myLevel-1]) 
				{
					tonus=tonusPtInLevArr[myLevel-1];
				}
			}
            else
            {
				tonus-=(float)minutes*umTonusProcMin*tonusPtInLevArr[myLevel-1]/100.0f;
				if (tonus<0)
                {
					tonus=0;
				}
				
			}
			
			// Example: 120 minutes at umSitostProcMin 0.5 with maximum 100 removes 120 points,
			// leaving sitost at 0.
			sitost-=(float)minutes*umSitostProcMin*sitostPtInLevArr[myLevel-1]/100.0f;
			if (sitost<0)
            {
				sitost=0;
			}
			
			// Offline seconds go into the dirt and toilet timers; Update turns the dirt time into
			// whole steps on its next frame.
			timeDirty+=(float)minutes*60;

			timeToilet += (float)minutes * 60;

            // The clamps above make exact zero reachable; with all three empty the pet is switched
            // to its very-sad state.
            if (radost == 0 && tonus == 0 && sitost == 0)
            {
                upravleniePlayer.thisScr.makeVerySad();
            }
		}

	}

    /// <summary>
    /// Resets the idle counter that Update grows.
    /// </summary>
    public void setTimeBezdZero()
    {
        timeBezdeistv = 0;
    }
}
