// The engine's part for the game's scenes: each builder creates the objects the scripts find by name or
// take in a field, with their values, as the engine loads a scene. Objects and values only.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Replaced in Main from --plist or MAIN_PLIST_URL before Register. It is read each time the
	/// splash scene is built.
	/// </summary>
	public static string MainPlistUrl = "http://127.0.0.1:8765/main.plist";

	/// <summary>
	/// Each level gets one object with a BoxCollider for every name here; names starting with Angle
	/// are also tagged as that level's turns.
	/// </summary>
	static readonly string[] Triggers = {
		"StopTrain", "SpeedDroped", "SlowSpeed", "TurnLeftTutorial", "TurnRightTutorial", "DestroyCoaster", "OtherTrain",
		"StopForCargoTextTrigger", "PickPassengerTextTrigger", "LevelFail", "CargoLevelFail", "LevelFailAtend",
		"SpeedControllerHalf", "SpeedControllerHalfAbove", "SpeedControllerHalfIndicator", "SpeedControllerHalfAboveIndicator",
		"SpeedAboveHalfRequired", "MoveRight", "MoveLeft", "AngleLeft", "AngleRight", "PickCargo", "PickPassengers",
		"DropPassengerTrigger"
	};

	/// <summary>
	/// Registers each builder under the scene name that the scene command and Player.Load pass in.
	/// </summary>
	public static void Register()
	{
		Player.Register("P-Consent", ConsentScene);
		Player.Register("P-Splash", SplashScene);
		Player.Register("Main_Menu", MenuScene);
		Player.Register("GamePlay", GamePlayScene);
		Player.Register("Samples", SampleScene);
	}

	/// <summary>
	/// Attaches the new object before setting its active state. With active false, the object stays
	/// inactive, and so does every child made under it.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Tagged MainCamera, which Camera.main looks for; a camera made inactive is not live, so
	/// Camera.main never returns it.
	/// </summary>
	static Camera MainCamera(string name, bool active = true)
	{
		GameObject go = Make(name, null, active);
		go.tag = "MainCamera";
		go.AddComponent<AudioListener>();
		return go.AddComponent<Camera>();
	}

	static AudioSource Sound(string name)
	{
		return Make(name).AddComponent<AudioSource>();
	}

	static void ConsentScene()
	{
		MainCamera("Main Camera");
		// The panel and the Loading object start inactive and are handed to the consent script as
		// consentObj and consentNext.
		GameObject panel = Make("ConsentPanel", null, false);
		// The three buttons share AcceptConsentBtn: accept sets isAcceptBtn, decline sets no flag,
		// and privacy sets isLink.
		Make("AcceptBtn", panel).AddComponent<AcceptConsentBtn>().isAcceptBtn = true;
		Make("DeclineBtn", panel).AddComponent<AcceptConsentBtn>();
		Make("PrivacyBtn", panel).AddComponent<AcceptConsentBtn>().isLink = true;
		PotraitKroScreneko screen = Make("Consent").AddComponent<PotraitKroScreneko>();
		screen.isConsent = true;
		screen.consentObj = panel;
		screen.consentNext = Make("Loading", null, false);
	}

	static void SplashScene()
	{
		MainCamera("Main Camera");
		GameObject splash = Make("Splash");
		splash.AddComponent<SpriteRenderer>();
		splash.AddComponent<AudioSource>();
		next splashScript = splash.AddComponent<next>();
		splashScript.mainMenuName = "Main_Menu";
		splashScript.splashTimer = 3;
		// Takes MainPlistUrl as it stands when the scene is built.
		Make("GetSplashLink").AddComponent<GetSplashLink>().mainPlistUrl = MainPlistUrl;

		GameObject promo = Make("CrossPromotion");
		GameObject rateUs = Make("RateUs", promo, false);
		rateUs.AddComponent<check>().Rate = true;
		// Created with RectTransform so that its transform is one, which the cast for ads.cpBanner
		// needs; it is deactivated only after its Image is added.
		GameObject banner = new GameObject("Banner", typeof(RectTransform));
		banner.transform.parent = promo.transform;
		banner.AddComponent<Image>();
		banner.SetActive(false);
		GameObject interstitial = Make("Interstitial", promo, false);
		interstitial.AddComponent<Image>();
		interstitial.AddComponent<check>();
		// CrossPromotion is handed only the rate-us dialog; the banner and the interstitial are
		// its inactive children.
		promo.AddComponent<CrossPromotion>().rateUsDB = rateUs;

		GoogleMobileAdsDemoScript ads = Make("AdMob").AddComponent<GoogleMobileAdsDemoScript>();
		ads.banner_ID = "banner-unit";
		ads.inter_ID = "interstitial-unit";
		ads.rewarded_ID = "rewarded-unit";
		ads.UnityAdId = "unity-game";
		ads.TestMode = true;
		ads.cpBanner = (RectTransform)banner.transform;
		Make("AppLovin").AddComponent<Lovin>();
	}

	/// <summary>
	/// Builds the player's train root: Coaster holds two inactive trains, Train0 and Train1, each
	/// with an Engine Car and a Wagon. RollerCoasterController finds this object by the name
	/// Coaster and moves it.
	/// </summary>
	static LevelLoader Coaster()
	{
		GameObject coaster = Make("Coaster");
		for (int i = 0; i < 2; i++)
		{
			GameObject train = Make("Train" + i, coaster, false);
			Make("Engine Car", train);
			Make("Wagon", train);
		}
		return coaster.AddComponent<LevelLoader>();
	}

	/// <summary>
	/// The menu has a camera, its music and the coaster, with no level.
	/// </summary>
	static void MenuScene()
	{
		MainCamera("Main Camera");
		Sound("Menu Music");
		Coaster();
	}

	/// <summary>
	/// A level prefab: its controller with the main and the wrong track, every trigger the rules
	/// name, the turn colliders tagged for the level, and an external train.
	/// </summary>
	static Transform Level(int number, GameObject prefabs)
	{
		// Made under the inactive Prefabs, so the level and everything in it are inactive in the
		// hierarchy while they stay there.
		GameObject level = Make("Level" + number, prefabs);
		RollerCoasterController controller = Make("RollerCoasterController", level).AddComponent<RollerCoasterController>();
		controller.track = Make("Track", controller.gameObject).transform;
		controller.wrongTrack = Make("WrongTrack", controller.gameObject).transform;
		// The main track's waypoints run straight along z at 500, 1000 and 1500. The wrong track
		// bends by -40 x per step and ends at (-120, 0, 1500). followWrongTrack swaps to it and
		// restarts at its first point.
		for (int i = 1; i <= 3; i++)
		{
			Make("P" + i, controller.track.gameObject).transform.position = new Vector3(0, 0, 500 * i);
			Make("P" + i, controller.wrongTrack.gameObject).transform.position = new Vector3(-40 * i, 0, 500 * i);
		}
		foreach (string name in Triggers)
		{
			GameObject trigger = Make(name, level);
			trigger.AddComponent<BoxCollider>();
			// For level 3 this gives AngleLeft and AngleRight the tag Level3Turns.
			if (name.StartsWith("Angle")) trigger.tag = "Level" + number + "Turns";
		}
		GameObject external = Make("ExternalTrain", level);
		// The external train starts 30 along x. With RollerCoasterAuto disabled, it stays there
		// until something enables it, and then it moves along z at its speed.
		external.transform.position = new Vector3(30, 0, 0);
		RollerCoasterAuto auto = external.AddComponent<RollerCoasterAuto>();
		auto.enabled = false;
		auto.seatObject = Make("Seat", external, false).transform;
		foreach (string name in new[] { "StartExternalCoaster", "StopExternalCoaster", "ExternalCart" })
			Make(name, external).AddComponent<BoxCollider>();
		return level.transform;
	}

	/// <summary>
	/// A dialog starts inactive with check and Activatebtns; its buttons are an inactive child
	/// named after it, such as "Pause Buttons".
	/// </summary>
	static GameObject Dialog(string name, GameObject parent)
	{
		GameObject dialog = Make(name, parent, false);
		dialog.AddComponent<check>();
		dialog.AddComponent<Activatebtns>().Btns = Make(name + " Buttons", dialog, false);
		return dialog;
	}

	static void GamePlayScene()
	{
		LevelLoader loader = Coaster();
		GameObject prefabs = Make("Prefabs", null, false);
		// Sized 12 so that each level's index equals its number; slot 0 stays null.
		Transform[] levels = new Transform[12];
		for (int i = 1; i <= 11; i++) levels[i] = Level(i, prefabs);
		// Levels 6 and 10 share a track, as do 7 and 11.
		loader.levelsArray = new[] { levels[1], levels[2], levels[3], levels[4], levels[5], levels[6], levels[7], levels[8], levels[9], levels[10], levels[7], levels[8], levels[11] };

		// All three cameras carry the MainCamera tag, but only Main Camera is active and live, so
		// Camera.main gives it.
		Camera main = MainCamera("Main Camera");
		Camera second = MainCamera("Second Camera", false);
		Camera third = MainCamera("Third Camera", false);
		foreach (Camera camera in new[] { main, second, third })
		{
			// Every camera follows the Coaster with the same three views. changeCamera steps
			// through 0, 1 and 2 and then wraps back to 0. The first view sits 6 above and 15
			// behind the target.
			SmoothFollow follow = camera.gameObject.AddComponent<SmoothFollow>();
			follow.target = loader.transform;
			follow.views = new[] { new Vector3(0, 6, -15), new Vector3(0, 3, 2), new Vector3(12, 8, 0) };
		}
		// These two cameras are untagged and inactive, so Camera.main never returns them.
		GameObject animatedCamera = Make("Animated Camera", null, false);
		animatedCamera.AddComponent<Camera>();
		GameObject passengerCamera = Make("Passenger Camera", null, false);
		passengerCamera.AddComponent<Camera>();

		GameObject canvas = Make("Canvas");
		GameObject panel = Make("Panel", canvas);
		Text speedText = Make("SpeedText", panel).AddComponent<Text>();
		GameObject buttons = Make("GamePlayButtons", panel);
		Slider slider = Make("Slider", buttons).AddComponent<Slider>();
		// A speed factor of 0.02 would read as 200 kmph in RollerCoasterController, which
		// multiplies the factor by 10000.
		slider.maxValue = 0.02f;
		Scrollbar scroll = Make("Scroll", buttons).AddComponent<Scrollbar>();
		scroll.value = 0.5f;
		GameObject breakButton = Make("BreakButton", buttons);
		breakButton.AddComponent<Button>();
		// The brake button's Animator starts disabled.
		breakButton.AddComponent<Animator>().enabled = false;
		Make("HornButton", buttons).AddComponent<Button>();
		GameObject cameraButton = Make("CameraButton", buttons);
		cameraButton.AddComponent<Button>();
		Make("PauseButton", buttons).AddComponent<Button>();
		GameObject movementPanel = Make("MovementPanel", buttons);
		movementPanel.AddComponent<Animator>();

		Text required = Make("RequiredSpeed", canvas).AddComponent<Text>();
		GameObject arrow = Make("Arrow", canvas, false);
		GameObject signals = Make("Signals", canvas);
		GameObject[] lights = { Make("Green", signals, false), Make("Yellow", signals, false), Make("Red", signals, false) };
		GameObject countUp = Make("Count Up", canvas);
		Text timeText = countUp.AddComponent<Text>();
		// Shows 00:00 until Timerscript's first counted frame writes its minutes:seconds text.
		timeText.text = "00:00";
		// Timerscript reads the Text on this same object.
		countUp.AddComponent<Timerscript>();
		TutorialScript tutorial = Make("Tutorial", canvas).AddComponent<TutorialScript>();
		// The turn hints start hidden and TutorialScript only ever shows them; the slider and horn
		// hints start shown and are only hidden.
		tutorial.turnLeftTutorial = Make("TurnLeftHint", tutorial.gameObject, false);
		tutorial.turnRightTutorial = Make("TurnRightHint", tutorial.gameObject, false);
		tutorial.sliderUpAnim = Make("SliderUpHint", tutorial.gameObject);
		tutorial.HornButtonAnim = Make("HornButtonHint", tutorial.gameObject);
		GameObject loading = Make("Loading", canvas, false);
		GameObject bars = Make("Bars", loading);
		for (int i = 0; i < 5; i++) Make("Bar" + i, bars);
		GameObject objective = Make("Objective", canvas, false);
		Make("ObjectiveText", Make("Box", objective)).AddComponent<Text>();
		GameObject pause = Dialog("Pause", canvas);
		GameObject fail = Dialog("Level Fail", canvas);
		GameObject complete = Dialog("Level Complete", canvas);
		GameObject rateUs = Make("Rate Us", canvas, false);
		rateUs.AddComponent<check>().Rate = true;
		GameObject videoPanel = Make("Rewarded Video Panel", canvas, false);
		GameObject successPanel = Make("Rewarded Success Panel", canvas, false);
		Make("Fader", canvas).AddComponent<DestroyFader>();

		HUD hud = Make("HUD").AddComponent<HUD>();
		hud.speedSlider = slider.gameObject;
		hud.rightLeftScroll = scroll.gameObject;
		hud.speedTxtGO = speedText.gameObject;
		hud.mEngineSound = Sound("Engine");
		hud.Tutorial_gameobject = tutorial.gameObject;
		// The slider and the scroll forward each change to HUD as the messages changeSpeed and
		// moveRightLift; the new value itself is not passed.
		slider.onValueChanged = v => hud.SendMessage("changeSpeed");
		scroll.onValueChanged = v => hud.SendMessage("moveRightLift");

		// These sounds exist only as named objects with an AudioSource.
		foreach (string name in new[] { "Button Sound", "Horn", "Collision", "Level Fail Sound", "Level Complete Sound" }) Sound(name);
		GameObject rain = Make("Rain", null, false);
		GameObject explosion = Make("Explosion", null, false);
		GameObject passengers = Make("Passengers");

		// Both trains under the Coaster get a BoxCollider and a GamePlay that share the same UI
		// and camera objects; the trigger commands send to the first GamePlay found.
		for (int i = 0; i < loader.transform.childCount; i++)
		{
			GameObject train = loader.transform.GetChild(i).gameObject;
			train.AddComponent<BoxCollider>();
			GamePlay play = train.AddComponent<GamePlay>();
			play.requiredSpeedGO = required.gameObject;
			play.Arrow_anim = arrow;
			play.Passengers = passengers;
			play.Singal_images = lights;
			play.speedSlider = slider.gameObject;
			play.Camera_button = cameraButton;
			play.Animated_camera = animatedCamera;
			play.MainCamera = main;
			play.Explosion_Particles = explosion;
			play.BreakButton = breakButton;
			play.Passenger_Pick_camera = passengerCamera;
		}

		// The handler receives the dialogs, cameras, panels and timer text built above, and GP
		// Sound's object, which is made here.
		Gameplay_Script_Handler handler = Make("Gameplay_Script").AddComponent<Gameplay_Script_Handler>();
		handler.objective_dailoug = objective;
		handler.main_camera = main.gameObject;
		handler.second_camera = second.gameObject;
		handler.third_camera = third.gameObject;
		handler.loadingScreenObject = loading;
		handler.pause_dailoug = pause;
		handler.level_fail = fail;
		handler.level_complete = complete;
		handler.GP_sound = Sound("GP Sound").gameObject;
		handler.rate_us_dialoug = rateUs;
		handler.gamePlayButtons = buttons;
		handler.movementPanel = movementPanel;
		handler.TutorialScriptObject = tutorial.gameObject;
		handler.time_text = timeText;
		handler.Rain = rain;
		handler.rewardedVideoPanel = videoPanel;
		handler.rewardedSuccessPanel = successPanel;
	}

	/// <summary>
	/// Each sample script gets its own object; the rotating cube sits 3 along x.
	/// </summary>
	static void SampleScene()
	{
		MainCamera("Main Camera");
		Make("MoveCube").AddComponent<MoveSample>();
		GameObject rotating = Make("RotateCube");
		rotating.transform.position = new Vector3(3, 0, 0);
		rotating.AddComponent<RotateSample>();
		Make("Info").AddComponent<SampleInfo>();
	}
}
