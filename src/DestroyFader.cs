/*
 * Destroys the game object carrying this component when DestroyFadingObj is called.
 */
using UnityEngine;

public class DestroyFader : MonoBehaviour {

	public void DestroyFadingObj(){
		Destroy (gameObject);
	}
}
