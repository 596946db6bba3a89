/*
 * Holds game-wide static settings, ad helpers, and a string-keyed table of truck and level data
 * that is kept in step with PlayerPrefs. The ad methods drive Unity Ads and an AdMob controller
 * singleton, and two static counters pace interstitials across calls. The table starts from
 * built-in defaults. savePlayerData writes the default lock flags for any keys PlayerPrefs lacks,
 * and getPlayerData copies every stored lock flag back into the table. changeGameDictionary
 * updates the table and PlayerPrefs together.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class CommonFunctions : MonoBehaviour {

	/// <summary>
	/// Number of trucks. The save and load loops build keys for indices 0 to totalPlayerTrucks - 1,
	/// so each index needs its entries in gameDictionary, or those lookups throw
	/// KeyNotFoundException.
	/// </summary>
	public static int totalPlayerTrucks = 5;
	/// <summary>
	/// Number of levels the save and load loops visit; every level index below this needs five
	/// levelNplayerMlocked keys in the table.
	/// </summary>
	public static int totalLevels = 45;
	/// <summary>
	/// Integer division assumes 15 levels per page: 45 / 15 gives 3 pages, and a level count not
	/// divisible by 15 would round the page count down.
	/// </summary>
	public static int totalLevelPages = totalLevels / 15;
	public static string gpHighScoresId="YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Game ID passed to Advertisement.Initialize in initAds.
	/// </summary>
	static private string  UnityAdId = "YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// Unit ID passed to the AdMob controller's Init in initAds.
	/// </summary>
	static private string  AdMobBannerId = "YOUR_ADMOB_BANNER_UNIT_ID";
	/// <summary>
	/// Interstitial unit ID set on the AdMob controller in initAds, ahead of the load and show
	/// calls below.
	/// </summary>
	static private string  AdMobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	//Unity and AdMob Ads
	static public void  initAds () {
		// Ads are set up only on Android; on any other platform this method does nothing.
		if(Application.platform == RuntimePlatform.Android){
			// The second argument, false, starts Unity Ads outside test mode.
			Advertisement.Initialize(UnityAdId, false);
			// Init comes first with the banner unit; the interstitial unit is set right after, so
			// later LoadInterstitialAd calls have an ID.
			SA_Singleton<AndroidAdMobController>.Instance.Init(AdMobBannerId);
			SA_Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(AdMobInterstitialId);
		}
	}

	static public void showBannerAds () {
		if(Application.platform == RuntimePlatform.Android){
			// Anchors a smart-size banner at the bottom centre of the screen.
			SA_Singleton<AndroidAdMobController>.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		}
	}
	
	//full screen Ads
	static public void  showFullScreenDelay () {
		// An interstitial is requested on every call but shown only on every third one. Example:
		// calls 1 and 2 only load; on call 3 the count reaches 3, which exceeds 2, so the ad is
		// shown and the count returns to 0.
		adDisplayCount++;
		// Loading happens before the count check, so the shown ad has had earlier calls in which
		// to load.
		SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
		if(adDisplayCount>2)
		{
			// The count resets only after a show, which starts the next three-call cycle.
			SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
			adDisplayCount = 0;
		}
	}
	
	static public void  showUnityAd () {
		if(Application.platform == RuntimePlatform.Android){
			// If no Unity ad is ready, the call does nothing and does not retry.
			if (Advertisement.IsReady()) {
				Advertisement.Show();
			}
		}
	}
	
	/// <summary>
	/// Alternates two ad sources using AdTurn. A 0 turn tries a Unity ad and preloads an AdMob
	/// interstitial; a 1 turn shows that interstitial. Calls 1, 2 and 3 therefore go Unity, AdMob,
	/// Unity.
	/// </summary>
	static public  void  showFullScreen () {	
		if(Application.platform == RuntimePlatform.Android){
			if(AdTurn==0)
			{
				// The turn flips before the Unity ad is tried, so even when no Unity ad is ready,
				// the next call still goes to AdMob.
				AdTurn=1;
				
				if (Advertisement.IsReady()) {
					Advertisement.Show();
				}
				// The interstitial is loaded one turn ahead, so it has a full call interval to
				// load before the next turn shows it.
				SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
				
				
			}
			else if(AdTurn==1)
			{
				// Resetting to 0 sends the next call back to the Unity branch.
				AdTurn=0;
				SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
				
			}
		}
		
	}
	
	
	/// <summary>
	/// Static, so every showFullScreenDelay call shares this count across scenes; it lives only as
	/// long as the process and is not stored in PlayerPrefs.
	/// </summary>
	public static int adDisplayCount = 0;
	/// <summary>
	/// Selects showFullScreen's next branch: 0 for the Unity ad plus preload, 1 for the AdMob
	/// interstitial; any other value makes showFullScreen do nothing.
	/// </summary>
	public static int AdTurn = 0;
	
	/// <summary>
	/// Defaults keyed by composed strings. Each truck has playertruckNlocked,
	/// playertruckNunlockvalue and playertruckNname; each level has levelNtime, levelNscore and
	/// levelNplayerMlocked for M from 0 to 4. Every value is a string, so callers parse the numbers
	/// and compare the flags against yes or no. Only truck 0 starts unlocked, and only level 0
	/// starts unlocked for every truck.
	/// </summary>
	static private Dictionary<string,string> gameDictionary = new Dictionary<string,string>(){
		{ "playertruck0locked", "no" },
		{ "playertruck0unlockvalue", "0" },
		{ "playertruck0name", "Red TT007" },
		
		{ "playertruck1locked", "yes" },
		{ "playertruck1unlockvalue", "10000" },
		{ "playertruck1name", "Dynamic MT4500AC" },
		
		{ "playertruck2locked", "yes" },
		{ "playertruck2unlockvalue", "30000" },
		{ "playertruck2name", "Yellow Tipper TT009" },
		
		{ "playertruck3locked", "yes" },
		{ "playertruck3unlockvalue", "45000" },
		{ "playertruck3name", "Tri-XL Black Dump TT10" },
		
		{ "playertruck4locked", "yes" },
		{ "playertruck4unlockvalue", "80000" },
		{ "playertruck4name", "White Long Dock TT11" },

		{ "level0time", "25" },
		{ "level0score", "1000" },
		{ "level0player0locked", "no" },
		{ "level0player1locked", "no" },
		{ "level0player2locked", "no" },
		{ "level0player3locked", "no" },
		{ "level0player4locked", "no" },
		
		{ "level1time", "27" },
		{ "level1score", "1200" },
		{ "level1player0locked", "yes" },
		{ "level1player1locked", "yes" },
		{ "level1player2locked", "yes" },
		{ "level1player3locked", "yes" },
		{ "level1player4locked", "yes" },
		
		{ "level2time", "31" },
		{ "level2score", "1500" },
		{ "level2player0locked", "yes" },
		{ "level2player1locked", "yes" },
		{ "level2player2locked", "yes" },
		{ "level2player3locked", "yes" },
		{ "level2player4locked", "yes" },
		
		{ "level3time", "30" },
		{ "level3score", "1700" },
		{ "level3player0locked", "yes" },
		{ "level3player1locked", "yes" },
		{ "level3player2locked", "yes" },
		{ "level3player3locked", "yes" },
		{ "level3player4locked", "yes" },

		{ "level4time", "44" },
		{ "level4score", "1900" },
		{ "level4player0locked", "yes" },
		{ "level4player1locked", "yes" },
		{ "level4player2locked", "yes" },
		{ "level4player3locked", "yes" },
		{ "level4player4locked", "yes" },

		{ "level5time", "51" },
		{ "level5score", "2100" },
		{ "level5player0locked", "yes" },
		{ "level5player1locked", "yes" },
		{ "level5player2locked", "yes" },
		{ "level5player3locked", "yes" },
		{ "level5player4locked", "yes" },

		{ "level6time", "79" },
		{ "level6score", "2300" },
		{ "level6player0locked", "yes" },
		{ "level6player1locked", "yes" },
		{ "level6player2locked", "yes" },
		{ "level6player3locked", "yes" },
		{ "level6player4locked", "yes" },

		{ "level7time", "81" },
		{ "level7score", "2500" },
		{ "level7player0locked", "yes" },
		{ "level7player1locked", "yes" },
		{ "level7player2locked", "yes" },
		{ "level7player3locked", "yes" },
		{ "level7player4locked", "yes" },

		{ "level8time", "73" },
		{ "level8score", "2700" },
		{ "level8player0locked", "yes" },
		{ "level8player1locked", "yes" },
		{ "level8player2locked", "yes" },
		{ "level8player3locked", "yes" },
		{ "level8player4locked", "yes" },

		{ "level9time", "103" },
		{ "level9score", "2900" },
		{ "level9player0locked", "yes" },
		{ "level9player1locked", "yes" },
		{ "level9player2locked", "yes" },
		{ "level9player3locked", "yes" },
		{ "level9player4locked", "yes" },

		{ "level10time", "71" },
		{ "level10score", "3200" },
		{ "level10player0locked", "yes" },
		{ "level10player1locked", "yes" },
		{ "level10player2locked", "yes" },
		{ "level10player3locked", "yes" },
		{ "level10player4locked", "yes" },

		{ "level11time", "91" },
		{ "level11score", "3500" },
		{ "level11player0locked", "yes" },
		{ "level11player1locked", "yes" },
		{ "level11player2locked", "yes" },
		{ "level11player3locked", "yes" },
		{ "level11player4locked", "yes" },

		{ "level12time", "75" },
		{ "level12score", "3800" },
		{ "level12player0locked", "yes" },
		{ "level12player1locked", "yes" },
		{ "level12player2locked", "yes" },
		{ "level12player3locked", "yes" },
		{ "level12player4locked", "yes" },

		{ "level13time", "40" },
		{ "level13score", "4100" },
		{ "level13player0locked", "yes" },
		{ "level13player1locked", "yes" },
		{ "level13player2locked", "yes" },
		{ "level13player3locked", "yes" },
		{ "level13player4locked", "yes" },

		{ "level14time", "89" },
		{ "level14score", "4400" },
		{ "level14player0locked", "yes" },
		{ "level14player1locked", "yes" },
		{ "level14player2locked", "yes" },
		{ "level14player3locked", "yes" },
		{ "level14player4locked", "yes" },

		{ "level15time", "87" },
		{ "level15score", "4700" },
		{ "level15player0locked", "yes" },
		{ "level15player1locked", "yes" },
		{ "level15player2locked", "yes" },
		{ "level15player3locked", "yes" },
		{ "level15player4locked", "yes" },

		{ "level16time", "66" },
		{ "level16score", "5000" },
		{ "level16player0locked", "yes" },
		{ "level16player1locked", "yes" },
		{ "level16player2locked", "yes" },
		{ "level16player3locked", "yes" },
		{ "level16player4locked", "yes" },

		{ "level17time", "100" },
		{ "level17score", "5300" },
		{ "level17player0locked", "yes" },
		{ "level17player1locked", "yes" },
		{ "level17player2locked", "yes" },
		{ "level17player3locked", "yes" },
		{ "level17player4locked", "yes" },

		{ "level18time", "120" },
		{ "level18score", "5600" },
		{ "level18player0locked", "yes" },
		{ "level18player1locked", "yes" },
		{ "level18player2locked", "yes" },
		{ "level18player3locked", "yes" },
		{ "level18player4locked", "yes" },

		{ "level19time", "99" },
		{ "level19score", "5900" },
		{ "level19player0locked", "yes" },
		{ "level19player1locked", "yes" },
		{ "level19player2locked", "yes" },
		{ "level19player3locked", "yes" },
		{ "level19player4locked", "yes" },

		{ "level20time", "54" },
		{ "level20score", "6300" },
		{ "level20player0locked", "yes" },
		{ "level20player1locked", "yes" },
		{ "level20player2locked", "yes" },
		{ "level20player3locked", "yes" },
		{ "level20player4locked", "yes" },

		{ "level21time", "85" },
		{ "level21score", "6700" },
		{ "level21player0locked", "yes" },
		{ "level21player1locked", "yes" },
		{ "level21player2locked", "yes" },
		{ "level21player3locked", "yes" },
		{ "level21player4locked", "yes" },

		{ "level22time", "95" },
		{ "level22score", "7100" },
		{ "level22player0locked", "yes" },
		{ "level22player1locked", "yes" },
		{ "level22player2locked", "yes" },
		{ "level22player3locked", "yes" },
		{ "level22player4locked", "yes" },

		{ "level23time", "97" },
		{ "level23score", "7500" },
		{ "level23player0locked", "yes" },
		{ "level23player1locked", "yes" },
		{ "level23player2locked", "yes" },
		{ "level23player3locked", "yes" },
		{ "level23player4locked", "yes" },

		{ "level24time", "90" },
		{ "level24score", "7900" },
		{ "level24player0locked", "yes" },
		{ "level24player1locked", "yes" },
		{ "level24player2locked", "yes" },
		{ "level24player3locked", "yes" },
		{ "level24player4locked", "yes" },
		
		{ "level25time", "97" },
		{ "level25score", "8300" },
		{ "level25player0locked", "yes" },
		{ "level25player1locked", "yes" },
		{ "level25player2locked", "yes" },
		{ "level25player3locked", "yes" },
		{ "level25player4locked", "yes" },
		
		{ "level26time", "42" },
		{ "level26score", "8700" },
		{ "level26player0locked", "yes" },
		{ "level26player1locked", "yes" },
		{ "level26player2locked", "yes" },
		{ "level26player3locked", "yes" },
		{ "level26player4locked", "yes" },
		
		{ "level27time", "75" },
		{ "level27score", "9100" },
		{ "level27player0locked", "yes" },
		{ "level27player1locked", "yes" },
		{ "level27player2locked", "yes" },
		{ "level27player3locked", "yes" },
		{ "level27player4locked", "yes" },
		
		{ "level28time", "72" },
		{ "level28score", "9500" },
		{ "level28player0locked", "yes" },
		{ "level28player1locked", "yes" },
		{ "level28player2locked", "yes" },
		{ "level28player3locked", "yes" },
		{ "level28player4locked", "yes" },
		
		{ "level29time", "95" },
		{ "level29score", "9900" },
		{ "level29player0locked", "yes" },
		{ "level29player1locked", "yes" },
		{ "level29player2locked", "yes" },
		{ "level29player3locked", "yes" },
		{ "level29player4locked", "yes" },
		
		{ "level30time", "85" },
		{ "level30score", "10100" },
		{ "level30player0locked", "yes" },
		{ "level30player1locked", "yes" },
		{ "level30player2locked", "yes" },
		{ "level30player3locked", "yes" },
		{ "level30player4locked", "yes" },
		
		{ "level31time", "65" },
		{ "level31score", "10300" },
		{ "level31player0locked", "yes" },
		{ "level31player1locked", "yes" },
		{ "level31player2locked", "yes" },
		{ "level31player3locked", "yes" },
		{ "level31player4locked", "yes" },

		{ "level32time", "95" },
		{ "level32score", "7100" },
		{ "level32player0locked", "yes" },
		{ "level32player1locked", "yes" },
		{ "level32player2locked", "yes" },
		{ "level32player3locked", "yes" },
		{ "level32player4locked", "yes" },
		
		{ "level33time", "97" },
		{ "level33score", "7500" },
		{ "level33player0locked", "yes" },
		{ "level33player1locked", "yes" },
		{ "level33player2locked", "yes" },
		{ "level33player3locked", "yes" },
		{ "level33player4locked", "yes" },
		
		{ "level34time", "90" },
		{ "level34score", "7900" },
		{ "level34player0locked", "yes" },
		{ "level34player1locked", "yes" },
		{ "level34player2locked", "yes" },
		{ "level34player3locked", "yes" },
		{ "level34player4locked", "yes" },
		
		{ "level35time", "97" },
		{ "level35score", "8300" },
		{ "level35player0locked", "yes" },
		{ "level35player1locked", "yes" },
		{ "level35player2locked", "yes" },
		{ "level35player3locked", "yes" },
		{ "level35player4locked", "yes" },
		
		{ "level36time", "42" },
		{ "level36score", "8700" },
		{ "level36player0locked", "yes" },
		{ "level36player1locked", "yes" },
		{ "level36player2locked", "yes" },
		{ "level36player3locked", "yes" },
		{ "level36player4locked", "yes" },
		
		{ "level37time", "75" },
		{ "level37score", "9100" },
		{ "level37player0locked", "yes" },
		{ "level37player1locked", "yes" },
		{ "level37player2locked", "yes" },
		{ "level37player3locked", "yes" },
		{ "level37player4locked", "yes" },
		
		{ "level38time", "72" },
		{ "level38score", "9500" },
		{ "level38player0locked", "yes" },
		{ "level38player1locked", "yes" },
		{ "level38player2locked", "yes" },
		{ "level38player3locked", "yes" },
		{ "level38player4locked", "yes" },
		
		{ "level39time", "95" },
		{ "level39score", "9900" },
		{ "level39player0locked", "yes" },
		{ "level39player1locked", "yes" },
		{ "level39player2locked", "yes" },
		{ "level39player3locked", "yes" },
		{ "level39player4locked", "yes" },
		
		{ "level40time", "54" },
		{ "level40score", "6300" },
		{ "level40player0locked", "yes" },
		{ "level40player1locked", "yes" },
		{ "level40player2locked", "yes" },
		{ "level40player3locked", "yes" },
		{ "level40player4locked", "yes" },
		
		{ "level41time", "85" },
		{ "level41score", "6700" },
		{ "level41player0locked", "yes" },
		{ "level41player1locked", "yes" },
		{ "level41player2locked", "yes" },
		{ "level41player3locked", "yes" },
		{ "level41player4locked", "yes" },
		
		{ "level42time", "95" },
		{ "level42score", "7100" },
		{ "level42player0locked", "yes" },
		{ "level42player1locked", "yes" },
		{ "level42player2locked", "yes" },
		{ "level42player3locked", "yes" },
		{ "level42player4locked", "yes" },
		
		{ "level43time", "97" },
		{ "level43score", "7500" },
		{ "level43player0locked", "yes" },
		{ "level43player1locked", "yes" },
		{ "level43player2locked", "yes" },
		{ "level43player3locked", "yes" },
		{ "level43player4locked", "yes" },
		
		{ "level44time", "90" },
		{ "level44score", "7900" },
		{ "level44player0locked", "yes" },
		{ "level44player1locked", "yes" },
		{ "level44player2locked", "yes" },
		{ "level44player3locked", "yes" },
		{ "level44player4locked", "yes" },

    };
	
	/// <summary>
	/// Uses the plain indexer, so a key missing from the table throws KeyNotFoundException instead
	/// of returning null or a default.
	/// </summary>
	static public string getGameDictionaryData (string levelKey) {
		return gameDictionary[levelKey];
	}
	
	/// <summary>
	/// Remove followed by Add works whether or not the key already exists. The value is also
	/// written to PlayerPrefs, so a later getPlayerData reads the same value back for lock-flag
	/// keys.
	/// </summary>
	static public void changeGameDictionary (string key, string val) {
		gameDictionary.Remove(key);
		gameDictionary.Add(key, val);
		PlayerPrefs.SetString(key, val);
	}
	
	/// <summary>
	/// Seeds PlayerPrefs with default lock flags, skipping any key already stored so saved progress
	/// is kept. Only lock flags are written here; names, unlock values, times and scores stay in
	/// the table alone.
	/// </summary>
	static public void savePlayerData () {
		for(int k = 0; k < totalPlayerTrucks; k++) {
			if(!PlayerPrefs.HasKey("playertruck" + k.ToString() + "locked")) {
				PlayerPrefs.SetString("playertruck" + k.ToString() + "locked", gameDictionary["playertruck" + k.ToString() + "locked"]);
			}
		}
		
		// Covers 45 levels × 5 trucks = 225 level lock keys, each written only if absent.
		for(int k = 0; k < totalLevels; k++) {
			for(int i = 0; i < totalPlayerTrucks; i++) {
				if(!PlayerPrefs.HasKey("level" + k.ToString() + "player" + i.ToString() + "locked")) {
					PlayerPrefs.SetString("level" + k.ToString() + "player" + i.ToString() + "locked", gameDictionary["level" + k.ToString() + "player" + i.ToString() + "locked"]);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the table's lock flags with the PlayerPrefs values. PlayerPrefs.GetString returns
	/// an empty string for a key that was never stored, which matches neither yes nor no, so the
	/// defaults survive a load only if savePlayerData has already stored every key.
	/// </summary>
	static public void getPlayerData () {
		for(int k = 0; k < totalLevels; k++) {
			for(int i = 0; i < totalPlayerTrucks; i++) {
				// Remove returns false for an absent key, so the Add after it inserts the entry
				// whether or not it already existed.
				gameDictionary.Remove("level" + k.ToString() + "player" + i.ToString() + "locked");
				gameDictionary.Add("level" + k.ToString() + "player" + i.ToString() + "locked", PlayerPrefs.GetString("level" + k.ToString() + "player" + i.ToString() + "locked"));
			}
		}
		
		// Truck lock flags are reloaded the same way after the level flags; the two loops do not
		// depend on each other's order.
		for(int k = 0; k < totalPlayerTrucks; k++) {
			gameDictionary.Remove("playertruck" + k.ToString() + "locked");
			gameDictionary.Add("playertruck" + k.ToString() + "locked", PlayerPrefs.GetString("playertruck" + k.ToString() + "locked"));
		}
	}

	/// <summary>
	/// Turns the Collider on each given ObserverCollider's object on or off. GetComponent returns
	/// only the first Collider found, and an object without one makes the assignment throw a
	/// NullReferenceException.
	/// </summary>
	static public void EnableColliders (bool isEnable, ObserverCollider[] allColliders) {
		foreach(ObserverCollider objObserver in allColliders) {
			objObserver.gameObject.GetComponent<Collider>().enabled = isEnable;
		}
	}
}
