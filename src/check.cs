using UnityEngine;

/// <summary>
/// Its enable state drives either the static ad flag or AppController._isDialog, chosen by Rate.
/// </summary>
public class check : MonoBehaviour {

	public static bool ad;
	public bool Rate=false;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable () {
		if (Rate==false)
		{
			ad=true;
		}
		else
		{
			AppController._isDialog=true;
		}
	}

	void OnDisable()
	{
		if (Rate==false)
		{
			ad=false;
		}
		else
		{
			AppController._isDialog=false;
		}

	}
}
