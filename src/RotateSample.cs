using UnityEngine;

public class RotateSample : MonoBehaviour
{
	void Start(){
		// A RotateBy amount of .25 on x is a quarter turn, swinging back and forth.
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
