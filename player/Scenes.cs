/*
 * Registers three builders with Engine, which runs the matching one inside LoadScene after
 * destroying the old scene's objects. Each builder makes objects through the small helpers below
 * and writes them into the public fields of the scene's controller component. Engine.building is
 * set while a builder runs, so AddComponent and SetActive wake nothing yet. LoadScene wakes and
 * starts the active behaviours only afterwards, which is why a controller can be added before its
 * fields are filled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's three scenes as a Unity scene would hold them: the objects, names, tags and
/// components that the scripts look up, with their fields wired. There is no art: a Renderer gets a
/// blank Material with a name.
/// </summary>
public static class Scenes {

	public static void Register () {
		Engine.Register("splash", Splash);
		Engine.Register("menu", Menu);
		Engine.Register("gameplay", Gameplay);
	}

	/// <summary>
	/// Every GameObject joins Engine.objects when it is constructed; a null parent makes it a scene
	/// root, which the next LoadScene destroys unless it was marked kept.
	/// </summary>
	static GameObject Make (string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Deactivating during the build wakes nothing. A later SetActive(true) from a script runs
	/// after the build, so it calls Awake on the object and its active children at that point.
	/// </summary>
	static GameObject Inactive (string name, Transform parent) {
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Popups start inactive with y scale 0, as the scripts scale them in.
	/// </summary>
	static GameObject Popup (string name) {
		GameObject go = Inactive(name, null);
		go.transform.localScale = new Vector3(1, 0, 1);
		return go;
	}

	/// <summary>
	/// Engine.Tap requires the plain Collider before it sends OnMouseDown and OnMouseUp, and the
	/// ObserverCollider turns those into TouchDown and TouchUp. The ObserverCollider is returned so
	/// callers can gather buttons into collider arrays.
	/// </summary>
	static ObserverCollider Button (string name, GameObject parent) {
		GameObject go = Make(name, parent.transform);
		go.AddComponent<Collider>();
		return go.AddComponent<ObserverCollider>();
	}

	static TextMesh Text (string name, GameObject parent, string text) {
		TextMesh tm = Make(name, parent == null ? null : parent.transform).AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}

	static GameObject Paint (GameObject go, Material material) {
		go.AddComponent<Renderer>().material = material;
		return go;
	}

	static Material Blank (string name) {
		Material material = new Material();
		material.name = name;
		return material;
	}

	static void Splash () {
		GameObject cover = Paint(Make("fadeBg", null), Blank("black"));
		// The black cover is made first so its transform can be handed to CompanySplash before
		// LoadScene wakes it.
		Make("splash", null).AddComponent<CompanySplash>().trFadeBg = cover.transform;
	}

	static void Menu () {
		GameObject cam = Make("Main Camera", null);
		cam.transform.localPosition = new Vector3(300, 27, -110);
		cam.transform.localRotation = Quaternion.Euler(0, -90, 0);
		mainmenu menu = cam.AddComponent<mainmenu>();
		menu.goFadeBg = Paint(Make("fadeBg", null), Blank("black"));

		menu.goMenuUI = Make("goMenuUI", null);
		menu.matsoundon = Blank("soundon");
		menu.matsoundoff = Blank("soundoff");
		ObserverCollider btnSound = Button("btnSound", menu.goMenuUI);
		Paint(Make("img", btnSound.transform), menu.matsoundon);
		menu.trBtnSound = btnSound.transform;
		menu.tmTotalScore = Text("tmTotalScore", menu.goMenuUI, "");

		menu.goTruckSelUI = Inactive("goTruckSelUI", null);
		menu.trBtnNext = Button("btnNext", menu.goTruckSelUI).transform;
		menu.trBtnPrev = Button("btnPrev", menu.goTruckSelUI).transform;
		menu.trBtnGo = Button("btnGo", menu.goTruckSelUI).transform;
		menu.btnGo = menu.trBtnGo.gameObject;
		menu.goUnlockTruckMsg = Text("goUnlockTruckMsg", menu.goTruckSelUI, "").gameObject;
		menu.goUnlockTruckMsg.transform.localPosition = new Vector3(-30, 5, 1);
		menu.goTruckName = Text("goTruckName", null, "").gameObject;
		menu.goTruckName.transform.localPosition = new Vector3(0, -20, 0);

		// As a child of the camera, the level panel takes its world position from the camera's:
		// local (0, 0, 20) turned by the -90 degree yaw becomes (-20, 0, 0), so the panel sits at
		// (280, 27, -110).
		menu.goLevelSelUI = Inactive("goLevelSelUI", cam.transform);
		menu.goLevelSelUI.transform.localPosition = new Vector3(0, 0, 20);
		menu.trBtnNextLevel = Button("btnNextLevel", menu.goLevelSelUI).transform;
		menu.trBtnPrevLevel = Button("btnPrevLevel", menu.goLevelSelUI).transform;
		// Levels go 15 to a page, so levelPages must hold at least totalLevels / 15 rounded up
		// entries, or the index i / 15 runs past its end.
		menu.levelPages = new GameObject[CommonFunctions.totalLevelPages];
		menu.levels = new GameObject[CommonFunctions.totalLevels];
		menu.levelColliders = new ObserverCollider[CommonFunctions.totalLevels];
		for (int i = 0; i < CommonFunctions.totalLevels; i++) {
			// A page is made at the first level it holds: the first page sits at x 0 and every
			// later page at x 32 within the panel. For example, i = 17 falls on page 1, gets the
			// object name "17" and shows "18".
			if (i % 15 == 0) {
				menu.levelPages[i / 15] = Make("levelPage" + (i / 15), menu.goLevelSelUI.transform);
				menu.levelPages[i / 15].transform.localPosition = new Vector3(i == 0 ? 0 : 32, 0, 0);
			}
			menu.levelColliders[i] = Button(i.ToString(), menu.levelPages[i / 15]);
			menu.levels[i] = menu.levelColliders[i].gameObject;
			menu.levels[i].tag = "level";
			Make("lock", menu.levels[i].transform);
			Text("tmLevel", menu.levels[i], (i + 1).ToString());
		}

		menu.camposZ = new float[] { -40, -20, 0, 20, 40 };
		menu.goTrucksSel = new GameObject[menu.camposZ.Length];
		for (int i = 0; i < menu.camposZ.Length; i++) {
			menu.goTrucksSel[i] = Make("truck" + i, null);
			menu.goTrucksSel[i].transform.localPosition = new Vector3(270, 20, menu.camposZ[i]);
		}

		menu.popupLoading = Popup("popupLoading");
		menu.popupExit = Popup("popupExit");
		menu.popupShowAds = Popup("popupShowAds");
		menu.popupNoAds = Popup("popupNoAds");
		menu.popupColliders = new ObserverCollider[] {
			Button("btnexityes", menu.popupExit), Button("btnexitno", menu.popupExit),
			Button("btnShowAdsYes", menu.popupShowAds), Button("btnShowAdsNo", menu.popupShowAds),
			Button("btnNoAdsOK", menu.popupNoAds) };
		menu.allColliders = new ObserverCollider[] {
			Button("btnPlay", menu.goMenuUI), btnSound, Button("btnLeaderboard", menu.goMenuUI), Button("btnMoreGames", menu.goMenuUI),
			menu.trBtnNext.GetComponent<ObserverCollider>(), menu.trBtnPrev.GetComponent<ObserverCollider>(),
			menu.trBtnGo.GetComponent<ObserverCollider>(), Button("btnBackTruck", menu.goTruckSelUI),
			Button("btnBackLevel", menu.goLevelSelUI), menu.trBtnNextLevel.GetComponent<ObserverCollider>(),
			menu.trBtnPrevLevel.GetComponent<ObserverCollider>() };

		menu.goDirectionalLight = Make("Directional Light", null);
		menu.auButton = cam.AddComponent<AudioSource>();
		menu.auOpenDoor = Make("auOpenDoor", null).AddComponent<AudioSource>();
		menu.tmUnlockscore = Text("tmUnlockscore", null, "");

		GameObject music = Make("bgMusic", null);
		music.AddComponent<AudioSource>().Play();
		music.AddComponent<DoNotDestroyOnLoad>();
	}

	static void Gameplay () {
		// Car.Start finds this object by the name _scriptObject to reach gameplay, so the name
		// must stay as it is.
		GameObject script = Make("_scriptObject", null);
		gameplay game = script.AddComponent<gameplay>();
		game.auButton = script.AddComponent<AudioSource>();

		GameObject ui = Make("controlsUI", null);
		ui.AddComponent<controls>().dispTime = Text("dispTime", ui, "");
		game.allBtns = Make("allBtns", ui.transform);

		game.Trucks = new GameObject[CommonFunctions.totalPlayerTrucks];
		// Each truck starts inactive. Its Car component ends the run on an OnTriggerEnter whose
		// collider belongs to an object named finishPos, the object made below with a Collider.
		for (int i = 0; i < game.Trucks.Length; i++) {
			game.Trucks[i] = Inactive("Player" + i, null);
			game.Trucks[i].AddComponent<Collider>();
			game.Trucks[i].AddComponent<Rigidbody>();
			game.Trucks[i].AddComponent<Car>();
			game.Trucks[i].AddComponent<GameOver>();
		}

		game.levels = new GameObject[CommonFunctions.totalLevels];
		for (int i = 0; i < game.levels.Length; i++) {
			game.levels[i] = Inactive("level" + (i + 1), null);
			// Levels are spaced 1000 units apart on z: level3 sits at z 2000, so its _startpos is
			// at (5, 0.5, 2000) and its endpos at (5, 0, 2200).
			game.levels[i].transform.localPosition = new Vector3(0, 0, 1000 * i);
			Make("_startpos", game.levels[i].transform).transform.localPosition = new Vector3(5, 0.5f, 0);
			Make("endpos", game.levels[i].transform).transform.localPosition = new Vector3(5, 0, 200);
		}
		game.levelprops_0to9 = Inactive("levelprops_0to9", null);
		game.levelprops_10to19 = Inactive("levelprops_10to19", null);
		game.levelprops_20to29 = Inactive("levelprops_20to29", null);

		GameObject[] trains = new GameObject[4];
		for (int i = 0; i < trains.Length; i++) {
			// The trains start 300 apart on z. With no rotation, Train_Move carries each one along
			// +z at 10 units a second, which is a third of a unit per frame.
			trains[i] = Make(i == 0 ? "train_enginecar" : "train_enginecar" + (i + 1), null);
			trains[i].transform.localPosition = new Vector3(-50, 0, 300 * i);
			trains[i].AddComponent<Train_Move>();
		}
		game.Train_obj = trains[0];
		game.Train_obj2 = trains[1];
		game.Train_obj3 = trains[2];
		game.Train_obj4 = trains[3];

		game.finishPos = Make("finishPos", null);
		game.finishPos.AddComponent<Collider>();
		game.finishPole = Make("finishPole", game.finishPos.transform);
		Make("exitcollider", null).AddComponent<Collider>();
		game.matLightRed = Blank("lightred");
		game.matLightGreen = Blank("lightgreen");
		// All three lights share the single matLightGreen object, and the stub Renderer hands that
		// same object back. A colour set through one light's material therefore shows on all
		// three.
		game.goEndLight1 = Paint(Make("goEndLight1", game.finishPole.transform), game.matLightGreen);
		game.goEndLight2 = Paint(Make("goEndLight2", game.finishPole.transform), game.matLightGreen);
		game.goEndLight3 = Paint(Make("goEndLight3", game.finishPole.transform), game.matLightGreen);

		game.popupLoading = Popup("popupLoading");
		game.popupControls = Popup("popupControls");
		game.popupLevelFailed = Popup("popupLevelFailed");
		game.popupLevelCleared = Popup("popupLevelCleared");
		game.popupUnlockTruck = Popup("popupUnlockTruck");
		game.popupGameEnd = Popup("popupGameEnd");
		// Both result popups hold children named tmTime and tmTotalScore, so a lookup by bare name
		// gives whichever is found first. A path such as popupLevelCleared/tmTime picks one.
		foreach (string name in new string[] { "tmTime", "tmTotalScore" }) {
			Text(name, game.popupLevelFailed, "");
		}
		foreach (string name in new string[] { "tmTime", "tmLevelScore", "tmTotalScore" }) {
			Text(name, game.popupLevelCleared, "");
		}
		game.tmUnlockTruckMsg = Text("tmUnlockTruckMsg", game.popupUnlockTruck, "");

		// The array keeps this order: the three failed-popup buttons, the four cleared-popup
		// buttons, the unlock button, then the three game-end buttons.
		List<ObserverCollider> buttons = new List<ObserverCollider>();
		foreach (string name in new string[] { "btnLFRestart", "btnLFLevels", "btnLFHome" }) {
			buttons.Add(Button(name, game.popupLevelFailed));
		}
		foreach (string name in new string[] { "btnLCNext", "btnLCHome", "btnLCRestart", "btnLCLevels" }) {
			buttons.Add(Button(name, game.popupLevelCleared));
		}
		buttons.Add(Button("btnUnlockTruckYes", game.popupUnlockTruck));
		foreach (string name in new string[] { "btnGameEndHome", "btnGameEndLevels", "btnGameEndRateus" }) {
			buttons.Add(Button(name, game.popupGameEnd));
		}
		game.allColliders = buttons.ToArray();

		Make("Main Camera", null).AddComponent<SmoothFollow>();
		GameObject fps = Make("fps", null);
		fps.AddComponent<TextMesh>();
		fps.AddComponent<FPSCounter>();
		RotateObject windmill = Make("windmill", null).AddComponent<RotateObject>();
		windmill.rotaionAxis = "y";
		windmill.rotationSpeed = 90;
		Make("boat", null).AddComponent<MoveObject>();
	}
}
