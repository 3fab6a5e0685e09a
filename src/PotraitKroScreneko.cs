/*
 * Prepares the first screen when enabled: with isConsent set, it shows the consent panel until
 * consent is stored, otherwise it moves on to P-Splash after one second. On every enable it also
 * keeps the screen awake, targets 60 frames per second and sets the main camera's aspect.
 */
using UnityEngine;

public class PotraitKroScreneko : MonoBehaviour
{
    public bool isConsent;
    public GameObject consentObj;
    public GameObject consentNext;
    private void OnEnable()
    {
        if (isConsent)
        {
            // GetInt returns 0 for a missing key, so the consent panel appears on first launch and
            // after a decline.
            if (PlayerPrefs.GetInt("Accepted") == 0)
                consentObj.SetActive(true);
            else
            {
                consentObj.SetActive(false);
                consentNext.SetActive(true);
                Invoke("LoadSplash", 1.0f);
            }
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.targetFrameRate = 60;

        Vector2 ar = AspectRatio.GetAspectRatio(Screen.width, Screen.height);
        // For 1920x1080 the ratio is (16, 9), so aspect becomes about 1.778.
        Camera.main.aspect = ar.x / ar.y;

        
    }

    void LoadSplash()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("P-Splash");
    }
}
