/*
 * Turns the speed slider into UserPrefs.coasterSpeedFactor and sets the engine volume from the
 * slider value. Moving the slider to zero starts a timed brake, raising it ramps the speed up in
 * steps, and the brake button zeroes both the slider and the speed. Two static flags keep the
 * slider brake and the button brake from overlapping across UI callbacks and coroutines. The
 * script also shows a speed number and stores the steering scrollbar value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HUD : MonoBehaviour {

    public GameObject speedSlider;
    public GameObject rightLeftScroll;
    public GameObject speedTxtGO;
    public AudioSource mEngineSound;
    Transform mMainCam;
    Text speedTxt;
    public static bool isBreakActivated;
    public static bool IsbreakButtonDown;

    public GameObject Tutorial_gameobject;
    float Prev_input, Curr_input, Input_diff;
	// Use this for initialization
	void Start () {
        speedTxt = speedTxtGO.GetComponent<Text>();
        // The brake coroutines end with the scene, so their flags start cleared on each load.
        isBreakActivated = false;
        IsbreakButtonDown = false;
	}
	float rightLeftVal = 0.5f;
	
	// Update is called once per frame
	void Update () {

	}

	public void restartGame() {
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void changeCamera() {
        Camera.main.GetComponent<SmoothFollow>().changeCamera();
	}

	/// <summary>
	/// Values above 2 are shown 5 higher, so the display reads 0, 1, 2 and then 8 for a speed of 3.
	/// </summary>
	public void showCoasterSpeed(int pSpeed) {

		if (pSpeed > 2) {
			speedTxt.text=""+(pSpeed + 5);
		}
		else
		    speedTxt.text=""+pSpeed;
	}

	public float getSpeedSliderVal() {
		return speedSlider.GetComponent<Slider> ().value;
	}

	public void scrollbackToDefault() {
		rightLeftScroll.GetComponent<Scrollbar> ().value = 0.5f;
		moveRightLift ();
	}

    public void changeSpeed() {
        if (PlayerPrefs.GetInt("Tutorial") == 0)
        {
            print("In Hud script");
            if (speedSlider.GetComponent<Slider>().value > 0)
            {
                Tutorial_gameobject.GetComponent<TutorialScript>().Disable_sliderUpAnim();
            }
        }
        if (!GamePlay.IsReached)
        {
            // Coroutines started by name can only be stopped by name, so any running ramp ends
            // before the new value is handled.
            StopCoroutine("Gradually_speedIncrease");
            // The first zero sets a creep speed of 0.002, and 3.5 s later
            // MaintainRailSpeedForBreak stops the train. Further zero events keep 0.002 without
            // restarting that timer.
            if (speedSlider.GetComponent<Slider>().value <= 0.001f && !isBreakActivated)
            {
                isBreakActivated = true;
                UserPrefs.coasterSpeedFactor = 0.002f;
                StartCoroutine("MaintainRailSpeedForBreak");
            }
            else if (speedSlider.GetComponent<Slider>().value <= 0.001f && isBreakActivated)
            {
                UserPrefs.coasterSpeedFactor = 0.002f;
            }
            else
            {
                // Moving the slider off zero cancels the pending stop.
                if (isBreakActivated)
                {
                    isBreakActivated = false;
                    StopCoroutine("MaintainRailSpeedForBreak");
                }
                Prev_input = Curr_input;
                Curr_input = speedSlider.GetComponent<Slider>().value;
                Input_diff = Prev_input - Curr_input;
                // A rise of more than 0.001 ramps instead of jumping. The ramp starts at the
                // previous value and, after 1 s, adds 0.0001 every 0.8 s until it reaches 0.015 or
                // the slider hits 0. From 0.010 that takes 50 steps, about 41 s. Any later slider
                // change ends the ramp, and another rise starts a new one.
                if (Input_diff < -0.001f)
                {
                    StartCoroutine("Gradually_speedIncrease");
                }
                else
                {
                    UserPrefs.coasterSpeedFactor = speedSlider.GetComponent<Slider>().value;
                    
                }
            }

            // Volume is 0.25 plus the slider's fraction of maxValue, so at half of maxValue it is
            // 0.75.
            mEngineSound.volume = (0.25f + speedSlider.GetComponent<Slider>().value / speedSlider.GetComponent<Slider>().maxValue);
        }
    }
    IEnumerator Gradually_speedDecrease()
    {
        UserPrefs.coasterSpeedFactor = Curr_input;
        yield return new WaitForSeconds(2);
        UserPrefs.coasterSpeedFactor = Prev_input;
    }
    IEnumerator Gradually_speedIncrease()
    {
        UserPrefs.coasterSpeedFactor = Prev_input;
        yield return new WaitForSeconds(1);
        while(UserPrefs.coasterSpeedFactor < 0.015f && speedSlider.GetComponent<Slider>().value != 0)
        {
            yield return new WaitForSeconds(0.8f);
            UserPrefs.coasterSpeedFactor += 0.0001f;
        }
    }
    public void moveRightLift() {
        if(rightLeftScroll.GetComponent<Scrollbar>().value <0.5f)
        {
        }
        rightLeftVal = rightLeftScroll.GetComponent<Scrollbar>().value;
    }

    IEnumerator MaintainRailSpeedForBreak()
    {
        yield return new WaitForSeconds(3.5f);
        UserPrefs.coasterSpeedFactor = 0;
        isBreakActivated = false;
    }

	public void BreakDown()
    {
        // Runs only when no button brake is in progress, the train is moving and the slider brake
        // is inactive. The speed drops to 0.0001 at once.
        if (!IsbreakButtonDown && UserPrefs.coasterSpeedFactor != 0 && !isBreakActivated)
        {
            IsbreakButtonDown = true;
            UserPrefs.coasterSpeedFactor = 0.0001f;
            StartCoroutine("BreakApplying");
        }        
	}

    /// <summary>
    /// Locks the button for 1.2 s, then pushes the slider to 0, sets the speed to 0 and unlocks the
    /// button.
    /// </summary>
    IEnumerator BreakApplying()
    {
        GameObject.Find("BreakButton").GetComponent<Button>().interactable = false;
        yield return new WaitForSeconds(1.2f);
        if(speedSlider.GetComponent<Slider>().value > 0)
        {
            speedSlider.GetComponent<Slider>().value = 0;
        }
        UserPrefs.coasterSpeedFactor = 0;
        IsbreakButtonDown = false;
        GameObject.Find("BreakButton").GetComponent<Button>().interactable = true;
    }

}
