/*
 * Activates the child train chosen by UserPrefs.currentTrain and, outside the main menu, spawns
 * the prefab for UserPrefs.currentLevel at the origin.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	public Transform freeMode;
	public GameObject Train_transorm;	
	public Transform[] levelsArray = new Transform[10];
	// Use this for initialization
	void Start () {
        this.transform.GetChild(UserPrefs.currentTrain).gameObject.SetActive(true);
        Train_transorm = this.transform.GetChild(UserPrefs.currentTrain).gameObject;
        if (Application.loadedLevelName != "Main_Menu") {
			LoadCurrentLevel();
		}
	}

	public void LoadCurrentLevel(){
		// currentLevel indexes levelsArray directly, so level 0 is element 0.
		Instantiate (levelsArray [UserPrefs.currentLevel], new Vector3 (0, 0, 0), Quaternion.identity);
	}
}
