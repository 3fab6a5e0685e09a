/*
 * Keeps a splash object alive across scenes and, after splashTimer seconds, loads mainMenuName
 * asynchronously. The static LoadNextScene lets other scripts load any scene through the same
 * coroutine, and the splash sprite is hidden once a load completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class next : MonoBehaviour
{
    public string mainMenuName = "01 menu";

    public bool canshowLogs;
    public static next splashInstance;
    public float splashTimer;

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        splashInstance = this;
        AppControllerAds.PutOffLogs = canshowLogs;
        Invoke("LoadMainMenu", splashTimer);
    }

    void LoadMainMenu()
    {
        LoadNextScene(mainMenuName);
    }

    #region LoadScene

    public static void LoadNextScene(string name)
    {
        // Needs Start to have set splashInstance; the string form of StartCoroutine takes one
        // argument, so the name travels inside an object array.
        splashInstance.StartCoroutine("LoadYourAsyncScene", new object[] { name });
    }

    IEnumerator LoadYourAsyncScene(object[] parms)
    {
        string name = (string)parms[0];

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(name);

        while (!asyncLoad.isDone)
        {
            yield return null;
        }

        // The object survives the load, so its SpriteRenderer, which must exist, would otherwise
        // stay visible in the new scene.
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }
    #endregion
}
