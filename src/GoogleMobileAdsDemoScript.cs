/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video, plus Unity Ads setup, in
 * one component kept across scenes and reachable through the static adMob field. Start initializes
 * both SDKs, hooks the rewarded-video events and requests one ad of each kind; the show methods
 * then display what is loaded and request the next one. Load and display results are mirrored into
 * AppControllerAds.isAdMobBannerShowing and isAdmobIntLoading for other scripts, and a granted
 * reward is forwarded to the scene's Gameplay_Script_Handler. SetBannerPosition moves the AdMob
 * banner and a cross-promotion banner RectTransform to the same screen edge.
 */
#define AddAdmob
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	/// <summary>
	/// Set in Start, so it is null before Start runs; a later instance overwrites it.
	/// </summary>
	public static GoogleMobileAdsDemoScript adMob;
	public string banner_ID ;
	public string inter_ID ;
	public string rewarded_ID;
	

	public string bannerIOS_ID;
	public string interIOS_ID;

	/// <summary>
	/// Null until RequestBanner runs; Hide and Show check for that, SetBannerPosition does not.
	/// </summary>
	private BannerView bannerView;
	public InterstitialAd interstitial;
	/// <summary>
	/// Taken from RewardBasedVideoAd.Instance, a single shared object, so the ad unit id is passed
	/// with every load instead.
	/// </summary>
	public RewardBasedVideoAd rewardBasedVideo;

	public string UnityAdId;
	public bool TestMode;

	[Header("For Cross-Promotion Ads")]
	public RectTransform cpBanner;

 #region ADMOB
    void Start() {		
		// Initialize the Google Mobile Ads SDK.
		MobileAds.Initialize("YOUR_ADMOB_APP_ID");
		
		
		// Unity ads initialisation
		
		Advertisement.Initialize (UnityAdId, TestMode);
		// Checked right after Initialize, so the message appears only if initialization already
		// reports complete at that point.
		if (Advertisement.isInitialized) {
			
			Debug.Log ("Initilaised");
		
		}

		adMob = this;
		DontDestroyOnLoad (gameObject);

		// Get singleton reward based video ad reference.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		// Called when an ad request has successfully loaded.
		this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

		// One request of each kind at startup, so ads can be loaded before the first show call.
		RequestBanner();
		RequestInterstitial();
		RequestRewardBasedVideo();
	}



	/// <summary>
	/// Uses rewardBasedVideo, so calling this before Start throws NullReferenceException.
	/// </summary>
	public bool IsVideoLoaded() {
		if (rewardBasedVideo.IsLoaded()) {
			return true;
		}
		return false;
	}


	public void RequestBanner()
	{
		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView(banner_ID, AdSize.SmartBanner, AdPosition.Bottom);

		// Register for ad events.
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		// The loaded and failed handlers keep isAdMobBannerShowing in step with the last load
		// result.
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		bannerView.OnAdOpening += this.HandleAdOpened;
		bannerView.OnAdClosed += this.HandleAdClosed;
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}

	public void RequestInterstitial()
	{
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(inter_ID);
		
		// Register for ad events.
		interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		// Each call replaces the interstitial field with a new object and registers the same
		// handlers on it.
		interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += this.HandleInterstitialOpened;
		interstitial.OnAdClosed += this.HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());

	}

	private AdRequest createAdRequest()
	{
		
		// An empty request with no targeting or extra settings, shared by all three ad kinds.
		return new AdRequest.Builder().Build();
	}

	public void RequestRewardBasedVideo()
	{
		this.rewardBasedVideo.LoadAd(createAdRequest(), rewarded_ID);
	}

	// Show Ads
	public void ShowInterstitial() {
		// The flag is set after Show, and a new interstitial is requested at once; the flag is
		// cleared again by the opened, closed or failed-to-load handlers, which both the shown ad
		// and the new one report to.
		interstitial.Show();
		AppControllerAds.isAdmobIntLoading = true;
		RequestInterstitial();
	}
		
	public void ShowInterstitialRewarded(){
		
		print("Interstitial is not ready yet.");
	}

	public void ShowRewardBasedVideo() {
		// When nothing is loaded this only starts a load, and nothing is shown; the caller has to
		// try again later.
		if(rewardBasedVideo.IsLoaded())
		{
			Debug.Log("Callbacks Local Admob Rewarded Video Starting");
			rewardBasedVideo.Show() ;
		}else{
			RequestRewardBasedVideo();
		}
	}

	// Hide Admob Banner
	public void HideAdmobBanner()
	{
		if(bannerView!=null)
			bannerView.Hide();
	}

	// Show Admob Banner
	public void ShowAdmobBanner()
	{	AppControllerAds.isAdMobBannerShowing=true;
		// The flag is set before this null check, so it reads true after this call even while
		// bannerView is null.
		if(bannerView!=null)
			bannerView.Show ();
	}
	#endregion

	#region Banner callback handlers
	public void HandleAdLoaded(object sender, EventArgs args) {
		print("HandleAdLoaded event received.");
		AppControllerAds.isAdMobBannerShowing=true;
		
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
		AppControllerAds.isAdMobBannerShowing=false;
	}

	public void HandleAdOpened(object sender, EventArgs args) {
		print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args) {
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args) {
		print("HandleAdClosed event received");
		
	}

	public void HandleAdLeftApplication(object sender, EventArgs args) {
		print("HandleAdLeftApplication event received");
	}
	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args) {
		print("HandleInterstitialLoaded event received.");

	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		// Clearing the flag on failure keeps isAdmobIntLoading from staying true after a failed
		// request.
		AppControllerAds.isAdmobIntLoading = false;
	}

	public void HandleInterstitialOpened(object sender, EventArgs args) {
		print("HandleInterstitialOpened event received");
		AppControllerAds.isAdmobIntLoading = false;
	}

	void HandleInterstitialClosing(object sender, EventArgs args) {
		print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args) {
		print("HandleInterstitialClosed event received");
		AppControllerAds.isAdmobIntLoading = false;
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args) {
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion

	#region RewardBasedVideo callback handlers

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
		print("Admob pangay HandleRewardBasedVideoLoaded event received.");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		print(
			"Admob pangay HandleRewardBasedVideoFailedToLoad event received with message: "
			+ args.Message);
		Debug.Log("AdMob Rewarded Video Failed to Load");
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
		print("Admob pangay HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
		print("Admob pangay HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
		print("Admob pangay HandleRewardBasedVideoClosed event received");
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
		string type = args.Type;
		double amount = args.Amount;
		print(
			"Admob pangay HandleRewardBasedVideoRewarded event received for "
			+ amount.ToString() + " " + type);
		Debug.Log("Admob pangay Pangy Admob Rewarded Video Completed");
		// GameObject.Find returns null when no active object named Gameplay_Script exists, so the
		// reward needs that object with a Gameplay_Script_Handler in the current scene.
		GameObject.Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>().incentivizeUsers();

	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
		print("Admob pangay HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion

	#region Setting Banner Position
	public enum BannerPosition{
		Top,Bottom
	}


	/// <summary>
	/// This will basically set the banner position.
	/// </summary>
	public void SetBannerPosition(BannerPosition bannerPosition){
		
		// Moves the cross-promotion RectTransform first, then the AdMob banner; cpBanner must be
		// assigned and RequestBanner must have run, since neither is null-checked.
		cpBanner=BannerPresets(bannerPosition,cpBanner);
		Debug.Log ("CP Banner"+cpBanner);
		Debug.Log ("Admob Banner" + bannerView);
		switch(bannerPosition){
		case BannerPosition.Top:
			bannerView.SetPosition (AdPosition.Top);
			
			break;
		case BannerPosition.Bottom:
			bannerView.SetPosition (AdPosition.Bottom);
			break;
		}
	}

	/// <summary>
	/// Banner presets for position.
	/// </summary>
	public static RectTransform BannerPresets(BannerPosition bannerPosition,RectTransform rect){
		
		// Top anchors from (0,1) to (1,1) stretch the banner across the full width along the top
		// edge, and the (0.5,1) pivot makes its height extend downward; Bottom mirrors this on the
		// lower edge.
		switch(bannerPosition){
		case BannerPosition.Top:
			rect.anchorMin=new Vector2(0,1);
			rect.anchorMax=new Vector2(1,1);
			rect.pivot = new Vector2 (0.5f, 1);
			break;
		case BannerPosition.Bottom:
			rect.anchorMin=new Vector2(0,0);
			rect.anchorMax=new Vector2(1,0);
			rect.pivot = new Vector2 (0.5f, 0);
			break;
		}

		// The RectTransform is changed in place, so the returned reference is the same object that
		// was passed in.
		return rect;
	}
	#endregion
}
