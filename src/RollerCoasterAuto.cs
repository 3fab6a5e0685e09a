using UnityEngine;

/// <summary>
/// An external train: it runs along its z axis while enabled, which GamePlay's
/// StartExternalCoaster and StopExternalCoaster triggers switch.
/// </summary>
public class RollerCoasterAuto : MonoBehaviour {
	public Transform seatObject;
	public float speed = 20f;

	void Update () {
		transform.position += Vector3.forward * speed * Time.deltaTime;
	}
}
