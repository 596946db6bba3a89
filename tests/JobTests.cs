/*
 * Drives the game's scenes as a player would, through Play's helpers: loading scenes, waiting
 * simulated seconds, tapping named objects and raising contacts on them. Each test then checks
 * which objects are shown, what texts read, what PlayerPrefs hold and what the game printed to
 * Output. Tests seed PlayerPrefs before entering a scene to start from given progress. Restart
 * keeps PlayerPrefs but resets scenes and statics, so a later Menu shows only what was saved.
 * Setting the platform to LinuxPlayer before the menu makes the game take its no-ads path.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the player's scenes, driven as the player drives them.
/// </summary>
public class JobTests : Play {

	[Fact]
	public void SplashFadesIntoTheMenu () {
		Engine.LoadScene("splash");
		// At 1.5 seconds the fade background must be halfway, to two decimals; by 6.5 seconds in
		// all the splash must have loaded the menu.
		Wait(1.5f);
		Assert.Equal(0.5f, GameObject.Find("fadeBg").GetComponent<Renderer>().material.color.a, 2);
		Wait(5);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void FirstMenuRunSeedsTheLockFlagsAndShowsTheTotal () {
		// The total is seeded while no lock flags exist yet, so the asserts show which flags a
		// first menu run writes and that the stored total is shown.
		PlayerPrefs.SetInt("totalscore", 2500);
		Menu();
		Assert.Equal("no", PlayerPrefs.GetString("level0player4locked"));
		Assert.Equal("yes", PlayerPrefs.GetString("level1player0locked"));
		Assert.Equal("yes", PlayerPrefs.GetString("playertruck1locked"));
		Assert.Equal("Total Score\n2500", Text("tmTotalScore"));
	}

	[Fact]
	public void SoundTogglesAndIsRemembered () {
		Menu();
		Tap("btnSound");
		Assert.Equal(0, AudioListener.volume);
		// Restart drops the static state, so the soundoff image after the second Menu proves the
		// choice was saved in PlayerPrefs.
		Restart();
		Menu();
		Assert.Equal("soundoff", GameObject.Find("btnSound/img").GetComponent<Renderer>().material.name);
		Tap("btnSound");
		Assert.Equal("soundon", GameObject.Find("btnSound/img").GetComponent<Renderer>().material.name);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void TruckSelectionShowsEachTruckAndHidesGoForALockedOne () {
		Menu();
		Tap("btnPlay");
		// Three seconds let truck selection open; each later change of truck gets two.
		Wait(3);
		Assert.Equal("Red TT007", Text("goTruckName"));
		Assert.False(Shown("btnPrev"));
		Tap("btnNext");
		Wait(2);
		Assert.Equal("Dynamic MT4500AC", Text("goTruckName"));
		Assert.Equal("UNLOCK THIS TRUCK WITH SCORE 10000", Text("goUnlockTruckMsg"));
		Assert.False(Shown("btnGo"));
		Tap("btnPrev");
		Wait(2);
		Assert.True(Shown("btnGo"));
		Assert.False(Shown("goUnlockTruckMsg"));
	}

	[Fact]
	public void LevelSelectionShowsTheChosenTrucksLocksAndPages () {
		// Both flags are seeded open so that, after one btnNext, truck 1 shows level button 2
		// unlocked and button 1 still locked.
		PlayerPrefs.SetString("playertruck1locked", "no");
		PlayerPrefs.SetString("level2player1locked", "no");
		LevelSelection(1);
		Assert.True(Shown("2/tmLevel"));
		Assert.False(Shown("2/lock"));
		Assert.True(Shown("1/lock"));
		Assert.False(Shown("btnPrevLevel"));
		Tap("btnNextLevel");
		Wait(1);
		Assert.True(Shown("btnPrevLevel"));
		// One second after paging, page 1 has slid to x 0.
		Assert.Equal(0, GameObject.Find("levelPage1").transform.localPosition.x);
		Tap("btnBackLevel");
		Wait(2.5f);
		Assert.True(Shown("goTruckSelUI"));
		Assert.False(Shown("goLevelSelUI"));
	}

	[Fact]
	public void AnUnlockedLevelStartsGameplayWithThatLevelAndTruck () {
		PlayerPrefs.SetString("playertruck1locked", "no");
		PlayerPrefs.SetString("level2player1locked", "no");
		LevelSelection(1);
		// Button 2 leads to the scene object level3, whose start and end markers the truck and
		// finish take; Player0 stays hidden because truck 1 was chosen.
		Tap("2");
		Wait(2.5f);
		Assert.Equal("gameplay", Application.loadedLevelName);
		Assert.False(Shown("Player0"));
		Assert.Equal(GameObject.Find("level3/_startpos").transform.position, GameObject.Find("Player1").transform.position);
		Assert.Equal(GameObject.Find("level3/endpos").transform.position, GameObject.Find("finishPos").transform.position);
		Assert.True(Shown("levelprops_0to9"));
	}

	[Fact]
	public void ALockedLevelOffersARewardedAdThatUnlocksIt () {
		LevelSelection(0);
		// A locked level hides level selection behind the ad popup; No closes it and leaves the
		// lock.
		Tap("1");
		Assert.False(Shown("goLevelSelUI"));
		Tap("btnShowAdsNo");
		Wait(0.5f);
		Assert.False(Shown("popupShowAds"));
		Assert.True(Shown("1/lock"));
		// Yes unlocks the level on screen and saves level1player0locked as no.
		Tap("1", "btnShowAdsYes");
		Wait(0.5f);
		Assert.False(Shown("1/lock"));
		Assert.Equal("no", PlayerPrefs.GetString("level1player0locked"));
	}

	[Fact]
	public void WithNoAdReadyTheNoAdsPopupShowsAndOKReturns () {
		// With this platform the game finds no ad, so Yes brings up popupNoAds and the level stays
		// locked.
		Application.platform = RuntimePlatform.LinuxPlayer;
		LevelSelection(0);
		Tap("1", "btnShowAdsYes");
		Wait(0.5f);
		Assert.True(Shown("popupNoAds"));
		Tap("btnNoAdsOK");
		Wait(0.5f);
		Assert.False(Shown("popupNoAds"));
		Assert.True(Shown("1/lock"));
	}

	[Fact]
	public void MoreGamesShowsAnAdOrTheNoAdsPopup () {
		Menu();
		Tap("btnMoreGames");
		// On Android the tap shows an ad at once.
		Assert.Contains("Advertisement.Show", Output);
		Application.platform = RuntimePlatform.LinuxPlayer;
		// Restart lets the menu set up ads again under LinuxPlayer; the last tap checks btnPlay
		// can be hit again after OK.
		Restart();
		Menu();
		Tap("btnMoreGames");
		Assert.False(Shown("goMenuUI"));
		Tap("btnNoAdsOK");
		Wait(0.5f);
		Tap("btnPlay");
	}

	[Fact]
	public void TheLeaderboardShowsTheSubmittedTotal () {
		Gameplay(0, 0);
		// Ten seconds with truck 0 on level 0 earns 1750, which with empty prefs is also the total
		// that is submitted and later printed with the leaderboard id.
		Finish(10);
		Assert.Contains("Google Play connected", Output);
		Assert.Contains("Google Play score 1750 submitted", Output);
		Menu();
		Tap("btnLeaderboard");
		Assert.Contains("YOUR_LEADERBOARD_ID 1750", Output);
	}

	[Fact]
	public void EscapeOpensTheExitPopup () {
		Menu();
		// Escape covers the menu with the exit popup; No brings the menu back, Yes quits.
		Engine.Key(KeyCode.Escape);
		Assert.False(Shown("goMenuUI"));
		Tap("btnexitno");
		Wait(0.5f);
		Assert.False(Shown("popupExit"));
		Assert.True(Shown("goMenuUI"));
		Engine.Key(KeyCode.Escape);
		Tap("btnexityes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheFinishClearsTheLevel () {
		Gameplay(0, 0);
		Finish(10);
		// Level and total score match at 1750 since prefs start empty.
		Assert.Equal("Time - 00:00", Text("popupLevelCleared/tmTime"));
		Assert.Equal("Level Score\n1750", Text("popupLevelCleared/tmLevelScore"));
		Assert.Equal("Total Score\n1750", Text("popupLevelCleared/tmTotalScore"));
		Assert.Equal("no", PlayerPrefs.GetString("level1player0locked"));
		// Truck 0's next level is saved open while truck 1's flag in the game's dictionary stays
		// locked.
		Assert.Equal("yes", CommonFunctions.getGameDictionaryData("level1player1locked"));
		Assert.Equal("lightred", GameObject.Find("goEndLight1").GetComponent<Renderer>().material.name);
		Assert.False(GameObject.Find("bgMusic").GetComponent<AudioSource>().isPlaying);
		// The full-screen ad waits until the popup has grown to full height three seconds later.
		Assert.DoesNotContain("Advertisement.Show", Output);
		Wait(3);
		Assert.Equal(1, GameObject.Find("popupLevelCleared").transform.localScale.y);
		Assert.Contains("Advertisement.Show", Output);
	}

	[Fact]
	public void ATotalReachingAnUnlockValueUnlocksThatTruck () {
		// 29000 plus the 1750 earned gives 30750, enough to unlock truck 2 but not truck 3.
		PlayerPrefs.SetInt("totalscore", 29000);
		Gameplay(0, 0);
		Finish(10);
		Assert.Equal("no", PlayerPrefs.GetString("playertruck2locked"));
		Assert.Equal("yes", PlayerPrefs.GetString("playertruck3locked"));
		Assert.Contains("Yellow Tipper TT009", Text("tmUnlockTruckMsg"));
		// The unlock popup comes first and hides the cleared popup until Yes.
		Assert.False(Shown("popupLevelCleared"));
		Tap("btnUnlockTruckYes");
		Assert.True(Shown("popupLevelCleared"));
	}

	[Theory]
	[InlineData("OnTriggerExit")]
	[InlineData("OnCollisionExit")]
	public void LeavingTheRoadFailsTheLevelAndNothingScoresAfter (string message) {
		PlayerPrefs.SetInt("totalscore", 700);
		Gameplay(0, 0);
		// Either exit message fails the level; the later finish contact neither clears it nor
		// changes the saved 700.
		Engine.Contact(message, "Player0", "exitcollider");
		Assert.Equal("Total Score\n700", Text("popupLevelFailed/tmTotalScore"));
		Finish(10);
		Assert.False(Shown("popupLevelCleared"));
		Assert.Equal(700, PlayerPrefs.GetInt("totalscore"));
	}

	[Theory]
	[InlineData("btnLCNext", "level2")]
	[InlineData("btnLCRestart", "level1")]
	[InlineData("btnLCHome", "goMenuUI")]
	[InlineData("btnLCLevels", "goLevelSelUI")]
	[InlineData("btnLFRestart", "level1")]
	[InlineData("btnLFHome", "goMenuUI")]
	[InlineData("btnLFLevels", "goLevelSelUI")]
	public void PopupButtonsLeadOn (string button, string shown) {
		Gameplay(0, 0);
		// btnLC buttons sit on the cleared popup, reached by finishing; btnLF ones on the failed
		// popup, reached by leaving the road.
		if (button.StartsWith("btnLC")) Finish(10); else Engine.Contact("OnTriggerExit", "Player0", "exitcollider");
		Tap(button);
		Wait(3);
		Assert.True(Shown(shown));
	}

	[Theory]
	[InlineData("btnGameEndHome", "goMenuUI")]
	[InlineData("btnGameEndLevels", "goLevelSelUI")]
	[InlineData("btnGameEndRateus", "goMenuUI")]
	public void AfterTheLastLevelTheGameEndPopupLeadsToTheMenu (string button, string shown) {
		Gameplay(44, 0);
		Finish(10);
		// Each tap must land in turn: the unlock popup, the cleared popup's next, then the
		// game-end button.
		Tap("btnUnlockTruckYes", "btnLCNext", button);
		Wait(3);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.True(Shown(shown));
		// Only the rate button opens a URL.
		Assert.Equal(button == "btnGameEndRateus", Output.Contains("OpenURL"));
	}

	[Theory]
	[InlineData(0, 22, 1750)]
	[InlineData(0, 24, 1650)]
	[InlineData(0, 25, 1550)]
	[InlineData(0, 26, 1150)]
	[InlineData(0, 27, 1000)]
	[InlineData(1, 28, 1265)]
	[InlineData(1, 29, 1100)]
	[InlineData(2, 30, 1380)]
	[InlineData(2, 31, 1200)]
	[InlineData(3, 32, 1610)]
	[InlineData(3, 33, 1400)]
	[InlineData(4, 34, 2070)]
	[InlineData(4, 35, 1800)]
	public void EachTruckEarnsItsBonusUnderAndAtTheTargetTime (int car, int seconds, int score) {
		// Prefs start empty, so the saved total is the level score; scores fall as seconds rise,
		// for truck 0 from 1750 at 22 seconds to 1000 at 27.
		Gameplay(0, car);
		Finish(seconds);
		Assert.Equal(score, PlayerPrefs.GetInt("totalscore"));
	}

	[Fact]
	public void ProgressIsKeptAcrossARestart () {
		Gameplay(0, 0);
		Finish(10);
		Restart();
		LevelSelection(0);
		// The total is read straight from mainmenu's field after the restart.
		Assert.Equal("Total Score\n1750", Object.FindObjectsOfType<mainmenu>()[0].tmTotalScore.text);
		Assert.False(Shown("1/lock"));
	}
}
