/*
 * Component whose only method, Start, is empty, so it does nothing.
 */
using UnityEngine;

public class FirebaseNotificationControler : MonoBehaviour
{
	public void Start()
	{
	}
}
