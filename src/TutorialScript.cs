/*
 * Switches the tutorial hint objects that the scene assigns to it. The turn hints are only ever
 * shown and the slider and horn hints are only ever hidden, each by the method named for it.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	public GameObject turnLeftTutorial;
	public GameObject turnRightTutorial;
	public GameObject sliderUpAnim;
	public GameObject HornButtonAnim;

	public void Enable_turnleftTutorial () {
		turnLeftTutorial.SetActive (true);
	}

	public void Enable_turnrightTutorial () {
		turnRightTutorial.SetActive (true);
	}

	public void Disable_sliderUpAnim () {
		sliderUpAnim.SetActive (false);
	}

	public void Disable_HornButtonAnim () {
		HornButtonAnim.SetActive (false);
	}
}
