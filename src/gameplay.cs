/*
 * Runs one gameplay scene: it switches on the level, truck and train props chosen in the menu,
 * places the truck at the level's start marker and the finish marker at its end, and sends touch
 * events from the on-screen buttons to the popup actions. Static flags and isLoading gate input
 * and end-of-level logic, so the first outcome to arrive (failed, cleared or truck unlocked) stops
 * the run and later ones return early. Scoring must run through CheckScoreValue before
 * showLevelCleared, because the cleared popup prints the availScore and reportScore that
 * CheckScoreValue leaves behind. Scene changes reload "gameplay" or "menu" after a one-second
 * loading popup.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameplay : MonoBehaviour
{
	public ObserverCollider[] allColliders;

    public static int selectedCar = 0;
    public GameObject[] Trucks;
    public GameObject[] levels;
    public GameObject[] delivery;
    public GameObject levelprops_0to9;
    public GameObject levelprops_10to19;
    public GameObject levelprops_20to29;
    public GameObject popupControls;
    public GameObject popupLoading;
    public GameObject popupLevelFailed;
    public GameObject popupLevelCleared;
    public GameObject allBtns;
    public GameObject popupUnlockTruck;
    public GameObject popupGameEnd;

    private controls objControls;
    /// <summary>
    /// Static fields survive scene reloads, so Awake resets all three each time the gameplay scene
    /// loads.
    /// </summary>
    public static bool isPaused, isGameStopped, isTruckUnlocked;
    public TextMesh tmUnlockTruckMsg;

    public AudioSource auButton;
    /// <summary>
    /// Set before any scene change so that later touches on the popups are ignored while the
    /// loading delay runs.
    /// </summary>
    bool isLoading;
 
    public TimeSpan tsTotalTime;
    int reportScore;

    private Vector3 StartPos = Vector3.zero;
    public GameObject finishPos, finishPole;
    GameObject end_cam;
    private Car objCar;
    int savemeAmount;
    public GameObject explosionPrefab;
    public GameObject Train_obj,Train_obj2,Train_obj3,Train_obj4;
    private Train_Move ObjTrain,objTrain2;
    public GameObject goEndLight1, goEndLight2, goEndLight3;
    public Material matLightRed, matLightGreen;
    public Material matSkyBox1, matSkyBox2;
    private Transform myTransform;
    private bool myState;
    private int targetScore;
    private int targetTime;
    private int availScore;


    /// <summary>
    /// Runs before Start, and activates the selected level and truck first, because GameObject.Find
    /// in Start only finds active objects such as "Player" plus the car index and the level's
    /// "_startpos".
    /// </summary>
    void Awake()
    {
        isPaused = false;
        isGameStopped = false;
        isTruckUnlocked = false;
        isLoading = false;

        objControls = GameObject.Find("controlsUI").GetComponent<controls>();
        levels[mainmenu.selectedLevel].SetActive(true);
        Trucks[mainmenu.selectedCar].SetActive(true);
        ObjTrain = GameObject.Find("train_enginecar").GetComponent<Train_Move>();
        objTrain2 = GameObject.Find("train_enginecar2").GetComponent<Train_Move>();
        // Restores normal time in case the previous scene left it scaled, for example while
        // paused.
        Time.timeScale = 1;
    }

    void Start()
    {
		// Levels 0–9 and 30–39 share the first prop set and trains 3 and 4, levels 10–19 use
		// trains 1 and 2, and levels 20–29 have no trains; outside 0–39 no props or trains are
		// toggled.
		if (mainmenu.selectedLevel >= 0 && mainmenu.selectedLevel <= 9) {
            levelprops_0to9.SetActive(true);
            Train_obj.SetActive(false);
            Train_obj2.SetActive(false);
            Train_obj3.SetActive(true);
            Train_obj4.SetActive(true);

		} else if (mainmenu.selectedLevel >= 10 && mainmenu.selectedLevel <= 19) {
			levelprops_10to19.SetActive (true);
            Train_obj.SetActive(true);
            Train_obj2.SetActive(true);
            Train_obj3.SetActive(false);
            Train_obj4.SetActive(false);
		}else if (mainmenu.selectedLevel >= 20 && mainmenu.selectedLevel <= 29) {
            levelprops_20to29.SetActive(true);
            Train_obj.SetActive(false);
            Train_obj2.SetActive(false);
            Train_obj3.SetActive(false);
            Train_obj4.SetActive(false);
		}
        else if (mainmenu.selectedLevel >= 30 && mainmenu.selectedLevel <= 39)
        {
            levelprops_0to9.SetActive(true);
            Train_obj.SetActive(false);
            Train_obj2.SetActive(false);
            Train_obj3.SetActive(true);
            Train_obj4.SetActive(true);
        }
        // Every observed button collider reports to the same two handlers, which tell the buttons
        // apart by collider name.
        foreach (ObserverCollider trigger in allColliders)
        {
            trigger.TouchDown += this.processButtonsDown;
            trigger.TouchUp += this.processButtonsUp;
        }


		objCar = GameObject.Find("Player"+mainmenu.selectedCar).GetComponent<Car>();

       
		// Level indices are zero-based but scene objects are one-based, so selectedLevel 0 looks
		// up "level1/_startpos".
		StartPos = GameObject.Find("level"+(mainmenu.selectedLevel+1)+"/_startpos").transform.position;

        Trucks[mainmenu.selectedCar].transform.position = StartPos;
        // Uses the marker's local rotation, whereas the finish marker below copies world rotation.
        Trucks[mainmenu.selectedCar].transform.rotation = GameObject.Find("level" + (mainmenu.selectedLevel + 1) + "/_startpos").transform.localRotation;
        SmoothFollow.target = Trucks[mainmenu.selectedCar].transform;

        GameObject goFinishPos = GameObject.Find("level" + (mainmenu.selectedLevel + 1) + "/endpos");
        finishPos.transform.position = goFinishPos.transform.position;
        finishPos.transform.rotation = goFinishPos.transform.rotation;
		Debug.Log("Tracks" + Trucks[mainmenu.selectedCar]);
    }
    
    
	void animPunchScale(GameObject go, float scalevalue)
	{
		iTween.PunchScale(go, iTween.Hash("x", scalevalue, "y", scalevalue,  "easetype", iTween.EaseType.easeOutBack, "time", 1f));
	}
    
    void Update()
    {
		if (isLoading || isPaused || isGameStopped)
			return;
    }
	/// <summary>
	/// Gives press feedback only; the action itself waits for the touch-up.
	/// </summary>
	public void processButtonsDown(ObserverTouch source)
	{
		if(isLoading)
			return;
		var targetGO = source.TouchCollider.gameObject;
		
		animPunchScale(targetGO, 0.5f);
		auButton.Play ();
	}
	
	public void processButtonsUp(ObserverTouch source)
	{
		
		if(isLoading)
			return;

		string name = source.TouchCollider.name;


        // Each branch hides the current popup with Hide_PopUp before starting the scene change or
        // showing the next popup.
        if(name == "btnLCNext")
		{
			// Advancing the static level index before reloading "gameplay" makes the new scene's
			// Awake and Start build the next level.
			if(mainmenu.selectedLevel < CommonFunctions.totalLevels-1)
			{
				isLoading = true;
				mainmenu.selectedLevel++;

                Hide_PopUp(popupLevelCleared);
                StartCoroutine("restartLevel");


            }
            else if (mainmenu.selectedLevel == CommonFunctions.totalLevels - 1)
            {
                Hide_PopUp(popupLevelCleared);
                popupGameEnd.SetActive(true);
                Show_PopUp(popupGameEnd);
            }
		}
		else if(name == "btnLCHome")
		{
			isLoading = true;
			Hide_PopUp(popupLevelCleared);
			StartCoroutine("showMenu");
        }
        else if (name == "btnLCRestart")
        {
            isLoading = true;
            Hide_PopUp(popupLevelCleared);
            StartCoroutine("restartLevel");
        }
        else if (name == "btnLCLevels")
        {
            isLoading = true;
            Hide_PopUp(popupLevelCleared);
            // The static flag travels across the scene load so the menu can open on level
            // selection.
            controls.showLevelSelection = true;
            StartCoroutine("showMenu");
        }
        else if (name == "btnLFRestart")
		{
			isLoading = true;
			Hide_PopUp(popupLevelFailed);
			StartCoroutine("restartLevel");
		}
        else if (name == "btnLFLevels")
        {
            isLoading = true;
            controls.showLevelSelection = true;
            Hide_PopUp(popupLevelFailed);
            StartCoroutine("showMenu");
        }
        else if (name == "btnLFHome")
		{
			isLoading = true;
            Hide_PopUp(popupLevelFailed);
            StartCoroutine("showMenu");
			
		}
        else if (name == "btnGameEndHome")
        {
            Hide_PopUp(popupGameEnd);
            isLoading = true;
            // Loads the menu at once, without the loading popup or the one-second wait.
            SceneManager.LoadScene("menu");
            Debug.Log("btnGameEndHome");
        }
        else if (name == "btnGameEndLevels")
        {
            isLoading = true;
            controls.showLevelSelection = true;
            Hide_PopUp(popupGameEnd);
            showLoading();
            StartCoroutine("showMenu");
        }
        else if (name == "btnGameEndRateus")
        {
            Hide_PopUp(popupGameEnd);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.trucktransport");
			isLoading = true;
            SceneManager.LoadScene("menu");
        }
        else if (name == "btnUnlockTruckYes")
        {
            auButton.Play();
            Hide_PopUp(popupUnlockTruck);
            showLevelCleared();
        }
    }

    IEnumerator showMenu()
    {
        showLoading();
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("menu");
    }
    /// <summary>
    /// The loading popup scales in over 0.3 s with time scale ignored, and the one-second wait lets
    /// it show before the reload.
    /// </summary>
    IEnumerator restartLevel()
    {
        showLoading();
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("gameplay");
    }

    /// <summary>
    /// Opens the failed popup after 2 s; Show_PopUp adds its own 2 s delay, so it appears about 4 s
    /// later.
    /// </summary>
    IEnumerator WaitForGameOver()
    {
        yield return new WaitForSeconds(2f);
        Show_PopUp(popupLevelFailed);
    }




    IEnumerator showAds()
    {
        yield return new WaitForSeconds(1f);
        CommonFunctions.showFullScreen();
    }

    /// <summary>
    /// Adds this run's score to the saved "totalscore" on every call, so calling it twice counts
    /// the level twice. The level data key uses the zero-based index ("level0time" for the first
    /// level), unlike the scene lookups.
    /// </summary>
    public int CheckScoreValue()
    {
        targetScore = targetTime = availScore = 0;

        targetTime = int.Parse(CommonFunctions.getGameDictionaryData("level"+mainmenu.selectedLevel+"time"));
        targetScore = int.Parse(CommonFunctions.getGameDictionaryData("level"+mainmenu.selectedLevel+"score"));

        // Higher car indices get more time and a larger base score. Example: base time 30 and
        // score 500 with car 2 give a target of 36 seconds and 700 points. Other indices keep the
        // base values.
        if (mainmenu.selectedCar == 0)
        {
            targetTime = targetTime + 2;
        }
        else if (mainmenu.selectedCar == 1)
        {
            targetTime = targetTime + 4;
            targetScore = targetScore + 100;
        }
        else if (mainmenu.selectedCar == 2)
        {
            targetTime = targetTime + 6;
            targetScore = targetScore + 200;
        }
        else if (mainmenu.selectedCar == 3)
        {
            targetTime = targetTime + 8;
            targetScore = targetScore + 400;
        }
        else if (mainmenu.selectedCar == 4)
        {
            targetTime = targetTime + 10;
            targetScore = targetScore + 800;
        }

        // The elapsed time is truncated to whole seconds. At or above the target time, the run
        // earns exactly the target score. More than 15%, 10% or 5% under it, the score gains 75%,
        // 65% or 55%.
        if ((int)objControls.tsTotalTime.TotalSeconds >= targetTime)
        {
            availScore = targetScore;
        }
        else if ((int)objControls.tsTotalTime.TotalSeconds < targetTime - (int)(targetTime * 0.15f))
        {
            availScore = targetScore + (int)(targetScore * 0.75f);
        }
        else if ((int)objControls.tsTotalTime.TotalSeconds < targetTime - (int)(targetTime * 0.1f))
        {
            availScore = targetScore + (int)(targetScore * 0.65f);
        }
        else if ((int)objControls.tsTotalTime.TotalSeconds < targetTime - (int)(targetTime * 0.05f))
        {
            availScore = targetScore + (int)(targetScore * 0.55f);
        }
        else
        {
            // Up to 5% under the target time the score gains 15%, so 700 becomes 805.
            availScore = targetScore + (int)(targetScore * 0.15f);
        }

        // The first score creates the key; later ones add to the stored total.
        if (PlayerPrefs.HasKey("totalscore") == false)
        {
            PlayerPrefs.SetInt("totalscore", availScore);
        }
        else
        {
            PlayerPrefs.SetInt("totalscore", PlayerPrefs.GetInt("totalscore") + availScore);
        }

        // reportScore keeps the running total for the cleared popup; on Android the same total is
        // also submitted under CommonFunctions.gpHighScoresId.
        reportScore = PlayerPrefs.GetInt("totalscore");
        if (Application.platform == RuntimePlatform.Android)
            SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(CommonFunctions.gpHighScoresId, reportScore);
        Debug.Log(PlayerPrefs.GetInt("totalscore"));

        return PlayerPrefs.GetInt("totalscore");
    }

    /// <summary>
    /// Stops the run by halting the stopwatch and sounds, hiding the driving buttons and freezing
    /// the car's vertical movement.
    /// </summary>
    public void showLevelCleared()
    {
        goEndLight1.GetComponent<Renderer>().material = matLightRed;
        goEndLight2.GetComponent<Renderer>().material = matLightRed;
        goEndLight3.GetComponent<Renderer>().material = matLightRed;

        isGameStopped = true;
        objCar.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
        objControls.stopWatch.Stop();
        objControls.AllSoundOFF();
        allBtns.SetActive(false);
        

        // Unlocks the next level for the selected car only, under the key "level" plus next index
        // plus "player" plus car index plus "locked". Nothing is unlocked on the last level.
        if (mainmenu.selectedLevel < CommonFunctions.totalLevels - 1)
        {
            if (CommonFunctions.getGameDictionaryData("level" + (mainmenu.selectedLevel + 1) + "player" + mainmenu.selectedCar + "locked") == "yes")
            {
                CommonFunctions.changeGameDictionary("level" + (mainmenu.selectedLevel + 1) + "player" + mainmenu.selectedCar + "locked", "no");
            }
        }

        popupLevelCleared.SetActive(true);
        // The texts use availScore and reportScore as CheckScoreValue last set them; before it has
        // run in this scene they are 0.
        popupLevelCleared.transform.FindChild("tmTime").GetComponent<TextMesh>().text = "Time - " + objControls.dispTime.text;
        popupLevelCleared.transform.FindChild("tmLevelScore").GetComponent<TextMesh>().text = "Level Score\n" + availScore.ToString();
        popupLevelCleared.transform.FindChild("tmTotalScore").GetComponent<TextMesh>().text = "Total Score\n" + reportScore;
        // Scales the popup open after 0.5 s, ignoring time scale, and names showAds on this object
        // as the completion callback.
        iTween.ScaleTo(popupLevelCleared, iTween.Hash("y", 1, "delay", 0.5f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "showAds", "oncompletetarget", this.gameObject));
    }

    public void showlevelfailed()
    {
        Debug.Log("9090909");
        // The isGameStopped guard means that only the first end-of-run event is handled; a fail
        // after a clear, or a second fail, is ignored.
        if (isGameStopped)
            return;
        // Unlike the cleared path, every position and rotation axis is frozen.
        objCar.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        isGameStopped = true;
        
        objControls.stopWatch.Stop();
        objControls.AllSoundOFF();
        allBtns.SetActive(false);

        popupLevelFailed.SetActive(true);
        popupLevelFailed.transform.FindChild("tmTime").GetComponent<TextMesh>().text = "Time - " + objControls.dispTime.text;
        // Shows the saved total only, since a failed run adds no score.
        popupLevelFailed.transform.FindChild("tmTotalScore").GetComponent<TextMesh>().text = "Total Score\n" + PlayerPrefs.GetInt("totalscore");
        iTween.ScaleTo(popupLevelFailed, iTween.Hash("y", 1, "delay", 2f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "showAds", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Sets isGameStopped before its own checks, so later calls and a later showlevelfailed return
    /// early.
    /// </summary>
    public void showUnlockTruck(int trucknum)
    {
        Debug.Log(isGameStopped);
        if (isGameStopped)
            return;

        isGameStopped = true;

        if (isTruckUnlocked)
            return;

        // If the truck is still locked, it is unlocked and named in the popup, and the
        // level-cleared screen waits for btnUnlockTruckYes. Otherwise the level-cleared screen
        // opens at once.
        if (CommonFunctions.getGameDictionaryData("playertruck" + trucknum + "locked") == "yes" && !isTruckUnlocked)
        {
            CommonFunctions.changeGameDictionary("playertruck" + trucknum + "locked", "no");
            tmUnlockTruckMsg.text = "congratulations!\nYou have\nunlocked a new\ntruck\n" + CommonFunctions.getGameDictionaryData("playertruck" + trucknum + "name");
            Show_PopUp(popupUnlockTruck);
        }
        else
        {
            showLevelCleared();
        }
    }


    /// <summary>
    /// Collapses the popup's y scale to 0 in 0.1 s, then hands the same object to doDisable so that
    /// it is deactivated only after the animation ends.
    /// </summary>
    public void Hide_PopUp(GameObject hide)
    {
        iTween.ScaleTo(hide, iTween.Hash("y", 0, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "doDisable", "oncompleteparams", hide, "oncompletetarget", this.gameObject));
    }
    void doDisable(GameObject go)
    {
        go.SetActive(false);
    }

    /// <summary>
    /// Activates first so iTween can animate it. The 2 s delay and ignoretimescale let it open even
    /// when time is scaled down or stopped.
    /// </summary>
    public void Show_PopUp(GameObject Show)
    {
        Show.SetActive(true);
        iTween.ScaleTo(Show, iTween.Hash("y", 1, "time", 0.5, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "delay", 2f));
    }


    public void showLoading()
    {
        popupLoading.SetActive(true);
        iTween.ScaleTo(popupLoading, iTween.Hash("y", 1, "time", 0.3, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
    
    }
}
