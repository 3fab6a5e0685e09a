/*
 * Runs a coaster level's events as the coaster's collider passes named trigger objects. Each
 * trigger can show a warning, play the signal light sequence, start or stop another coaster, check
 * the speed slider or steering scrollbar, or crash the coaster when the player's input doesn't
 * match. Static flags record progress for the level-fail triggers. Lvl_complete and Lvl_Fail clear
 * those flags and then ask Gameplay_Script_Handler for the end dialog. Pickups and the drop start
 * from OnTriggerStay while the brake is held, then hand off to a cutscene camera and back after
 * fixed delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class GamePlay : MonoBehaviour {

	/// <summary>
	/// Shared message banner. Its Text is reused for every warning, and each message starts its own
	/// 3 s Disable_TextField timer, so an earlier timer can hide a newer message before its full 3
	/// s.
	/// </summary>
	public GameObject requiredSpeedGO;
	RollerCoasterController mRollerCoasterController;
	HUD mHUD;
	Text requiredTxt;
	/// <summary>
	/// Set by the two indicator triggers and cleared by the two matching speed-controller triggers;
	/// the polling loop only reads it.
	/// </summary>
	bool isSpeedRequired;
	int requiredSpeed;
	GameObject hud;
	public GameObject Hud_Panel;
	LevelLoader levelLoader;
	/// <summary>
	/// Because these flags are static, they keep their values across scene loads. The resets in
	/// Lvl_complete and Lvl_Fail are what clear them between attempts.
	/// </summary>
	public static bool IsReached;
	public GameObject Arrow_anim;
	public static bool IsCrashed;
	public static bool IsPassengerPicked;
	public static bool IsPassengerDropped;
	public static bool IsCargoPicked;
	public GameObject Passengers;

	/// <summary>
	/// Index 1 is lit briefly before either colour stage, index 0 is the green stage, and index 2
	/// is the red stage.
	/// </summary>
	public GameObject[]Singal_images;
	public GameObject speedSlider;

	/// <summary>
	/// Guards the passenger drop the same way PickCargoOnce and PickPassengersOnce guard the
	/// pickups. It stays set until Lvl_complete or Lvl_Fail clears it.
	/// </summary>
	bool once;
	/// <summary>
	/// True for the roughly 3 s span of the red sequence, from Enable_Red_Signal until
	/// Disable_Red_Signal finishes.
	/// </summary>
	public bool IsRed_signal;
	public GameObject Camera_button;
	public GameObject Animated_camera;
	public Camera MainCamera;
	public GameObject Explosion_Particles;
	public GameObject BreakButton;
	public bool PickCargoOnce;
	public bool PickPassengersOnce;


	public GameObject Passenger_Pick_camera;
	/// <summary>
	/// Set by the steering crashes in OnTriggerExit; Start clears it at the beginning of each play.
	/// </summary>
	public static bool turnBasedCrashed;

	void Start () {
		turnBasedCrashed = false;
		mHUD = GameObject.Find ("HUD").GetComponent<HUD> ();
		levelLoader = GameObject.Find ("Coaster").GetComponent<LevelLoader> ();
		hud = GameObject.Find ("HUD");
		// Replaces whatever panel was assigned in the Inspector with the scene object named
		// "Panel".
		Hud_Panel = GameObject.Find ("Panel");
		requiredTxt = requiredSpeedGO.GetComponent<Text> ();
		requiredSpeedGO.SetActive (false);
		StartSpeedRequiredCheck ();
		// The camera button stays visible only on level 0.
		if (UserPrefs.currentLevel != 0) {
			Camera_button.SetActive (false);
		}
		// Cached because the pickup coroutines disable this camera, and Camera.main cannot find a
		// disabled camera to re-enable it.
		MainCamera=Camera.main;
	}

	void StartSpeedRequiredCheck ()
	{
		StartCoroutine (CheckRequiredSpeed ());
	}

	/// <summary>
	/// Polls every 0.5 s, or every 1 s while a required speed is set, and restarts itself through
	/// StartSpeedRequiredCheck, so it runs until the object is disabled. It only ever shows the
	/// text. The speed controller triggers that end the requirement hide it through
	/// Disable_TextField.
	/// </summary>
	IEnumerator CheckRequiredSpeed ()
	{
		if (isSpeedRequired) {
			requiredTxt.text = "Speed Required : " + requiredSpeed + "kmph";
			requiredSpeedGO.SetActive (true);
			yield return new WaitForSeconds (0.5f);
		}

		yield return new WaitForSeconds (0.5f);
		StartSpeedRequiredCheck ();
	}

	void Update () {

		// Clearing the handler's flag right after use makes each OK press start exactly one green
		// sequence.
		if (Gameplay_Script_Handler.Is_ok_pressed) {
			StartCoroutine (Enable_Green_Signal (0.5f));
			Gameplay_Script_Handler.Is_ok_pressed = false;
		}
		// The controller may be created after Start, so it is searched for every frame until
		// found. Trigger branches that call it assume it exists by then.
		if(mRollerCoasterController==null && GameObject.Find("RollerCoasterController")){
			mRollerCoasterController=GameObject.Find("RollerCoasterController").GetComponent<RollerCoasterController>();
		}
	}


	IEnumerator Single_broke(){
		requiredTxt.text = "You did not stop!!";
		requiredSpeedGO.SetActive (true);
		StartCoroutine (Disable_TextField());
		yield return new WaitForSeconds (3f);
		StartCoroutine (Lvl_Fail());
	}

	IEnumerator changeSpeed()
	{
		yield return new WaitForSeconds (5f);
		if (UserPrefs.coasterSpeedFactor > 0f) {
			UserPrefs.coasterSpeedFactor -= 20f;
			StartCoroutine (changeSpeed ());
		}
	}

	/// <summary>
	/// Also stops the brake button's animator, which the warning triggers switch on to draw the
	/// player to the brake.
	/// </summary>
	IEnumerator Disable_TextField(){
		yield return new WaitForSeconds (3f);
		requiredSpeedGO.SetActive (false);
		BreakButton.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// With wait 0.5: index 1 is lit for 0.5 s, then green shows for another 0.5 s via
	/// Disable_Green_Signal. Red is forced off in case it was still showing.
	/// </summary>
	IEnumerator Enable_Green_Signal(float wait){
		Singal_images[1].SetActive (true);
		yield return new WaitForSeconds (wait);
		Singal_images[1].SetActive (false);
		Singal_images [0].SetActive (true);
		Singal_images [2].SetActive (false);
		StartCoroutine (Disable_Green_Signal (0.5f));
	}

	IEnumerator Disable_Green_Signal(float time){
		yield return new WaitForSeconds (time);
		Singal_images [0].SetActive (false);
	}

	/// <summary>
	/// Timeline: at 0 s index 1 lights and the brake button animates, at 1 s red takes over, and at
	/// 3 s Disable_Red_Signal clears red, runs the green sequence, shows a warning and lowers
	/// IsRed_signal.
	/// </summary>
	IEnumerator Enable_Red_Signal(){
		IsRed_signal = true;
		BreakButton.GetComponent<Animator> ().enabled = true;
		Singal_images [1].SetActive (true);
		yield return new WaitForSeconds (1f);
		Singal_images [0].SetActive (false);
		Singal_images [1].SetActive (false);
		Singal_images [2].SetActive (true);
		StartCoroutine (Disable_Red_Signal());
	}

	IEnumerator Disable_Red_Signal(){
		yield return new WaitForSeconds (2f);
		BreakButton.GetComponent<Animator> ().enabled = false;
		Singal_images [2].SetActive (false);
		StartCoroutine (Enable_Green_Signal (0.5f));
		StartCoroutine (Waring_text ());
		IsRed_signal = false;
	}

	IEnumerator Start_text(){
		yield return new WaitForSeconds (1f);
		requiredTxt.text = "Slow down to avoid crash !!";
		requiredSpeedGO.SetActive (true);
		StartCoroutine (Disable_TextField());
	}

	IEnumerator Waring_text(){
		yield return new WaitForSeconds (1f);
		requiredTxt.text = "Slow down to avoid crash !!";
		requiredSpeedGO.SetActive (true);
		StartCoroutine (Disable_TextField());	
	}

	/// <summary>
	/// The 0.4 s delay here and in enable_blast_expolision offsets the horn and the explosion from
	/// the trigger contact.
	/// </summary>
	IEnumerator Play_horn(){
		yield return new WaitForSeconds (0.4f);
		GameObject.Find("Horn").GetComponent<AudioSource>().Play();
	}

	IEnumerator enable_blast_expolision(){
		yield return new WaitForSeconds (0.4f);
		Explosion_Particles.SetActive (true);
	}

	/// <summary>
	/// Each call matches the trigger's GameObject name exactly, and only the first matching branch
	/// runs.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "StopTrain") {
			IsReached = true;
			Arrow_anim.SetActive (false);
		}
		 else if (other.gameObject.name == "SpeedDroped") {
			// Switches the follow camera to its end view. Leaving the same trigger then caps the
			// speed slider in OnTriggerExit.
			Camera.main.GetComponent<SmoothFollow> ().SendMessage ("EnableEndCamera");
			Arrow_anim.SetActive (true);
			BreakButton.GetComponent<Animator> ().enabled = true;
			requiredTxt.text = "Slow down to avoid crash!! Use brakes to stop..";
			requiredSpeedGO.SetActive (true);
			StartCoroutine (Disable_TextField());
		}
		else if (other.gameObject.name == "SlowSpeed") {
			StartCoroutine (Waring_text ());
			StartCoroutine (Enable_Red_Signal ());
		}
		else if (other.gameObject.name == "TurnLeftTutorial") {
			// PlayerPrefs.GetInt returns 0 for a missing key, so tutorials show until Lvl_complete
			// stores 1 after level 1.
			if (PlayerPrefs.GetInt ("PlayingLevelfirstTime") == 0) {
				GameObject.Find ("Tutorial").GetComponent<TutorialScript> ().Enable_turnleftTutorial ();
			}
		}
		else if (other.gameObject.name == "TurnRightTutorial") {
			if (PlayerPrefs.GetInt ("PlayingLevelfirstTime") == 0) {
				GameObject.Find ("Tutorial").GetComponent<TutorialScript> ().Enable_turnrightTutorial ();
			}
		}
		else if (other.gameObject.name == "DestroyCoaster") {
			IsCrashed = true;
			GameObject.Find ("Collision").GetComponent<AudioSource> ().Play ();
			StartCoroutine (enable_blast_expolision ());
			mRollerCoasterController.DestoryCoaster ();
			StartCoroutine (Lvl_Fail());
		}
		else if (other.gameObject.name == "OtherTrain") {
			IsCrashed = true;
			GameObject.Find ("Collision").GetComponent<AudioSource> ().Play ();
			StartCoroutine (enable_blast_expolision ());
			mRollerCoasterController.DestoryCoaster ();
			StartCoroutine (Lvl_Fail());
		} 
		else if (other.gameObject.name == "StopForCargoTextTrigger") {
			requiredTxt.text = "Slow down to pick up cargo!!";
			BreakButton.GetComponent<Animator>().enabled=true;
			requiredSpeedGO.SetActive (true);
			StartCoroutine (Disable_TextField());
		}
		else if (other.gameObject.name == "PickPassengerTextTrigger") {
			requiredTxt.text = "Slow down to pick up passengers!!";
			BreakButton.GetComponent<Animator>().enabled=true;
			requiredSpeedGO.SetActive (true);
			StartCoroutine (Disable_TextField());
		}
		else if (other.gameObject.name == "LevelFail") {
			// This check fails the level if the passengers were not picked up before the coaster
			// reached this point.
			if (!IsPassengerPicked) {
				requiredTxt.text = "You did not pick the passengers..";
				requiredSpeedGO.SetActive (true);
				StartCoroutine (Disable_TextField());
				StartCoroutine (Lvl_Fail());
			}
		}
		else if (other.gameObject.name == "CargoLevelFail") {
			if (!IsCargoPicked) {
				requiredTxt.text = "You did not stop for cargo!";
				requiredSpeedGO.SetActive (true);
				StartCoroutine (Lvl_Fail());
			}
		}
		else if (other.gameObject.name == "LevelFailAtend") {
			if (!IsPassengerDropped) {
				requiredTxt.text = "You did not stop the train!";
				requiredSpeedGO.SetActive (true);
				StartCoroutine (Lvl_Fail());
			}
		}
		else if (other.gameObject.name == "StartExternalCoaster") {
			StartCoroutine (Play_horn ());
			// The trigger is a child of the other coaster, so its parent carries the
			// RollerCoasterAuto that is switched on here and off by StopExternalCoaster.
			other.transform.parent.GetComponent<RollerCoasterAuto> ().enabled = true;
			other.transform.parent.GetComponent<RollerCoasterAuto> ().seatObject.gameObject.SetActive (true);
		} 
		else if (other.gameObject.name == "StopExternalCoaster") {
			other.transform.parent.GetComponent<RollerCoasterAuto> ().enabled = false;
		} 
		else if (other.gameObject.name == "ExternalCart") {
			mRollerCoasterController.DestoryCoaster();
		}
		else if (other.gameObject.name == "SpeedControllerHalf") {
			// Ends the displayed requirement. With a slider maxValue of 0.03, the limit is 0.015,
			// so a value of 0.02 crashes the coaster.
			isSpeedRequired = false;
			StartCoroutine (Disable_TextField());
			if (mHUD.speedSlider.GetComponent<Slider> ().value > (mHUD.speedSlider.GetComponent <Slider> ().maxValue / 2f)) {
				mRollerCoasterController.DestoryCoaster ();
			}
		}
		else if (other.gameObject.name == "SpeedControllerHalfAbove") {
			isSpeedRequired = false;
			StartCoroutine (Disable_TextField());
			// Same check with a looser limit of maxValue / 1.5; for maxValue 0.03 that limit is
			// 0.02.
			if (mHUD.speedSlider.GetComponent<Slider> ().value > (mHUD.speedSlider.GetComponent <Slider> ().maxValue / 1.5f)) {
				mRollerCoasterController.DestoryCoaster ();
			}
		}	
		else if (other.gameObject.name == "SpeedControllerHalfIndicator") {
			isSpeedRequired = true;
			// The limit is scaled by 10000 and truncated for display. A maxValue of 0.03 gives
			// about 150, and float rounding can make it show 149.
			requiredSpeed = (int)((mHUD.speedSlider.GetComponent <Slider> ().maxValue / 2f) * 10000f);
		}
		else if (other.gameObject.name == "SpeedControllerHalfAboveIndicator") {
			isSpeedRequired = true;
			requiredSpeed = (int)((mHUD.speedSlider.GetComponent <Slider> ().maxValue / 1.5f) * 10000f);
		}	
		else if (other.gameObject.name == "SpeedAboveHalfRequired") {
			// This is the reverse of SpeedControllerHalf: the coaster crashes when it is at or
			// below half the slider's maximum.
			if (mHUD.speedSlider.GetComponent<Slider> ().value <= (mHUD.speedSlider.GetComponent <Slider> ().maxValue / 2f)) {
				mRollerCoasterController.DestoryCoaster ();
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.name == "SpeedDroped") {
			// Unity's Slider clamps its value to maxValue, so this cap also pulls the current
			// speed down to 0.015 or less.
			mHUD.speedSlider.GetComponent<Slider> ().maxValue = 0.015f;
		}else if (other.gameObject.name == "MoveRight") {
			// A scrollbar value of exactly 0.5 counts as wrong for both MoveRight and MoveLeft, so
			// the player must steer past the middle.
			if(mHUD.rightLeftScroll.GetComponent<Scrollbar>().value <= 0.5f){
				mRollerCoasterController.followWrongTrack ();
			}
		} 
		else if (other.gameObject.name == "MoveLeft") {
			if(mHUD.rightLeftScroll.GetComponent<Scrollbar>().value >= 0.5f){
				mRollerCoasterController.followWrongTrack ();
			}
		}else if (other.gameObject.name == "AngleLeft") {
			// Besides the crash and fail sequence, this side also opens the rewarded video panel
			// after 1 s, alongside the fail dialog that Lvl_Fail opens after its own 1 s wait.
			if (mHUD.rightLeftScroll.GetComponent<Scrollbar>().value >= 0.5f) {
				mRollerCoasterController.DestoryCoaster ();
				StartCoroutine (enable_blast_expolision ());
				GameObject.Find("Collision").GetComponent<AudioSource>().Play ();
				turnBasedCrashed = true;
				StartCoroutine (Lvl_Fail());
				StartCoroutine (RewardedVideoPanelActivator());
			}
		} 
		else if (other.gameObject.name == "AngleRight") {
			if (mHUD.rightLeftScroll.GetComponent<Scrollbar>().value <= 0.5f) {
				mRollerCoasterController.DestoryCoaster ();
				StartCoroutine (enable_blast_expolision ());
				GameObject.Find("Collision").GetComponent<AudioSource>().Play ();
				turnBasedCrashed = true;
				StartCoroutine (Lvl_Fail());
			}
		}
	}
	IEnumerator RewardedVideoPanelActivator(){
		yield return new WaitForSeconds (1f);
		GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>().rewardedVideoPanel.SetActive (true);
	}
	/// <summary>
	/// This runs every physics step while the collider overlaps. The *Once flags and once keep the
	/// cargo and passenger pickups and the drop from starting more than once per stop.
	/// </summary>
	void OnTriggerStay(Collider other){
		// HUD.isBreakActivated must be true while inside the trigger, so the player has to brake
		// within the pickup zone.
		if(other.gameObject.name == "PickCargo" && HUD.isBreakActivated && !PickCargoOnce )
		{
			PickCargoOnce = true;
			StartCoroutine (Delay_pickCargo ());
		

		}
		if ( other.gameObject.name == "PickPassengers" && HUD.isBreakActivated && !PickPassengersOnce)
		{
			PickPassengersOnce = true;
			StartCoroutine (Delay_pickPassenger ());
			
		}
		if (other.gameObject.name == "DropPassengerTrigger" && HUD.isBreakActivated && !once) {
			once = true;
			StartCoroutine (Delay_DropPassenger ());
		}
	}
	/// <summary>
	/// Brake contact at 0 s, then the cutscene camera from 3 s to 9 s via Enable_Maincamera2, and
	/// then HUD and control return.
	/// </summary>
	IEnumerator Delay_pickCargo(){
		yield return new WaitForSeconds (3);
		IsCargoPicked = true;
		// Disabling the main camera lets the animated camera render. The HUD panel is hidden for
		// the length of the cutscene.
		MainCamera.enabled = false;
		Animated_camera.SetActive (true);
		Hud_Panel.SetActive (false);
		StartCoroutine (Enable_Maincamera2 ());

	}
	IEnumerator Delay_pickPassenger(){
		yield return new WaitForSeconds (3);
		IsPassengerPicked = true;
		MainCamera.enabled = false;
		Passenger_Pick_camera.SetActive (true);
		StartCoroutine (Enable_OrginalCamera ());
		Hud_Panel.SetActive (false);

	}
	/// <summary>
	/// Re-enabled after 6 s, which is 9 s after braking. The follow camera resets to its normal
	/// view before the next instruction is shown.
	/// </summary>
	IEnumerator Enable_OrginalCamera(){
		yield return new WaitForSeconds (6);
		MainCamera.enabled = true;
		Camera.main.GetComponent<SmoothFollow>().SendMessage ("EnableOrginalCameraView");

		requiredTxt.text = "Now Drop Passengers to the destination !!";
		requiredSpeedGO.SetActive (true);
		StartCoroutine (Disable_TextField());
		Hud_Panel.SetActive (true);
	}
	IEnumerator Enable_Maincamera2(){
		yield return new WaitForSeconds (6);
		Animated_camera.SetActive (false);
		MainCamera.enabled = true;
		requiredTxt.text = "Now deliver this cargo to the destination !!";
		requiredSpeedGO.SetActive (true);
		StartCoroutine (Disable_TextField());
		Hud_Panel.SetActive (true);

	}
	IEnumerator Delay_InStay(){
		yield return new WaitForSeconds (2);
		PickPassengersOnce = false;
		IsPassengerPicked = true;
		Hud_Panel.SetActive (false);

		StartCoroutine (Enable_Maincamera());
	}

	/// <summary>
	/// IsReached is set at once, before the wait. IsPassengerDropped is set 2 s later, and the
	/// complete dialog follows 2 s after that via Lvl_complete.
	/// </summary>
	IEnumerator Delay_DropPassenger(){
		IsReached = true;
		Arrow_anim.SetActive (false);
		BreakButton.GetComponent<Animator> ().enabled = false;
		yield return new WaitForSeconds (2);
		IsPassengerDropped = true;
		Camera.main.GetComponent<SmoothFollow>().SendMessage ("EnableEndCamera");
		StartCoroutine (Lvl_complete (2f));
	}

	IEnumerator Enable_Maincamera(){
		yield return new WaitForSeconds (6);
		Camera.main.GetComponent<SmoothFollow>().SendMessage ("EnableOrginalCameraView");
		Hud_Panel.SetActive (true);
	}

	/// <summary>
	/// The HUD hides immediately, but the flags and guards reset only after the delay. Level 1 also
	/// records the tutorials as seen.
	/// </summary>
	IEnumerator Lvl_complete(float delay){
		Hud_Panel.SetActive (false);
		yield return new WaitForSeconds (delay);
		IsCargoPicked = false;
		IsCrashed = false;
		IsPassengerPicked = false;
		IsPassengerDropped = false;
		IsReached = false;
		once = false;
		PickCargoOnce= false;
		PickPassengersOnce=false;
		Timerscript.Activate_timer = false;
		if (UserPrefs.currentLevel == 1) {
			PlayerPrefs.SetInt ("PlayingLevelfirstTime", 1);
		}
		print ("level is completeing here");
		GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>().level_complete_dailoug();
	}

	/// <summary>
	/// Waits 1 s so the crash sound and explosion can play, then clears the same progress flags as
	/// Lvl_complete before the fail dialog.
	/// </summary>
	IEnumerator Lvl_Fail(){
		yield return new WaitForSeconds (1f);
		IsCargoPicked = false;
		PickCargoOnce = false;
		IsCrashed = false;
		IsPassengerPicked = false;
		PickPassengersOnce = false;
		IsPassengerDropped = false;
		Timerscript.Activate_timer = false;
		IsReached = false;
		once = false;
		GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>().level_fail_dailoug();
	}
}
