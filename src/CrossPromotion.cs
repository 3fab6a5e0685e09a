using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CrossPromotion : MonoBehaviour
{

    #region private members

    static bool status;

    static bool BannerShowed = false, InterstitialShowed = false;

    public static int bannerShownID = 0;

    private static int bannerlinkNumber = -1;

    private static int BannerFirstTime = 0;

    #endregion

    #region public members
    public static int linkNumber = 0, totalInterstitialLinks = 0, totalBannerLinks = 0;

    public static CrossPromotion cp;

    public static int number = 0;

    private static System.Collections.ArrayList listOfGameAdsClicked;

    public static Sprite LoadedInst, LoadedBanner;
    public GameObject rateUsDB;
    public static ArrayList interstitialPackages;//to store our json values 
    public static ArrayList interstitialImages;//to images our json values 
    public static ArrayList bannerPackages;
    public static ArrayList bannerLinks;
    #endregion
    /// <summary>
    /// Survives scene loads. cp always points at the most recently awakened instance.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        cp = this;
    }

    void Update()
    {

        // Back closes the house interstitial half a second later instead of leaving the app. A
        // second Back in that time replaces the pending close, so only one runs.
        if (Input.GetKeyDown(KeyCode.Escape) && InterstitialShowing())
        {
            CancelInvoke("CancelInterstitial");
            Invoke("CancelInterstitial", 0.5f);
        }

        // The AdMob banner has priority, so the house banner is hidden on every frame it is
        // showing.
        if (AppControllerAds.isAdMobBannerShowing)
        {
            HideBanner();
        }
    }
    #region Integral Methods

    /// <summary>
    /// Walks interstitialPackages from linkNumber. At the end of the list, the "Repeat" pref "true"
    /// wraps to 0. Any other value zeroes totalInterstitialLinks, so later calls do nothing. An
    /// installed app is removed, and the same index is retried. Example: with 3 entries and index 1
    /// installed, index 1 then holds the former third entry.
    /// </summary>
    public void RequestInterstitial()
    {
        Debug.Log("Problem is here "+totalInterstitialLinks+"  "+linkNumber);
        if (totalInterstitialLinks > 0)
        {

            if (linkNumber == totalInterstitialLinks && totalInterstitialLinks > 0)
            {
                if (PlayerPrefs.GetString("Repeat") == "true")
                {
                    Debug.Log("Repeat is On");
                    linkNumber = 0;
                }
                else
                {
                    Debug.Log("Repeat is offf");
                    totalInterstitialLinks = 0;
                    Debug.Log("Function is no called");
                    return;
                }

            }
            else if (totalInterstitialLinks == 0)
                return;

            if (totalInterstitialLinks > 0)
            {
                if (IsAppInstalled(interstitialPackages[linkNumber].ToString()))
                {
                    Debug.Log("if : " + linkNumber);
                    UpdateIntList(linkNumber);
                }

                else
                {
                    Debug.Log("Interstitial : " + linkNumber);
                    LoadingInterstitial();
                }
            }

        }

    }

    /// <summary>
    /// Sprites are preloaded in interstitialImages. If that list is shorter than linkNumber,
    /// LoadedInst stays null and no house ad is ready.
    /// </summary>
    void LoadingInterstitial()
    {
        LoadedInst = null;
        Debug.Log("Interstitial Loaded " + linkNumber+ "   "+interstitialImages.Count);
         if (linkNumber < interstitialImages.Count)
          {
            LoadedInst = (Sprite)interstitialImages[linkNumber];
         }
    }

    public bool InterstitialIsLoaded()
    {
        if (LoadedInst != null)
            return true;
        else
            return false;
    }

    /// <summary>
    /// When "CPF" is "true", the house ad goes first. After it the order is AdMob, then Unity Ads,
    /// then AppLovin. AppLovin is only preloaded when nothing else can show.
    /// </summary>
    public void ShowInterstitial()
    {
        if (PlayerPrefs.GetString("CPF") == "true")
        {
            if (InterstitialIsLoaded())
            {
                ShowCustomInterstitial();
            }
            else
            {
                RequestInterstitial();
                if (GoogleMobileAdsDemoScript.adMob.interstitial.IsLoaded() && !AppControllerAds.isAdmobIntLoading)
                {
                    Debug.Log("ad here");
                    GoogleMobileAdsDemoScript.adMob.ShowInterstitial();
                }
                else
                {
                    GoogleMobileAdsDemoScript.adMob.RequestInterstitial();
                    if (UnityEngine.Advertisements.Advertisement.IsReady())
                    {
                        UnityEngine.Advertisements.Advertisement.Show();
                    }
                    else if (AppLovin.HasPreloadedInterstitial())
                    {
                        Debug.Log("Cb Pangay failover from Main Menu AppLovin");
                        AppLovin.ShowInterstitial();
                    }
                    else
                    {
                        AppLovin.PreloadInterstitial();
                    }
                    Debug.Log("unity and Lovin will put here");
                }
            }
        }
        else
        {

            if (GoogleMobileAdsDemoScript.adMob.interstitial.IsLoaded() && !AppControllerAds.isAdmobIntLoading)
            {
                Debug.Log("ad here");
                GoogleMobileAdsDemoScript.adMob.ShowInterstitial();
            }
            else
            {
                GoogleMobileAdsDemoScript.adMob.RequestInterstitial();
                Debug.Log("unity and Lovin will put here");
                if (UnityEngine.Advertisements.Advertisement.IsReady())
                {
                    UnityEngine.Advertisements.Advertisement.Show();
                }
                else if (AppLovin.HasPreloadedInterstitial())
                {
                    Debug.Log("Cb Pangay failover from Main Menu AppLovin");
                    AppLovin.ShowInterstitial();
                }
                else
                {
                    AppLovin.PreloadInterstitial();
                    // In this branch the house ad is only tried when no network ad was ready.
                    ShowCustomInterstitial();
                }

            }
        }
    }




    void ShowCustomInterstitial()
    {
        Debug.Log("Problem is here");

        try
        {
            if (InterstitialIsLoaded())
            {

                Debug.Log("Custom InterstitialLog: market://details?id=" + interstitialPackages[linkNumber].ToString() + "    " + linkNumber);


                // Every AudioSource is muted while the house ad is up. ClickInterstitial and
                // CancelInterstitial set volume back to 1.
                AudioSource[] allAudio = FindObjectsOfType<AudioSource>();
                for (int i = 0; i < allAudio.Length; i++)
                {
                    AudioSource audioS = allAudio[i];
                    audioS.GetComponent<AudioSource>().volume = 0;
                }

                InterstitialShowed = true;


                GoogleMobileAdsDemoScript.adMob.HideAdmobBanner();



                    HideBanner();



                // Child 2 must be the interstitial image and child 1 the banner. Reordering the
                // children breaks every show and hide call.
                transform.GetChild(2).gameObject.SetActive(true);

                transform.GetChild(2).gameObject.GetComponent<Image>().overrideSprite = LoadedInst;
                // Cleared so the same sprite is not shown twice. The next one is loaded by
                // RequestInterstitial after closing.
                LoadedInst = null;
            }

        }
        catch (System.Exception e)
        {
            Debug.Log("Error " + e);

        }


    }



    public bool InterstitialShowing()
    {
        return InterstitialShowed;
    }

    public void ClickInterstitial()
    {
        LoadedInst = null;
        Application.OpenURL("market://details?id=" + interstitialPackages[linkNumber].ToString());
        AudioSource[] allAudio = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < allAudio.Length; i++)
        {
            AudioSource audioS = allAudio[i];
            audioS.GetComponent<AudioSource>().volume = 1;
        }
        Camera.main.GetComponent<AudioListener>().enabled = true;
        InterstitialShowed = false;
        // The index advances before RequestInterstitial so the next call offers the following app.
        linkNumber++;



        if (AppControllerAds.isAdMobBannerShowing)
        {
            GoogleMobileAdsDemoScript.adMob.ShowAdmobBanner();
        }
        else if (BannerIsLoaded())
        {
            ShowBanner();
        }
        RequestInterstitial();
        transform.GetChild(2).gameObject.SetActive(false);
    }

    public void CancelInterstitial()
    {
        Debug.Log("Interstitial Value CLicked " + linkNumber+"    "+interstitialPackages[linkNumber].ToString());
        // The log above reads the current index before it advances past the dismissed app.
        linkNumber++;
        LoadedInst = null;
        Debug.Log("Problem is here "+linkNumber);
        AudioSource[] allAudio = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < allAudio.Length; i++)
        {
            AudioSource audioS = allAudio[i];
            audioS.GetComponent<AudioSource>().volume = 1;
        }
        if (!AppControllerAds.PutOffLogs)
        {
            Debug.Log("Interstial is canceled");
        }
      
        InterstitialShowed = false;

        if (AppControllerAds.isAdMobBannerShowing)
        {
            GoogleMobileAdsDemoScript.adMob.ShowAdmobBanner();
        }
        else if (BannerIsLoaded())
        {
            ShowBanner();
        }
        
        transform.GetChild(2).gameObject.SetActive(false);
		RequestInterstitial();
    }

    public void HideInterstitial()
    {
        transform.GetChild(2).gameObject.SetActive(false);
    }
    #endregion

    #region Banner Methods
    /// <summary>
    /// bannerlinkNumber starts at -1, so the first request uses index 0 and later ones wrap to 0.
    /// The loop body always breaks, so at most one entry is handled per call.
    /// </summary>
    public void RequestBanner()
    {
        
Debug.Log("Requesting Banner "+totalBannerLinks);
        if (totalBannerLinks > 0 && !AppControllerAds.isAdMobBannerShowing)
        {
            bannerlinkNumber++;
           
            if (bannerlinkNumber >= totalBannerLinks && totalBannerLinks > 0)
            {


                bannerlinkNumber = 0;
            }
            else if (totalBannerLinks == 0)
                return;


            while (bannerlinkNumber < totalBannerLinks)
            {
                if (IsAppInstalled(bannerPackages[bannerlinkNumber].ToString()))
                {
                    UpdateBannerList(bannerlinkNumber);
                    break;
                }
                else
                {
                    StartCoroutine(bannerImageLoading(bannerLinks[bannerlinkNumber].ToString()));

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Only the first downloaded banner is shown at once. Later ones wait for the ShowBanner timer.
    /// </summary>
    IEnumerator bannerImageLoading(string url)
    {
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(texture);

        LoadedBanner = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        if (!AppControllerAds.PutOffLogs)
        {
            Debug.Log("Banner : " + texture.width);

        }
        if (BannerFirstTime == 0)
        {
            BannerFirstTime = 1;
            if (AppControllerAds.isAdMobBannerShowing == false)
            
                if (BannerIsLoaded())
                {
                    ShowBanner();
                }
            
        }
    }

    public bool BannerIsLoaded()
    {
        if (LoadedBanner != null)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Reschedules itself every "BannerRefreshTime" seconds, also when the next banner is still
    /// downloading; for example "30" gives one banner every 30 s. int.Parse throws if that pref is
    /// missing or not numeric. CancelInvoke first keeps a single timer running.
    /// </summary>
    public void ShowBanner()
    {
        if (totalBannerLinks > 0)
        {
            Debug.Log("Banner Link: market://details?id=" + bannerPackages[bannerlinkNumber]);
            Debug.Log(" BSShownTime Time :" + bannerlinkNumber);
            transform.GetChild(1).gameObject.SetActive(false);
            CancelInvoke("ShowBanner");
            Invoke("ShowBanner", int.Parse(PlayerPrefs.GetString("BannerRefreshTime")));
            if (BannerIsLoaded())
            {
                BannerShowed = true;
                // Recorded because RequestBanner below advances bannerlinkNumber. ClickBanner must
                // open the app that is actually displayed.
                bannerShownID = bannerlinkNumber;
                transform.GetChild(1).gameObject.GetComponent<Image>().sprite = LoadedBanner;
                LoadedBanner = null;
                if (AppControllerAds.isAdMobBannerShowing == false)
                {
                    ShowBannerVisual();
                }
            }
            else
            {
                BannerShowed = false;
            }
            // Preloads the next banner while this one is on screen.
            RequestBanner();
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    void ShowBannerVisual(){
       
            transform.GetChild(1).gameObject.SetActive(true);
        
    }
    public bool BannerShowing()
    {
        return BannerShowed;
    }


    public void ClickBanner()
    {
        Debug.Log("BSClicked Time :" + bannerlinkNumber);
        Application.OpenURL("market://details?id=" + bannerPackages[bannerShownID].ToString());
    }

    public void HideBanner()
    {
        BannerShowed = false;
        CancelInvoke("ShowBanner");
        transform.GetChild(1).gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Links and packages are parallel lists and must be removed at the same index. When none
    /// remain, the banner and its timer stop.
    /// </summary>
    public void UpdateBannerList(int index)
    {

        bannerLinks.RemoveAt(index);
        bannerPackages.RemoveAt(index);
        
        totalBannerLinks = bannerLinks.Count;
        if (totalBannerLinks == 0)
        {
            CancelInvoke("ShowBanner");
            HideBanner();
        }
        RequestBanner();
        Debug.Log("Updating Banner list" + bannerLinks.Count);
    }
    /// <summary>
    /// Same parallel-list rule as UpdateBannerList. RequestInterstitial then retries the index that
    /// now holds the next app.
    /// </summary>
    public void UpdateIntList(int index)
    {
        interstitialImages.RemoveAt(index);
        interstitialPackages.RemoveAt(index);
       
       
        totalInterstitialLinks = interstitialImages.Count;
        RequestInterstitial();
        Debug.Log("Updating Banner list" + interstitialImages.Count);
    }

    #region Rate Us
    public void ShowRateUsDB()
    {

        // Unset int prefs read as 0, so the dialog stays hidden until "ShowRateUS" is set to 1. It
        // never shows again once "Rated" is nonzero.
        if (PlayerPrefs.GetInt("ShowRateUS") == 1 && PlayerPrefs.GetInt("Rated") == 0)
        {

            rateUsDB.SetActive(true);
        }
    }
    public void CloseRateUsDB()
    {

        rateUsDB.SetActive(false);
    }
    #endregion

    #region Android Methods
    /// <summary>
    /// Android only. A null launch intent, or any exception from the call, counts as not installed.
    /// </summary>
    public static bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        if (!AppControllerAds.PutOffLogs)
        {
            Debug.Log(" ********LaunchOtherApp ");
        }
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);

            Debug.Log("App Is Installed");
        }
        catch (System.Exception e)
        {
            Debug.Log("exception" + e.Message);
        }
        if (launchIntent == null)
        {
            return false;
        }
        return true;
    }
    #endregion
}
