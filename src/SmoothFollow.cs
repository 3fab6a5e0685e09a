using UnityEngine;

/// <summary>
/// Keeps the camera at the current view's offset from its target, until the end view holds it
/// where it is.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public Vector3[] views;
	int currentView;
	bool isEndCamera;

	void LateUpdate () {
		if (!isEndCamera) {
			transform.position = target.position + views [currentView];
		}
	}

	public void changeCamera () {
		currentView = (currentView + 1) % views.Length;
	}

	void EnableEndCamera () {
		isEndCamera = true;
	}

	void EnableOrginalCameraView () {
		isEndCamera = false;
		currentView = 0;
	}
}
