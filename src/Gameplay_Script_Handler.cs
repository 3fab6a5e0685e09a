/*
 * Runs one gameplay scene. Awake reads the selected level from PlayerPrefs and passes it to
 * UserPrefs.currentLevel. It then starts a loading sequence that ends by showing the level's
 * objective text, and pressing OK reveals the controls and starts the timer. Winning and failing
 * share one guard: either path freezes time, shows a result panel, updates persistent counters and
 * reports achievement progress. A rewarded video writes 0 to two prefs and reloads the scene, so
 * the next Awake shows a success panel; closing that panel disables tagged turn colliders and
 * writes 1 back to both prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Advertisements;
using admob;
using Tayx.Graphy;
using DG.Tweening;

public class Gameplay_Script_Handler : MonoBehaviour {


	public GameObject objective_dailoug;
	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;
	public GameObject main_camera;
	public GameObject second_camera;
	public GameObject third_camera;
	public GameObject loadingScreenObject;
	public GameObject pause_dailoug;
	public GameObject level_fail;
	public GameObject level_complete;
	public GameObject GP_sound;
	public bool level_complete_or_fail_event = false;
	public bool displayAdsOnce = false;
	public bool level_complete_test = false;
	public bool level_fail_test = false;
    public AudioListener[] audio;
	public GameObject rate_us_dialoug;
	public int totalCamerasUsed_MainCameras = 0;
	public int selectedLevel_Prefs = 0;
	public int unlockedLevel_Prefs = 0;

	public GameObject crosshair_ColorPicker;

	/// <summary>
	/// Achievement thresholds. The first three apply to completed levels and the last three to
	/// failures, and both counts are kept across sessions in PlayerPrefs.
	/// </summary>
	int novice = 5;
	int enthusiast = 20;
	int expert = 50;
	int flunked = 5;
	int fatal = 20;
	int catastrophe = 50;

    public GameObject gamePlayButtons;
    public GameObject touchArea;
    public GameObject colorPreview;

    public GameObject fps_Player;
    public bool panelSituation = false;
    public GameObject movementPanel;

    public GameObject TutorialScriptObject;

    public Text time_text;
    public GameObject Rain;

    public static bool Is_ok_pressed;

    public GameObject rewardedVideoPanel;
    public GameObject rewardedSuccessPanel;

    public bool rewardVideoWatched;

    public bool successMessageOnce;

    void Awake() {

        // Both prefs default to 1 when missing, so only a reload after a rewarded video, which
        // writes 0 to both, reaches this branch. Any other start writes 1 back to both.
        if (PlayerPrefs.GetInt("RewardedVideo", 1) == 0 && PlayerPrefs.GetInt("rewardVideoWatched", 1) == 0)
        {

            successMessageOnce = true;
            rewardedSuccessPanel.SetActive(true);
        }
        else
        {
  
            rewardVideoWatched = false;
            successMessageOnce = false;

            PlayerPrefs.SetInt("RewardedVideo", 1);
            PlayerPrefs.SetInt("rewardVideoWatched", 1);
        }
        // The speed factor starts at 0, so the train stands still until the HUD slider sets a
        // value.
        UserPrefs.coasterSpeedFactor = 0.0f;
        selectedLevel_Prefs = PlayerPrefs.GetInt ("Selected_level");
		unlockedLevel_Prefs = PlayerPrefs.GetInt ("unlockLevel");


		// Time scale is global and carries over between scene loads, and pause and the result
		// panels leave it near zero. The loading coroutines wait with scaled-time WaitForSeconds,
		// so it is reset here before they start.
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("ChartBoastPart", 1);

        // Only levels up to 12 are passed to UserPrefs.currentLevel, which LevelLoader uses to
        // pick the level prefab. Rain is switched on only for levels 1, 2, 4 and 6.
        if (PlayerPrefs.GetInt("Selected_level") <= 12)
        {
            setCurrentLevel(PlayerPrefs.GetInt("Selected_level"));
            if (PlayerPrefs.GetInt("Selected_level") == 1)
            {
                Rain.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("Selected_level") == 2)
            {
                Rain.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("Selected_level") == 4)
            {
                Rain.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("Selected_level") == 6)
            {
                Rain.SetActive(true);
            }
        }
        StartCoroutine (loadScreenDisplay ());
	}
    /// <summary>
    /// Shows the rewarded video through the shared AdMob script instance.
    /// </summary>
    public void show_Reward_Ad() {
        GoogleMobileAdsDemoScript.adMob.ShowRewardBasedVideo();
    }

    /// <summary>
    /// Does the same as onRewardedVideoAdShown. LoadLevel takes effect at the end of the frame, so
    /// the flag and prefs below are still written, and the reload then lands in Awake's success
    /// branch.
    /// </summary>
    public void incentivizeUsers() {
	
		Debug.Log ("incentivize user..");
		Application.LoadLevel (Application.loadedLevelName);
		rewardVideoWatched = true;
		PlayerPrefs.SetInt ("rewardVideoWatched", 0);
		PlayerPrefs.SetInt ("RewardedVideo", 0);
    }

	/// <summary>
	/// Hides the first child's children one at a time, from the last to the first, 0.8 s apart;
	/// with 5 children the loop takes 4 s. The objective dialog then appears at once, while the
	/// loading screen stays up 1.5 s longer.
	/// </summary>
	IEnumerator loadScreenDisplay(){
		hide_all_game_play_buttons();
		loadingScreenObject.SetActive (true);
		loadingScreenObject.transform.GetChild(0).gameObject.SetActive (true);
		for (int i = 0; i < loadingScreenObject.transform.GetChild (0).childCount; i++) {
			loadingScreenObject.transform.GetChild (0).GetChild (loadingScreenObject.transform.GetChild (0).childCount-1-i).gameObject.SetActive (false);
			yield return new WaitForSeconds (0.8f);
		}
		StartCoroutine (Delay_for_loading ());
		display_objective_dailoug ();
	}
	IEnumerator Delay_for_loading(){
		yield return new WaitForSeconds (1.5f);
		loadingScreenObject.SetActive (false);
	}

	/// <summary>
	/// finalLevelCount and finalFailCount stay 0 until a win or fail in this scene sets them. The
	/// shared guard lets only one of them be set per scene.
	/// </summary>
	void Update () {


		// Checked every frame, so once a count equals a threshold, the matching call with 100
		// repeats on each frame for the rest of the scene. The level thresholds are tested before
		// the fail thresholds.
		if (finalLevelCount == novice) {
			KTGameCenter.SharedCenter().SubmitAchievement (100, "CargoTrainDrivingTransportationTrainee", true);
		} else if (finalLevelCount == enthusiast) {
			KTGameCenter.SharedCenter().SubmitAchievement (100, "CargoTrainDrivingTransportationEnthusiast", true);
		} else if (finalLevelCount == expert) {
			KTGameCenter.SharedCenter().SubmitAchievement (100, "CargoTrainDrivingTransportationExpert", true);
		} else if (finalFailCount == flunked) {
			KTGameCenter.SharedCenter().SubmitAchievement (100, "CargoTrainDrivingFlunked", true);
		} else if (finalFailCount == fatal) {
			KTGameCenter.SharedCenter().SubmitAchievement (100, "CargoTrainDrivingFatalityAdvisor", true);
		} else if (finalFailCount == catastrophe) {
			KTGameCenter.SharedCenter().SubmitAchievement (100, "CargoTrainDrivingCatastropheKing", true);
		}


		if (Input.GetKeyDown (KeyCode.Escape)) {

			pause_game_play ();
		}
	
		// Inspector toggles that open the result dialogs. Each one clears itself, so it fires once
		// per setting.
		if (level_complete_test) {
			level_complete_test = false;
			level_complete_dailoug ();
		}
		if (level_fail_test) {
			level_fail_test = false;
			level_fail_dailoug ();
		}
    }

    public void rateUSButton() {
        rate_us_dialoug.SetActive(true);
    }

    public void hide_all_game_play_buttons() {
        gamePlayButtons.SetActive(false);
    }

    public void show_all_game_play_buttons() {
        gamePlayButtons.SetActive(true);
    }

	void display_objective_dailoug(){
			objective_dailoug.SetActive (true);
			objective_text();
		
	}
	/// <summary>
	/// Levels 0 to 11 each get a line of text. Any other value, such as 12, leaves whatever text
	/// the dialog already had.
	/// </summary>
	void objective_text(){
        if (selectedLevel_Prefs == 0)
        {
            objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Train Driving Tutorial";
        }
        if (selectedLevel_Prefs== 1){
			
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "Drive to pick up the cargo.";

		}
		if (selectedLevel_Prefs == 2) {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "Pick up passengers and drop them to the destination.";

		}
		if(selectedLevel_Prefs == 3){
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "Now its time to pick up cargo. Go and pick it up.";
		}
		if(selectedLevel_Prefs == 4){
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "Drive slow on curvy tracks, go and pick up passengers.";
		}
		if(selectedLevel_Prefs == 5){
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "you did great job so far, now drive to complete your next task.";
		}
		if(selectedLevel_Prefs == 6){
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "Tracks are little curvy, drive carefully to complete the task.";
		}
		if(selectedLevel_Prefs == 7){
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "Drive slow to complete your task.";
		}
		if(selectedLevel_Prefs == 8){
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "Now its very challenging, avoid collisions and complete your task.";
		}
		if(selectedLevel_Prefs == 9){
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "Tracks are little curvy, drive carefully to complete the task";
		}
		if (selectedLevel_Prefs == 10) {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "Steady driving is the key to success.";
		}
		if(selectedLevel_Prefs == 11){
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text>().text = "Master your skills by completing this challenging level.";
		}
	}
	/// <summary>
	/// Is_ok_pressed is static, so it outlives the scene, and nothing in this class sets it back to
	/// false.
	/// </summary>
	public void Ok_dailoug_pressed(){
		objective_dailoug.SetActive (false);
		StartCoroutine (enable_game_play_buttons_on_start (0.1f));
        Is_ok_pressed = true;
        Timerscript.Activate_timer = true;
	}
	IEnumerator enable_game_play_buttons_on_start(float enable_time){
		yield return new WaitForSeconds (enable_time);
		show_all_game_play_buttons ();
	}
    public void moveOutPanel()
    {
        // Toggles the animator bool, and panelSituation mirrors the value last sent.
        if (panelSituation == false)
        {
            movementPanel.GetComponent<Animator>().SetBool("display_popup_Panel", true);
            panelSituation = true;

        }
        else
        {
            movementPanel.GetComponent<Animator>().SetBool("display_popup_Panel", false);
            panelSituation = false;
        }
    }
	
	public void change_camera_prespective(){
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		// Cycles main, second, third and back to main. If none of the three is active, nothing
		// changes.
		if (main_camera.activeSelf) {
			
			main_camera.SetActive (false);
			second_camera.SetActive (true);
			third_camera.SetActive (false);
		} else if (second_camera.activeSelf) {
			main_camera.SetActive (false);
			second_camera.SetActive (false);
			third_camera.SetActive (true);
		} else if (third_camera.activeSelf) {
			main_camera.SetActive (true);
			second_camera.SetActive (false);
			third_camera.SetActive (false);
		}
	}
	/// <summary>
	/// GameObject.Find only finds active objects, so the horn button must be active at both
	/// lookups.
	/// </summary>
	IEnumerator lock_horn_button(){
		GameObject.Find("HornButton").GetComponent<Button> ().interactable = false;
		yield return new WaitForSeconds (2f);
		GameObject.Find ("HornButton").GetComponent<Button> ().interactable = true;
	}
	public void Play_horn(){
		GameObject.Find("Horn").GetComponent<AudioSource>().Play();
        // A Tutorial pref of 0, which is also its value when unset, turns off the horn hint
        // animation in the tutorial script.
        if (PlayerPrefs.GetInt("Tutorial") == 0)
        {
            TutorialScriptObject.GetComponent<TutorialScript>().Disable_HornButtonAnim();
        }
        StartCoroutine (lock_horn_button());
	}
	public void pause_game_play(){
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		GP_sound.SetActive (false);

        hide_all_game_play_buttons();
		// Uses a tiny nonzero scale rather than 0. Scaled-time waits, such as the horn lock,
		// effectively stall until resume sets the scale back to 1.
		Time.timeScale = 0.0000001f;
		pause_dailoug.SetActive (true);

	}
	public void resume_game_play(){
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		GP_sound.SetActive (true);
        show_all_game_play_buttons();
		Time.timeScale  = 1f;
		pause_dailoug.SetActive (false);

	}
	public void restart_game_play(){
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		// The scale is reset before loading because it carries into the new scene. The ad calls
		// after LoadLevel still run, because the load happens at the end of the frame.
		Time.timeScale  = 1f;
		Application.LoadLevel (Application.loadedLevelName);
		CrossPromotion.cp.ShowRateUsDB();
		UtilityAds.ShowAds ();
	}

	public void RewardedVideoPanelCloseClicked() {
		
		rewardedVideoPanel.SetActive (false);

	}

	public void RewardedSuccessPanelCloseClicked() {

		rewardedSuccessPanel.SetActive (false);
		// Closing the success panel is what applies the reward and ends it.
		DisableCollidersForTurns ();
	}

	/// <summary>
	/// Maps each level to a tag. Levels 1 to 5 use Level2Turns to Level6Turns, 6 and 10 share
	/// Level7Turns, 7 and 11 share Level8Turns, 8 uses Level9Turns and 9 uses Level10Turns. Other
	/// levels disable nothing but still reset the prefs. Every tagged object must carry a
	/// BoxCollider.
	/// </summary>
	public void DisableCollidersForTurns() {
	

		if (PlayerPrefs.GetInt ("Selected_level") == 1) {

			GameObject[] sceneObject = GameObject.FindGameObjectsWithTag ("Level2Turns");

				foreach (GameObject childObject in sceneObject)
				{
					
						childObject.GetComponent<BoxCollider> ().enabled = false;


				}
		} else if (PlayerPrefs.GetInt ("Selected_level") == 2) {

			GameObject[] sceneObject = GameObject.FindGameObjectsWithTag ("Level3Turns");

			foreach (GameObject childObject in sceneObject)
			{

				childObject.GetComponent<BoxCollider> ().enabled = false;


			}
		} else if (PlayerPrefs.GetInt ("Selected_level") == 3) {

			GameObject[] sceneObject = GameObject.FindGameObjectsWithTag ("Level4Turns");

			foreach (GameObject childObject in sceneObject)
			{

				childObject.GetComponent<BoxCollider> ().enabled = false;


			}

        }
        else if (PlayerPrefs.GetInt("Selected_level") == 4)
        {

            GameObject[] sceneObject = GameObject.FindGameObjectsWithTag("Level5Turns");

            foreach (GameObject childObject in sceneObject)
            {

                childObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (PlayerPrefs.GetInt("Selected_level") == 5)
        {

            GameObject[] sceneObject = GameObject.FindGameObjectsWithTag("Level6Turns");

            foreach (GameObject childObject in sceneObject)
            {

                childObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (PlayerPrefs.GetInt("Selected_level") == 6 || PlayerPrefs.GetInt("Selected_level") == 10)
        {
            Debug.Log("-------------Level7Turns--------------");
            GameObject[] sceneObject = GameObject.FindGameObjectsWithTag("Level7Turns");

            foreach (GameObject childObject in sceneObject)
            {

                childObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (PlayerPrefs.GetInt("Selected_level") == 7 || PlayerPrefs.GetInt("Selected_level") == 11)
        {
            Debug.Log("-------------Level8Turns--------------");
            GameObject[] sceneObject = GameObject.FindGameObjectsWithTag("Level8Turns");

            foreach (GameObject childObject in sceneObject)
            {

                childObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (PlayerPrefs.GetInt("Selected_level") == 8)
        {
            Debug.Log("-------------Level9Turns--------------");
            GameObject[] sceneObject = GameObject.FindGameObjectsWithTag("Level9Turns");

            foreach (GameObject childObject in sceneObject)
            {

                childObject.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (PlayerPrefs.GetInt("Selected_level") == 9)
        {
            Debug.Log("-------------Level10Turns--------------");
            GameObject[] sceneObject = GameObject.FindGameObjectsWithTag("Level10Turns");

            foreach (GameObject childObject in sceneObject)
            {

                childObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // Writing 1 to both prefs ends the reward, so the next load takes Awake's normal branch.
        PlayerPrefs.SetInt("rewardVideoWatched", 1);
		PlayerPrefs.SetInt ("RewardedVideo", 1);



		Debug.Log ("Selected Level: "+PlayerPrefs.GetInt ("Selected_level"));
	}
	/// <summary>
	/// Does the same as incentivizeUsers: it reloads the scene and marks the reward as pending.
	/// </summary>
	public void onRewardedVideoAdShown(){
		Application.LoadLevel (Application.loadedLevelName);
		rewardVideoWatched = true;
		PlayerPrefs.SetInt ("rewardVideoWatched", 0);
		PlayerPrefs.SetInt ("RewardedVideo",0);
	
    }
	/// <summary>
	/// NewWorking.levels is set before the menu loads. The banner is moved to the bottom, and the
	/// ad calls run after LoadLevel just as in restart.
	/// </summary>
	public void home (){
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		Time.timeScale  = 1f;
		Application.LoadLevel ("Main_Menu");

		NewWorking.levels = true;

		Debug.Log("home clicked");
		GoogleMobileAdsDemoScript.adMob.SetBannerPosition (GoogleMobileAdsDemoScript.BannerPosition.Bottom);
		CrossPromotion.cp.ShowRateUsDB();
		UtilityAds.ShowAds ();
	}

	/// <summary>
	/// next_button_pressed plays the button sound a second time.
	/// </summary>
	public void not_now_rate(){
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		next_button_pressed();
	}
	public void level_fail_dailoug(){
		// The guard is shared with level_complete_dailoug, so whichever result comes first wins
		// and later calls do nothing.
		if(!level_complete_or_fail_event){
			level_complete_or_fail_event = true;
			GP_sound.SetActive (false);
			GameObject.Find ("Level Fail Sound").GetComponent<AudioSource> ().Play ();
			hide_all_game_play_buttons ();
			Time.timeScale = 0.0000001f;
			level_fail.SetActive (true);
			// No ad is shown when GamePlay.turnBasedCrashed is set.
			if (!GamePlay.turnBasedCrashed) {
				showAds();
			}
			// StopTimer is sent by name, so it reaches any component on the Count Up object that
			// has that method.
			GameObject.Find ("Count Up").SendMessage ("StopTimer");


			// The fail count persists across sessions. Going from 4 to 5 submits 500/5 = 100,
			// 500/20 = 25 and 500/50 = 10 with integer division, and Update then sees
			// finalFailCount equal to flunked.
			previousFailCount = PlayerPrefs.GetInt("FailCount",0);
			finalFailCount = previousFailCount + 1;

			Debug.Log ("final level count-------" + finalFailCount);

			PlayerPrefs.SetInt ("FailCount", finalFailCount);
			KTGameCenter.SharedCenter().SubmitAchievement (finalFailCount *100/ flunked, "CargoTrainDrivingFlunked", false);
			KTGameCenter.SharedCenter().SubmitAchievement (finalFailCount *100/ fatal, "CargoTrainDrivingFatalityAdvisor", false);
			KTGameCenter.SharedCenter().SubmitAchievement (finalFailCount *100/ catastrophe, "CargoTrainDrivingCatastropheKing", false);

		}


	}
	int previousLevelCount, previousFailCount;
	int finalLevelCount, finalFailCount;

	public void level_complete_dailoug(){

		if(!level_complete_or_fail_event){
			level_complete_or_fail_event = true;
			// Unlocks only when the finished level is the newest unlocked one. Selected 3 with
			// unlockLevel 3 raises it to 4, while replaying level 2 leaves it at 3.
			if(PlayerPrefs.GetInt ("Selected_level")==PlayerPrefs.GetInt ("unlockLevel")){
				PlayerPrefs.SetInt ("unlockLevel", PlayerPrefs.GetInt ("unlockLevel") + 1);
                            unlockedLevel_Prefs = PlayerPrefs.GetInt("unlockLevel");
			}
			GP_sound.SetActive (false);
			GameObject.Find ("Level Complete Sound").GetComponent<AudioSource> ().Play ();
			hide_all_game_play_buttons ();
			Time.timeScale = 0.0000001f;
			level_complete.SetActive (true);
			if (!GamePlay.turnBasedCrashed) {
				showAds();
			}
			GameObject.Find ("Count Up").SendMessage ("StopTimer");


			// Uses the same scheme as failing. With 3 completions in total, the calls get 300/5 =
			// 60, 300/20 = 15 and 300/50 = 6.
			previousLevelCount = PlayerPrefs.GetInt("LevelsCount",0);
			finalLevelCount = previousLevelCount + 1;

			Debug.Log ("final level count-------" + finalLevelCount);

			PlayerPrefs.SetInt ("LevelsCount", finalLevelCount);
			KTGameCenter.SharedCenter().SubmitAchievement (finalLevelCount *100/ novice, "CargoTrainDrivingTransportationTrainee", false);
			KTGameCenter.SharedCenter().SubmitAchievement (finalLevelCount *100/ enthusiast, "CargoTrainDrivingTransportationEnthusiast", false);
			KTGameCenter.SharedCenter().SubmitAchievement (finalLevelCount *100/ expert, "CargoTrainDrivingTransportationExpert", false);

		}
	}
	public void next_button_pressed(){
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		// Below 12 the next level loads. After level 12 the menu loads with Coming_From_GP set to
		// Yes and ChartBoastPart set to 0; Awake otherwise sets ChartBoastPart to 1.
		if (PlayerPrefs.GetInt ("Selected_level") < 12) {

			PlayerPrefs.SetInt ("Selected_level", PlayerPrefs.GetInt ("Selected_level") + 1);
			selectedLevel_Prefs = PlayerPrefs.GetInt ("Selected_level");
			Application.LoadLevel ("GamePlay");

		} else {
			PlayerPrefs.SetString ("Coming_From_GP", "Yes");
			PlayerPrefs.SetInt ("ChartBoastPart", 0);
			Application.LoadLevel ("Main_Menu");
		}
		CrossPromotion.cp.ShowRateUsDB();
		UtilityAds.ShowAds ();
	}

	private void setCurrentLevel(int levelNumber){
		UserPrefs.currentLevel = levelNumber;
		print ("UserPrefs.currentLevel = " + UserPrefs.currentLevel);
	}

	void showAds(){
		// Both result dialogs call this, and only the first call in this scene instance shows an
		// ad.
		if (!displayAdsOnce) {
			displayAdsOnce = true;
			UtilityAds.ShowAds ();
		}
	}
}
