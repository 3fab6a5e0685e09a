using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level timer on "Count Up": counts game time as minutes:seconds while Activate_timer is set,
/// which the objective dialog's OK does.
/// </summary>
public class Timerscript : MonoBehaviour {
	public static bool Activate_timer;
	float seconds;
	Text timerText;

	void Start () {
		Activate_timer = false;
		timerText = GetComponent<Text> ();
	}

	void Update () {
		if (Activate_timer) {
			seconds += Time.deltaTime;
			timerText.text = ((int)seconds / 60).ToString ("00") + ":" + ((int)seconds % 60).ToString ("00");
		}
	}

	public void StopTimer () {
		Activate_timer = false;
	}
}
