/*
 * Runs a 3D main-menu scene with three screens (menu, truck select, level select), which it
 * switches between by moving and rotating this object with iTween and chaining steps through
 * string-named "oncomplete" callbacks such as gopos1, showLights, showLevelSel and showMenu. Start
 * wires touches from ObserverCollider TouchDown/TouchUp events to three handler pairs: down
 * handlers punch-scale the button and play a click, and up handlers act on the collider's name.
 * The static ScreenStatus must be set before a transition starts, because gopos1 and
 * setNextPrevBtns branch on it when they run. The isLoading and isAnimat flags block input while a
 * scene load, exit prompt or tween is in progress. Settings live in PlayerPrefs, while truck and
 * level locks are "yes"/"no" strings read and written through CommonFunctions' game dictionary,
 * and a level unlocks only after a rewarded ad finishes.
 */
using UnityEngine;
using System.Collections;

public class mainmenu : MonoBehaviour {

    /// <summary>
    /// Buttons of the menu, truck-select and level-select screens; the popup handlers re-enable
    /// this whole group together after a popup closes.
    /// </summary>
    public ObserverCollider[] allColliders;
    /// <summary>
    /// Level tiles: each collider needs the tag "level" and a name that int.Parse accepts, because
    /// that name becomes selectedLevel.
    /// </summary>
    public ObserverCollider[] levelColliders;
    public ObserverCollider[] popupColliders;
    /// <summary>
    /// Local camera z for each truck slot, indexed by carindex; its length is the upper bound for
    /// btnNext.
    /// </summary>
    public float[] camposZ;


    
    /// <summary>
    /// Static, so the value outlives this instance and the scene change started by showGamePlay.
    /// </summary>
    public static int selectedLevel;
    public GameObject[] goTrucksSel;
    public GameObject[] levels;
   
    public GameObject[] levelPages;
    /// <summary>
    /// Page being slid out; nextPage is the page being shown. Trace with totalLevelPages 3 from
    /// page 0: btnNextLevel gives currPage 0 and nextPage 1, page 0 slides to x -32, then
    /// showNextPage(1) slides page 1 to x 0.
    /// </summary>
    int currPage;
    int nextPage;
    /// <summary>
    /// Truck currently framed on truck select; it is copied to selectedCar only when btnGo is
    /// pressed.
    /// </summary>
    int carindex = 0;
    public static int selectedCar = 0;

    public Transform trBtnNext;
    public Transform trBtnPrev;
    public Transform trBtnGo;
    public Transform trBtnNextLevel;
    public Transform trBtnPrevLevel;
    public Transform trBtnSound;

    public GameObject popupLoading;

    public GameObject goDirectionalLight;
    public GameObject popupExit;
    public GameObject popupShowAds;
    public GameObject popupNoAds;

    public AudioSource auButton;
    public AudioSource auOpenDoor;

    /// <summary>
    /// Set while the loading or exit popup is up; the main and level handlers return early on it,
    /// but the popup handlers do not check it.
    /// </summary>
    bool isLoading;
    bool blnSound;

    public GameObject goMenuUI;
    public GameObject goTruckSelUI;
    public GameObject goLevelSelUI;
    public GameObject btnGo;
    public GameObject goUnlockTruckMsg;
    
    public GameObject goTruckName;
    public GameObject goFadeBg;

    public Material matsoundon;
    public Material matsoundoff;

    /// <summary>
    /// One row per truck by 3 wall panels, so CloseAllDoors expects goTrucksSel to hold at most
    /// totalPlayerTrucks entries.
    /// </summary>
    public GameObject[,] goWall=new GameObject[CommonFunctions.totalPlayerTrucks,3];

    int cash;
    int carunlockbullet;
    
    int totalScore;

    public TextMesh tmTotalScore;
    public TextMesh tmUnlockscore;
    public int totals;

    public int truckunlockscore;
    public int TruckUnlockValue;

    TextMesh tmUnlockTruckMsg;

    /// <summary>
    /// Static current screen; gopos1 reads it when a camera tween completes, so it has to be set
    /// before that tween starts.
    /// </summary>
    public static screenStatus ScreenStatus;
    public enum screenStatus { Menu, TruckSel,LevelSel }
    /// <summary>
    /// True while a camera transition runs; it is cleared by ShowTruckName, showMenu, showLights
    /// and showLevelSel.
    /// </summary>
    bool isAnimat;

    bool isUnlockDone;
	
	/// <summary>
	/// Seeds missing PlayerPrefs keys, resets pause state, loads player data, applies the saved
	/// sound setting, then either jumps straight to level select or starts on the menu.
	/// </summary>
	void Awake () 
    {

        if(!PlayerPrefs.HasKey("totalscore"))
        {
            PlayerPrefs.SetInt("totalscore", 0);
        }


        // Restores normal time, so that the WaitForSeconds delays used by the coroutines below
        // advance.
        Time.timeScale = 1;
        isLoading = false;


        gameplay.isPaused = false;
        gameplay.isGameStopped = false;
        if (!PlayerPrefs.HasKey("GameControl")) PlayerPrefs.SetInt("GameControl", 0);


        // When the level-0/truck-0 lock key is missing, savePlayerData runs first, so
        // getPlayerData reads stored data on a first launch too.
        if (!PlayerPrefs.HasKey("level0player0locked"))
        {
            CommonFunctions.savePlayerData();
        }

        CommonFunctions.getPlayerData();


        if (!PlayerPrefs.HasKey("GameSound")) PlayerPrefs.SetInt("GameSound", 1);

        // GameSound 1 means on and 0 means off; AudioListener.volume is global, so 0 also silences
        // auButton and auOpenDoor.
        blnSound = PlayerPrefs.GetInt("GameSound") == 1;

        if (blnSound)
        {
            AudioListener.volume = 1;
            trBtnSound.FindChild("img").GetComponent<Renderer>().material = matsoundon;
        }
        else
        {
            AudioListener.volume = 0;
            trBtnSound.FindChild("img").GetComponent<Renderer>().material = matsoundoff;
        }

        // When the flag is set, it is cleared so it applies only once, and the camera tweens
        // directly to the level-select pose; showLevelSel reveals the UI when the rotation
        // completes.
        if (controls.showLevelSelection)
        {
            ScreenStatus = screenStatus.LevelSel;
            controls.showLevelSelection = false;

            SetLevels();
            // This runs after ScreenStatus is set to LevelSel, so it toggles the level page
            // buttons and not the truck buttons.
            setNextPrevBtns(0);
            goTruckSelUI.SetActive(false);
            goMenuUI.SetActive(false);
            iTween.MoveTo(this.gameObject, iTween.Hash("x", 286, "y", 50.5, "z", 226, "time", 1.0f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));

            iTween.RotateTo(this.gameObject, iTween.Hash("y", 15, "time", 1, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "showLevelSel", "oncompletetarget", this.gameObject));

        }
        else
        {
            ScreenStatus = screenStatus.Menu;
        }

        // When ScreenStatus is Menu, setNextPrevBtns matches neither of its branches and leaves
        // every button unchanged.
        if (CommonFunctions.totalPlayerTrucks > 1)
        {
            setNextPrevBtns(0);
        }

        CommonFunctions.initAds();

        // Fades the background from opaque to clear over one second.
        iTween.FadeTo(goFadeBg, 0, 1.0f);

	}
	
    /// <summary>
    /// Shows the saved total score, subscribes the handlers, restores the last chosen truck, shows
    /// banner ads and may connect to Google Play.
    /// </summary>
    void Start()
    {
              totalScore = PlayerPrefs.GetInt("totalscore");

              tmTotalScore.text = "Total Score\n" + totalScore;
            Debug.Log(PlayerPrefs.GetInt("totalscore"));
       	 
        // Each collider group gets its own down/up pair, so the popup handlers can ignore
        // isLoading while the menu and level handlers respect it.
        foreach (ObserverCollider thisCollider in allColliders)
        {
            thisCollider.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
            thisCollider.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
        }

        foreach (ObserverCollider thisCollider in levelColliders)
        {
            thisCollider.TouchDown += new ObserverColliderTouchEventHandler(processButtonsLevelDown);
            thisCollider.TouchUp += new ObserverColliderTouchEventHandler(processButtonsLevelUp);
        }

        foreach (ObserverCollider thisCollider in popupColliders)
        {
            thisCollider.TouchDown += new ObserverColliderTouchEventHandler(processButtonsPopupDown);
            thisCollider.TouchUp += new ObserverColliderTouchEventHandler(processButtonsPopupUp);
        }

        // Restoring carindex makes truck select open on the last committed truck;
        // camposZ[carindex] then requires the saved index to be within camposZ.
        if (PlayerPrefs.HasKey("selectedcar"))
        {
            selectedCar = PlayerPrefs.GetInt("selectedcar");
            carindex = selectedCar;
        }
        else
        {
            selectedCar = 0;
            PlayerPrefs.SetInt("selectedcar", 0);
        }

        CommonFunctions.showBannerAds();

        // GetInt returns 0 for a missing key, so a player who was never asked is connected; after
        // asking, a connection is made only if playerloggedin is 1.
        if (PlayerPrefs.GetInt("askedlogin") == 0)
        {
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }
        else if (PlayerPrefs.GetInt("askedlogin") == 1 && PlayerPrefs.GetInt("playerloggedin") == 1)
        {
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }
     
        
    }

    void Update()
    {
        // On Android the back button arrives as Escape. Setting isLoading makes the main buttons
        // ignore taps while the exit popup is up, and btnexitno clears it again.
        if (Input.GetKey(KeyCode.Escape) && ScreenStatus == screenStatus.Menu)
        {
            isLoading = true;
            goMenuUI.SetActive(false);
            Show_PopUp(popupExit);
        }
    }


    /// <summary>
    /// Press feedback only; the action happens on release.
    /// </summary>
    public void processButtonsLevelDown(ObserverTouch source)
    {
        GameObject thisGO = source.TouchCollider.gameObject;

        if (isLoading || isAnimat) return;

        animPunchScale(thisGO, 0.5f);

        auButton.Play();
    }

    /// <summary>
    /// Example: a tile named "3" sets selectedLevel to 3 and checks "level3player" + selectedCar +
    /// "locked". A locked level offers the rewarded-ad popup; an unlocked one saves the truck and
    /// loads gameplay after two seconds.
    /// </summary>
    public void processButtonsLevelUp(ObserverTouch source)
    {
        string thisColliderName = source.TouchCollider.name;

        if (isLoading || isAnimat) return;

        if (source.TouchCollider.tag == "level")
        {
            selectedLevel = int.Parse(thisColliderName);

            if (CommonFunctions.getGameDictionaryData("level" + selectedLevel + "player" + selectedCar + "locked") == "yes")
            {
                Show_PopUp(popupShowAds);
                goLevelSelUI.SetActive(false);
            }
            else
            {
                // Persisted so that the next Start restores this truck.
                PlayerPrefs.SetInt("selectedcar", selectedCar);

                // Blocks further menu and level taps during the two-second wait in showGamePlay.
                isLoading = true;

                Show_PopUp(popupLoading);
                goLevelSelUI.SetActive(false);

                Show_PopUp(popupLoading);
                StartCoroutine("showGamePlay");

            }
        }
    }

    public void processButtonsPopupDown(ObserverTouch source)
    {
        GameObject thisGO = source.TouchCollider.gameObject;

        if (isAnimat) return;

        animPunchScale(thisGO, 0.5f);

        auButton.Play();
    }

    /// <summary>
    /// Handles popup buttons by name; each branch hides its popup and, in most cases, restores the
    /// UI matching ScreenStatus and re-enables allColliders.
    /// </summary>
    public void processButtonsPopupUp(ObserverTouch source)
    {
        string thisColliderName = source.TouchCollider.name;

        if (isAnimat) return;

        // Cancel on the exit prompt undoes what Update set: it clears isLoading, shows the menu
        // again and turns the colliders back on.
        if (thisColliderName == "btnexitno")
        {
            isLoading = false;
            goMenuUI.SetActive(true);
            Hide_PopUp(popupExit);
            CommonFunctions.EnableColliders(true, allColliders);
        }
        else if (thisColliderName == "btnexityes")
        {
            Hide_PopUp(popupExit);
            goMenuUI.SetActive(true);
            Application.Quit();
        }
        else if (thisColliderName == "btnNoAdsOK")
        {
            Hide_PopUp(popupNoAds);

            if (ScreenStatus == screenStatus.LevelSel)
            {
                goLevelSelUI.SetActive(true);
            }
            else if (ScreenStatus == screenStatus.Menu)
            {
                goMenuUI.SetActive(true);
            }

            CommonFunctions.EnableColliders(true, allColliders);
        }
        else if (thisColliderName == "btnShowAdsYes")
        {
            // With no ad ready, the ad offer is swapped for the no-ads popup, whose OK button
            // later restores the screen.
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                Hide_PopUp(popupShowAds);

                if (ScreenStatus == screenStatus.LevelSel)
                {
                    goLevelSelUI.SetActive(true);
                }
                else if (ScreenStatus == screenStatus.Menu)
                {
                    goMenuUI.SetActive(true);
                }

                // The callback runs after the ad closes. Only Finished unlocks anything, and only
                // if the player is still on level select, using selectedLevel and selectedCar as
                // they are at that moment; Skipped and Failed leave the level locked.
                UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", new UnityEngine.Advertisements.ShowOptions()
                {
                    resultCallback = result =>
                    {
                        switch (result)
                        {
                            case UnityEngine.Advertisements.ShowResult.Finished:
                                if (ScreenStatus == screenStatus.LevelSel)
                                {
                                    CommonFunctions.changeGameDictionary("level" + selectedLevel + "player" + selectedCar + "locked", "no");
                                    // Redraws the lock icons so the unlocked tile shows its
                                    // number.
                                    SetLevels();
                                }

                                break;
                            case UnityEngine.Advertisements.ShowResult.Skipped:

                                break;
                            case UnityEngine.Advertisements.ShowResult.Failed:

                                break;
                        }
                    }

                });

            }
            else
            {
                Hide_PopUp(popupShowAds);
                Show_PopUp(popupNoAds);
            }

        }
        else if (thisColliderName == "btnShowAdsNo")
        {
            // Declining the offer returns to whichever screen opened it.
            Hide_PopUp(popupShowAds);

            if (ScreenStatus == screenStatus.LevelSel)
            {
                goLevelSelUI.SetActive(true);
            }
            else if (ScreenStatus == screenStatus.Menu)
            {
                goMenuUI.SetActive(true);
            }

            CommonFunctions.EnableColliders(true, allColliders);
        }
    }

    /// <summary>
    /// Same feedback as the level handler: punch-scale plus click, skipped while loading or
    /// animating.
    /// </summary>
    public void processButtonsDown(ObserverTouch source)
    {
        GameObject thisGO = source.TouchCollider.gameObject;

        if (isLoading || isAnimat) return;

        animPunchScale(thisGO, 0.5f);

        auButton.Play();

    }

    /// <summary>
    /// Dispatches on the released collider's name; each transition sets ScreenStatus first, then
    /// starts a camera tween whose completion callback reads it.
    /// </summary>
    public void processButtonsUp(ObserverTouch source)
    {
        string thisColliderName = source.TouchCollider.name;

        if (isLoading || isAnimat) return;

        // TruckSel is set before hideMenu runs, so its setNextPrevBtns call toggles the truck
        // buttons and gopos1 takes its TruckSel branch.
        if (thisColliderName == "btnPlay")
        {
            ScreenStatus = screenStatus.TruckSel;

            iTween.FadeTo(goFadeBg, 1, 0.5f);
            StartCoroutine(hideMenu());
        }

        else if (thisColliderName == "btnSound")
        {

            if (blnSound)
            {
                trBtnSound.FindChild("img").GetComponent<Renderer>().material = matsoundoff;
                blnSound = false;
                AudioListener.volume = 0;

                // Persisted so that Awake applies the same setting on the next launch.
                PlayerPrefs.SetInt("GameSound", 0);
            }
            else
            {
                AudioListener.volume = 1;
                blnSound = true;
                trBtnSound.FindChild("img").GetComponent<Renderer>().material = matsoundon;

                PlayerPrefs.SetInt("GameSound", 1);
            }
        }

        else if (thisColliderName == "btnLeaderboard")
        {

           
            // When not connected, this tap only starts a connection, and a later tap opens the
            // leaderboards.
            if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            {

                SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
            }
            else
            {
                SA_Singleton<GooglePlayConnection>.Instance.Connect();
            }
        }

       
        else if (thisColliderName == "btnNext")
        {
            // The camera slides along z to the next slot; on arrival, showNextVehicle updates the
            // buttons and lock message. ShowTruckName shows the new name after one second and
            // clears isAnimat. Example: with four camposZ entries, carindex 2 becomes 3, and the
            // next press fails the check.
            isAnimat = true;

            if (carindex < camposZ.Length-1)
            {
                carindex++;
                iTween.MoveTo(this.gameObject, iTween.Hash("z", camposZ[carindex], "time", 1.0 , "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "showNextVehicle", "oncompletetarget", this.gameObject));

                // The name drops out of view to y -20, and the unlock message jumps to x -30 at
                // once (time 0), until the new truck is set up.
                iTween.MoveTo(goTruckName, iTween.Hash("y", -20, "easetype", iTween.EaseType.linear, "time", 0.5f, "ignoretimescale", true, "islocal", true));
                iTween.MoveTo(goUnlockTruckMsg, iTween.Hash("x", -30, "easetype", iTween.EaseType.linear, "time", 0f, "ignoretimescale", true, "islocal", true));

                StartCoroutine("ShowTruckName");
            }
        }
        else if (thisColliderName == "btnPrev")
        {
            

            isAnimat = true;

            // Mirror of btnNext: the camera moves one slot back and showPrevVehicle runs on
            // arrival.
            if (carindex > 0)
            {
             carindex--;
                     iTween.MoveTo(this.gameObject, iTween.Hash("z", camposZ[carindex], "time", 1.0 , "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "showPrevVehicle", "oncompletetarget", this.gameObject));

                     iTween.MoveTo(goTruckName, iTween.Hash("y", -20, "easetype", iTween.EaseType.linear, "time", 0.5f, "ignoretimescale", true, "islocal", true));
                     iTween.MoveTo(goUnlockTruckMsg, iTween.Hash("x", -30, "easetype", iTween.EaseType.linear, "time", 0f, "ignoretimescale", true, "islocal", true));

                     StartCoroutine("ShowTruckName");
            }
        }

        else if (thisColliderName == "btnBackTruck")
        {
            // Menu is set so that gopos1, on arrival, hides the selection UIs and then moves the
            // camera back to the menu pose.
            isAnimat = true;
            auOpenDoor.Play();

            ScreenStatus = screenStatus.Menu;
           
            iTween.ScaleTo(goTruckSelUI, iTween.Hash("y", 20, "x", 20, "time", 0.25, "easetype", iTween.EaseType.easeInBounce, "islocal", true));
            

            iTween.MoveTo(goTruckName, iTween.Hash("y", -20, "easetype", iTween.EaseType.linear, "time", 0.5f, "ignoretimescale", true, "islocal", true));
           

            iTween.RotateTo(this.gameObject, iTween.Hash("x", 0, "y", -90, "z", 0, "time", 1.0, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
            iTween.MoveTo(this.gameObject, iTween.Hash("x", 300, "y", 27, "z", -70, "time", 1.0, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "gopos1", "oncompletetarget", this.gameObject));

        }
        else if (thisColliderName == "btnGo")
        {
          
            // carindex is committed to selectedCar before SetLevels, so the lock icons reflect the
            // chosen truck. setNextPrevBtns(nextPage) restores the page buttons for the page last
            // shown.
            isAnimat = true;
            auOpenDoor.Play();
            selectedCar = carindex;

          

            ScreenStatus = screenStatus.LevelSel;
            
            SetLevels();
            setNextPrevBtns(nextPage);

            iTween.ScaleTo(goTruckSelUI, iTween.Hash("y", 20, "x", 20, "time", 0.25, "easetype", iTween.EaseType.easeInBounce, "islocal", true));
         

            iTween.RotateTo(this.gameObject, iTween.Hash("x", 0, "y", -90, "z", 0, "time", 1.0, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
            
            iTween.MoveTo(goTruckName, iTween.Hash("y", -20, "easetype", iTween.EaseType.linear, "time", 0.5f, "ignoretimescale", true, "islocal", true));

            iTween.MoveTo(this.gameObject, iTween.Hash("x", 300, "y", 27, "z", -70, "time", 1.0, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "gopos1", "oncompletetarget", this.gameObject));
        }


        //Level Selection---------------------

        else if (thisColliderName == "btnBackLevel")
        {
            // Back to truck select: the camera returns to the current truck's slot, and gopos1's
            // TruckSel branch then calls showLights.
            CommonFunctions.showFullScreenDelay();

            isAnimat = true;
            auOpenDoor.Play();

           
            ScreenStatus = screenStatus.TruckSel;

            

            setNextPrevBtns(carindex);
            goLevelSelUI.SetActive(false);

            StartCoroutine("ShowTruckName");

            iTween.MoveTo(this.gameObject, iTween.Hash("x", 300, "y", 27, "z", camposZ[carindex], "time", 1.0, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "gopos1", "oncompletetarget", this.gameObject));
        }
       


        else if (thisColliderName == "btnNextLevel")
        {
            
            // The page index stops at the last page; the slide-out and the showNextPage callback
            // still run with the current values.
            if (nextPage < CommonFunctions.totalLevelPages - 1)
            {
               currPage = nextPage;
                nextPage++;
            }

            // nextPage is passed as the callback argument when the tween starts, so showNextPage
            // gets the value from that moment.
            iTween.MoveTo(levelPages[currPage], iTween.Hash("x", -32, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showNextPage", "oncompleteparams", nextPage, "oncompletetarget", this.gameObject, "ignoretimescale", true));
        }

        else if (thisColliderName == "btnPrevLevel")
        {
            Debug.Log("prev" + nextPage);
            if (nextPage > 0)
            {
                currPage = nextPage;
                nextPage--;
            }

            // The same showNextPage callback serves both directions; here the old page slides
            // right to x +32 instead of left.
            iTween.MoveTo(levelPages[currPage], iTween.Hash("x", 32, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showNextPage", "oncompleteparams", nextPage, "oncompletetarget", this.gameObject, "ignoretimescale", true));
               
        }
        else if (thisColliderName == "btnMoreGames")
        {

            // Shows a default ad when one is ready; otherwise it opens the no-ads popup and
            // disables the main colliders until its OK button is pressed.
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {


                if (UnityEngine.Advertisements.Advertisement.IsReady())
                {
                    UnityEngine.Advertisements.Advertisement.Show();
                }
            }
            else
            {
                goMenuUI.SetActive(false);
                popupNoAds.SetActive(true);
                CommonFunctions.EnableColliders(false, allColliders);
                iTween.ScaleTo(popupNoAds, iTween.Hash("y", 1, "time", 0.15f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
            }


        }
    }

    /// <summary>
    /// iTween's punch scale briefly enlarges x and y by scalevalue over one second and then returns
    /// the object to its starting scale.
    /// </summary>
    void animPunchScale(GameObject go, float scalevalue)
    {
        iTween.PunchScale(go, iTween.Hash("x", scalevalue, "y", scalevalue, "easetype", iTween.EaseType.easeOutBack, "time", 1.0f));
    }

    /// <summary>
    /// pgNo is a truck index on truck select and a page index on level select. The first index
    /// hides Prev, the last hides Next, and any other index shows both. The first-index check comes
    /// first, so with a single item only Prev is hidden.
    /// </summary>
    void setNextPrevBtns(int pgNo)
    {
        if (ScreenStatus == screenStatus.TruckSel)
        {
            if (pgNo == 0)
            {

                trBtnPrev.gameObject.SetActive(false);
                trBtnNext.gameObject.SetActive(true);
            }
            else if (pgNo == CommonFunctions.totalPlayerTrucks - 1)
            {


                trBtnPrev.gameObject.SetActive(true);
                trBtnNext.gameObject.SetActive(false);
            }
            else
            {
                trBtnPrev.gameObject.SetActive(true);
                trBtnNext.gameObject.SetActive(true);
            }
        }
        else if (ScreenStatus == screenStatus.LevelSel)
        {
            if (pgNo == 0)
            {

                trBtnPrevLevel.gameObject.SetActive(false);
                trBtnNextLevel.gameObject.SetActive(true);
            }
            else if (pgNo == CommonFunctions.totalLevelPages - 1)
            {


                trBtnPrevLevel.gameObject.SetActive(true);
                trBtnNextLevel.gameObject.SetActive(false);
            }
            else
            {

                trBtnPrevLevel.gameObject.SetActive(true);
                trBtnNextLevel.gameObject.SetActive(true);
            }

        }

    }

    /// <summary>
    /// oncomplete target of btnNext's camera tween.
    /// </summary>
    void showNextVehicle()
    {
        showLights();
        setNextPrevBtns(carindex);

        SetLockedTrucks(carindex);

    }

    /// <summary>
    /// oncomplete target of btnPrev's camera tween; same steps as showNextVehicle.
    /// </summary>
    void showPrevVehicle()
    {
        showLights();
        setNextPrevBtns(carindex);
        SetLockedTrucks(carindex);
    }



    /// <summary>
    /// A "yes" lock hides Go, stores the truck's unlock value and shows the unlock message. A "no"
    /// lock hides the message, shows Go and parks the message at x -30. Any other value leaves the
    /// UI as it was. Every call in this class passes carindex, so carNum and carindex agree.
    /// </summary>
    public void SetLockedTrucks(int carNum)
    {

        if (CommonFunctions.getGameDictionaryData("playertruck" + carNum + "locked") == "yes")
        {
            trBtnGo.gameObject.SetActive(false);
            // int.Parse throws if the stored unlock value is not numeric.
            truckunlockscore = int.Parse(CommonFunctions.getGameDictionaryData("playertruck" + carindex + "unlockvalue"));

            goUnlockTruckMsg.SetActive(true);
            StartCoroutine("ShowUnlockUI", carNum);
        }
        else if (CommonFunctions.getGameDictionaryData("playertruck" + carNum + "locked") == "no")
        {
            goUnlockTruckMsg.SetActive(false);
            trBtnGo.gameObject.SetActive(true);
            goUnlockTruckMsg.transform.localPosition = new Vector3(-30, 5, 1);

        }
    }



    /// <summary>
    /// Sets the unlock text, waits 0.3 seconds, then snaps the message to x 0 instantly (time 0).
    /// </summary>
    IEnumerator ShowUnlockUI(int num)
    {



        goUnlockTruckMsg.GetComponent<TextMesh>().text = "UNLOCK THIS TRUCK WITH SCORE "
            + CommonFunctions.getGameDictionaryData("playertruck" + carindex + "unlockvalue");

        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(goUnlockTruckMsg, iTween.Hash("x", 0, "easetype", iTween.EaseType.linear, "time", 0, "ignoretimescale", true, "islocal", true));
    }

    /// <summary>
    /// The one-second wait matches the camera tweens. isAnimat is cleared when the name starts
    /// rising to y -6.5, so input resumes while that 0.3-second slide is still running.
    /// </summary>
    IEnumerator ShowTruckName()
    {
        yield return new WaitForSeconds(1.0f);

        goTruckName.GetComponent<TextMesh>().text = CommonFunctions.getGameDictionaryData("playertruck" + carindex + "name");

        iTween.MoveTo(goTruckName, iTween.Hash("y", -6.5, "easetype", iTween.EaseType.linear, "time", 0.3f, "ignoretimescale", true, "islocal", true));
        isAnimat = false;
    }

    /// <summary>
    /// oncomplete target of gopos1's Menu branch; the background fades from opaque back to clear.
    /// </summary>
    void showMenu()
    {
        iTween.FadeTo(goFadeBg, 0, 1.0f);
        goMenuUI.SetActive(true);
        isAnimat = false;
    }

    /// <summary>
    /// Starts the truck-select transition: door sound, button and lock state for the current truck,
    /// the delayed name, and a camera move to that truck's slot.
    /// </summary>
    IEnumerator hideMenu()
    {
        yield return new WaitForSeconds(0f);

        auOpenDoor.Play();
        isAnimat = true;

        setNextPrevBtns(carindex);

        SetLockedTrucks(carindex);

        StartCoroutine("ShowTruckName");

        // After a 0.3-second delay the camera moves to the current truck's z; gopos1 then runs its
        // TruckSel branch.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 300, "y", 27, "z", camposZ[carindex], "time", 1.0, "easetype", iTween.EaseType.linear, "islocal", true, "delay", 0.3f, "oncomplete", "gopos1", "oncompletetarget", this.gameObject));


    }

  
    /// <summary>
    /// The two-second delay keeps the loading popup on screen before Application.LoadLevel switches
    /// scenes synchronously.
    /// </summary>
    IEnumerator showGamePlay()
    {
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel("gameplay");
    }


    /// <summary>
    /// Ends a truck-select arrival: it makes sure the truck UI is active, releases input and turns
    /// the camera to y -60 over one second.
    /// </summary>
    void showLights()
    {
        if (!goTruckSelUI.activeSelf)
        {
            goTruckSelUI.SetActive(true);
        }

        isAnimat = false;
        iTween.RotateTo(this.gameObject, iTween.Hash("x", 0, "y", -60, "z", 0, "time", 1.0, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
    }

    /// <summary>
    /// oncomplete target for arriving at level select; it reveals that UI and releases input.
    /// </summary>
    void showLevelSel()
    {
        if (!goLevelSelUI.activeSelf)
        {
            goLevelSelUI.SetActive(true);
        }

        isAnimat = false;
    }

    /// <summary>
    /// Puts the three wall pieces of each truck at x -0.3, 0 and 0.3, all at y 3.22, using goWall
    /// row i for truck i.
    /// </summary>
    void CloseAllDoors()
    {
        for (int i = 0; i < goTrucksSel.Length; i++)
        {
            for (int j = 0; j < 3; j++)
            {

                if (j == 0)
                {
                    goWall[i, j].transform.localPosition = new Vector3(-0.3f, 3.22f, 0);
                }
                else if (j == 1)
                {
                    goWall[i, j].transform.localPosition = new Vector3(0f, 3.22f, 0);
                }
                else if (j == 2)
                {
                    goWall[i, j].transform.localPosition = new Vector3(0.3f, 3.22f, 0);
                }


            }

        }
    }

    /// <summary>
    /// Arrival callback for the first leg of every screen change; it reads ScreenStatus to pick the
    /// second leg and its final callback.
    /// </summary>
    void gopos1()
    {
        switch (ScreenStatus)
        {
            // Menu: both selection UIs are hidden, and the camera moves to z -110, where showMenu
            // fades in the menu.
            case screenStatus.Menu:
                goTruckSelUI.SetActive(false);
                goLevelSelUI.SetActive(false);
                
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 300, "y", 27, "z", -110, "time", 1.0, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "showMenu", "oncompletetarget", this.gameObject));

                break;
            // TruckSel: the menu and level UIs are hidden, the truck UI scale is restored to 1,
            // and the camera moves to the current truck's slot before showLights.
            case screenStatus.TruckSel:
               

                iTween.ScaleTo(goMenuUI, iTween.Hash("y", 1, "x", 1, "time", 0.25, "easetype", iTween.EaseType.linear, "islocal", true));
               
                goMenuUI.SetActive(false);
                goLevelSelUI.SetActive(false);
               
                iTween.ScaleTo(goTruckSelUI, iTween.Hash("y", 1, "x", 1, "time", 0.25, "easetype", iTween.EaseType.linear, "islocal", true));
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 285, "y", 27, "z", camposZ[carindex], "time", 1.0, "easetype", iTween.EaseType.linear, "oncomplete", "showLights", "oncompletetarget", this.gameObject));
               
                break;

            // LevelSel: the truck UI scale is restored after 0.1 seconds and the UI hidden; the
            // camera moves to z -110, then showLevelSel.
            case screenStatus.LevelSel:

                iTween.ScaleTo(goTruckSelUI, iTween.Hash("y", 1, "x", 1, "time", 0.25, "easetype", iTween.EaseType.linear, "islocal", true,"delay",0.1));

                goTruckSelUI.SetActive(false);
                goMenuUI.SetActive(false);
                
                iTween.MoveTo(this.gameObject, iTween.Hash("x", 300, "y", 27, "z", -110, "time", 1.0, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true, "oncomplete", "showLevelSel", "oncompletetarget", this.gameObject));

                break;
        }
    }

    /// <summary>
    /// Second half of a page change: the incoming page slides to x 0 and the page buttons update
    /// for pageNo.
    /// </summary>
    void showNextPage(int pageNo)
    {
        iTween.MoveTo(levelPages[pageNo], iTween.Hash("x", 0, "time", 0.3, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "islocal", true));
        setNextPrevBtns(pageNo);
    }

    /// <summary>
    /// For each of CommonFunctions.totalLevels tiles, this shows either the lock or the level
    /// number for selectedCar. levels needs at least that many entries, each with "lock" and
    /// "tmLevel" children.
    /// </summary>
    public void SetLevels()
    {
        
        for (int i = 0; i < CommonFunctions.totalLevels; i++)
        {
            if ((CommonFunctions.getGameDictionaryData("level" + i + "player" + selectedCar + "locked") == "yes"))
            {
                levels[i].transform.FindChild("lock").gameObject.SetActive(true);
                levels[i].transform.FindChild("tmLevel").gameObject.SetActive(false);

            }
            else
            {
                levels[i].transform.FindChild("lock").gameObject.SetActive(false);
                levels[i].transform.FindChild("tmLevel").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shrinks y to 0 in 0.1 seconds, then doDisable deactivates the popup, so it has to reappear
    /// through Show_PopUp or another path that reactivates it first.
    /// </summary>
    public void Hide_PopUp(GameObject hide)
    {
        iTween.ScaleTo(hide, iTween.Hash("y", 0, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "oncomplete", "doDisable", "oncompleteparams", hide, "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Activates the popup before scaling y back to 1 over 0.25 seconds, undoing the y of 0 left by
    /// Hide_PopUp.
    /// </summary>
    public void Show_PopUp(GameObject Show)
    {
        Show.SetActive(true);

        iTween.ScaleTo(Show, iTween.Hash("y", 1, "time", 0.25f, "easetype", iTween.EaseType.linear, "ignoretimescale", true
         ));
    }

    /// <summary>
    /// oncomplete target of Hide_PopUp, which receives the popup through oncompleteparams.
    /// </summary>
    void doDisable(GameObject go)
    {
        go.SetActive(false);
    }
}
