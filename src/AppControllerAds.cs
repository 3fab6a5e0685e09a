/*
 * Holds static fields that other scripts read and write across scenes, and converts lengths
 * between a 720 by 1280 reference layout and the actual screen size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppControllerAds : MonoBehaviour {
	
	
	public static bool PutOffLogs=true;
	
	public static bool isReadyToPaint=true;
	public static bool isMusic=true;
	public static bool isSound=true;
	
	
	public static bool isAdMobBannerShowing=false;
	public static bool isAdmobIntLoading=false;
	
	public static GameObject shine;

	public static Sprite eyebrow;
	public static Sprite eyeliner;
	public static Sprite eyeshadow;
	public static Sprite eyePatren;
	public static Sprite soapcolor;

	public static int paintColorSelected;
	public static bool isRemover;
	public static bool isEating;

	public static int isPurchased=0;
	public static int inAppCoinsAdded;

	public static float getMWidth(float pWidth){
		// The *100 and /100 cancel, so this is pWidth / 720 * Screen.width; 360 on a
		// 1080-pixel-wide screen gives 540.
		return pWidth * 100 / 720 / 100 * Screen.width;
	}
	public static float getMHeight (float pHeight){
		return pHeight * 100 / 1280 / 100 * Screen.height;
	}
	public static float getRWidth(float pWidth){
		// Inverse of getMWidth: 540 on a 1080-wide screen maps back to 360, and the height pair
		// does the same with 1280 and Screen.height.
		return pWidth * 100 / Screen.width / 100 * 720;
	}
	public static float getRHeight(float pHeight){
		return pHeight * 100 / Screen.height / 100 * 1280;
	}
}
