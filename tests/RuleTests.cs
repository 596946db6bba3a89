/*
 * Checks the game's helpers and behaviours one at a time: static helpers are called directly, and
 * game components are added to bare objects made in the test. Wait advances the engine so
 * Update-driven components move, and the asserts read transforms, texts, PlayerPrefs and printed
 * output. Each test starts from Play's fresh state with empty prefs.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, through the game's own code on objects a test makes.
/// </summary>
public class RuleTests : Play {

	/// <summary>
	/// The object gets a name so that Find and the game's own lookups, such as Player2 for the
	/// chosen truck, reach it.
	/// </summary>
	static T Make<T> (string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void SavedLockFlagsAreKeptAndReadBack () {
		// Saving keeps a flag already stored as no and writes defaults for the rest; loading then
		// fills the game's dictionary from PlayerPrefs.
		PlayerPrefs.SetString("level3player2locked", "no");
		CommonFunctions.savePlayerData();
		Assert.Equal("no", PlayerPrefs.GetString("level3player2locked"));
		Assert.Equal("yes", PlayerPrefs.GetString("level4player2locked"));
		Assert.Equal("no", PlayerPrefs.GetString("playertruck0locked"));

		CommonFunctions.getPlayerData();
		Assert.Equal("no", CommonFunctions.getGameDictionaryData("level3player2locked"));
		Assert.Equal("yes", CommonFunctions.getGameDictionaryData("playertruck1locked"));
	}

	[Fact]
	public void FullScreenAdsAlternateAndDelayedOnesShowEveryThird () {
		CommonFunctions.initAds();
		// The first full-screen call shows Advertisement.Show and the second an interstitial, so
		// the two kinds alternate.
		CommonFunctions.showFullScreen();
		Assert.Contains("Advertisement.Show", Output);
		Assert.DoesNotContain("interstitial shown", Output);
		CommonFunctions.showFullScreen();
		Assert.Contains("interstitial shown", Output);

		CommonFunctions.showFullScreenDelay();
		CommonFunctions.showFullScreenDelay();
		// Split gives one part more than there are matches, so 2 means still only the earlier
		// interstitial and 3 means the third delayed call added one.
		Assert.Equal(2, Output.Split("interstitial shown").Length);
		CommonFunctions.showFullScreenDelay();
		Assert.Equal(3, Output.Split("interstitial shown").Length);
	}

	[Fact]
	public void ObserverColliderRaisesTouchesUntilCollidersAreOff () {
		GameObject button = new GameObject("button");
		button.AddComponent<Collider>();
		ObserverCollider observer = button.AddComponent<ObserverCollider>();
		string touches = "";
		observer.TouchDown += source => touches += "down " + source.TouchCollider.name + ";";
		observer.TouchUp += source => touches += "up;";

		Tap("button");
		Assert.Equal("down button;up;", touches);
		// Once its collider is off the tap no longer lands and no touch is raised.
		CommonFunctions.EnableColliders(false, new ObserverCollider[] { observer });
		Assert.False(Engine.Tap("button"));
		Assert.Equal("down button;up;", touches);
	}

	[Fact]
	public void RotateObjectTurnsOnItsAxisUntilTheGameStops () {
		RotateObject wheel = Make<RotateObject>("wheel");
		wheel.rotaionAxis = "Y";
		// At 30 degrees a second around Y, one second gives a yaw of 30; a stopped game then holds
		// it.
		wheel.rotationSpeed = 30;
		Wait(1);
		Assert.Equal(new Vector3(0, 30, 0).ToString(), wheel.transform.eulerAngles.ToString());

		gameplay.isGameStopped = true;
		Wait(1);
		Assert.Equal(30, wheel.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void TrainMovesForwardUntilTheGameStops () {
		Train_Move train = Make<Train_Move>("train");
		// A yaw of 90 points forward along +X, so 6 a second moves the train to (6, 0, 0); pausing
		// holds x at 6.
		train.transform.eulerAngles = new Vector3(0, 90, 0);
		train.speed = 6;
		Wait(1);
		Assert.Equal(new Vector3(6, 0, 0).ToString(), train.transform.position.ToString());

		gameplay.isPaused = true;
		Wait(1);
		Assert.Equal(6, train.transform.position.x, 3);
	}

	[Fact]
	public void MoveObjectPingPongsOnX () {
		MoveObject boat = Make<MoveObject>("boat");
		// From -0.5 the boat is at 0 after 2.5 seconds and 0.5 after 5, then comes back to -0.5 by
		// 10, one unit each way in five seconds, with y left alone.
		boat.transform.position = new Vector3(-0.5f, 2, 0);
		Wait(2.5f);
		Assert.Equal(0, boat.transform.position.x, 3);
		Wait(2.5f);
		Assert.Equal(0.5f, boat.transform.position.x, 3);
		Wait(5);
		Assert.Equal(-0.5f, boat.transform.position.x, 3);
		Assert.Equal(2, boat.transform.position.y);
	}

	[Fact]
	public void FPSCounterShowsTheRateAfterAnInterval () {
		TextMesh text = Make<TextMesh>("fps");
		text.gameObject.AddComponent<FPSCounter>();
		Wait(0.5f);
		Assert.Equal("", text.text);
		Wait(1);
		// Nothing shows before the interval; after it the rate is written to two decimals.
		Assert.Equal("FPS=30.00", text.text);
	}

	[Fact]
	public void SmoothFollowEndsBehindAndAboveItsTruck () {
		// Selecting truck 2 makes the camera follow Player2; after ten seconds it rests 9.5 behind
		// the truck along x and 7 above, pitched 23 and turned 90 like the truck.
		mainmenu.selectedCar = 2;
		Transform truck = new GameObject("Player2").transform;
		truck.position = new Vector3(10, 1, 50);
		truck.eulerAngles = new Vector3(0, 90, 0);
		SmoothFollow cam = Make<SmoothFollow>("camera");
		Wait(10);
		Assert.Equal(new Vector3(0.5f, 8, 50).ToString(), cam.transform.position.ToString());
		Assert.Equal(new Vector3(23, 90, 0).ToString(), cam.transform.eulerAngles.ToString());
	}

	[Fact]
	public void DoNotDestroyOnLoadKeepsOneCopyAcrossLoads () {
		// Each load of the music scene makes a new copy, but only the first survives the second
		// load.
		Engine.Register("music", () => Make<DoNotDestroyOnLoad>("music"));
		Engine.LoadScene("music");
		DoNotDestroyOnLoad first = Object.FindObjectsOfType<DoNotDestroyOnLoad>()[0];
		Engine.LoadScene("music");
		Assert.Equal(new DoNotDestroyOnLoad[] { first }, Object.FindObjectsOfType<DoNotDestroyOnLoad>());
	}
}
