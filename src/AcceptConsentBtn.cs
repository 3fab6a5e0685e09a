/*
 * Handles a consent button whose role comes from two flags: accept stores Accepted as 1 and loads
 * P-Splash, decline stores 0 and quits, and a link opens the policy page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AcceptConsentBtn : MonoBehaviour
{
    public bool isAcceptBtn;
    public bool isLink;
    public void ClickMeBtnEvent()
    {
        // isAcceptBtn is checked first, so it wins when both flags are set.
        if(isAcceptBtn)
        {
            PlayerPrefs.SetInt("Accepted",1);
            SceneManager.LoadScene("P-Splash");
        }
        else if(!isAcceptBtn && !isLink)
        {
            PlayerPrefs.SetInt("Accepted", 0);
            Application.Quit();
        }
        else if(isLink)
        {
            Application.OpenURL("https://privacy-policy.example/home");
        }
        
    }
}
