using UnityEngine;

/// <summary>
/// Drives the player's train (the Coaster) along the waypoints under track at
/// UserPrefs.coasterSpeedFactor, which reads as kmph times 10000, and shows that speed on the HUD.
/// </summary>
public class RollerCoasterController : MonoBehaviour {
	public Transform track;
	public Transform wrongTrack;
	Transform coaster;
	HUD mHUD;
	int waypoint;
	bool isDestroyed;

	void Start () {
		coaster = GameObject.Find ("Coaster").transform;
		mHUD = GameObject.Find ("HUD").GetComponent<HUD> ();
	}

	void Update () {
		if (isDestroyed) {
			return;
		}
		float kmph = UserPrefs.coasterSpeedFactor * 10000f;
		if (waypoint < track.childCount) {
			Vector3 next = track.GetChild (waypoint).position;
			coaster.position = Vector3.MoveTowards (coaster.position, next, kmph / 3.6f * Time.deltaTime);
			if (coaster.position == next) {
				waypoint++;
			}
		}
		mHUD.showCoasterSpeed (Mathf.RoundToInt (kmph));
	}

	public void followWrongTrack () {
		track = wrongTrack;
		waypoint = 0;
	}

	/// <summary>
	/// Stops the train for good and hides its cars; the train itself stays, since its GamePlay goes
	/// on to fail the level.
	/// </summary>
	public void DestoryCoaster () {
		isDestroyed = true;
		UserPrefs.coasterSpeedFactor = 0;
		mHUD.showCoasterSpeed (0);
		Transform train = GameObject.Find ("Coaster").GetComponent<LevelLoader> ().Train_transorm.transform;
		for (int i = 0; i < train.childCount; i++) {
			train.GetChild (i).gameObject.SetActive (false);
		}
	}
}
