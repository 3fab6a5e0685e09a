/*
 * Downloads a chain of plist-style text files at startup to fill CrossPromotion's static banner
 * and interstitial lists with games that CrossPromotion.IsAppInstalled reports as not installed.
 * Awake resets those lists, keeps the object across scenes and starts GetMainUrl, which saves the
 * banner and interstitial file addresses to PlayerPrefs. GetBannerUrl then collects banner
 * packages and image links, starts GetInterstitialUrl and requests a banner. GetInterstitialUrl
 * hands off to ReadAds and GetImage, which walk Game0, Game1 and so on, downloading one image per
 * kept game. Every file is parsed by manipulateXMLString into the shared plistDictionary, which
 * each step overwrites, so the steps must run in this order.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.IO;

public class GetSplashLink : MonoBehaviour
{
	public string mainPlistUrl;

	public static string sameAppCheck;
	public static GetSplashLink getSplashLink;

	/// <summary>
	/// Shared by the three file-fetching coroutines, each of which replaces it; GetImage uses its
	/// own local instead.
	/// </summary>
	WWW www;

	/// <summary>
	/// Position in the Game0..GameN-1 walk, read and advanced by both ReadAds and GetImage.
	/// </summary>
	int gameIndex;
	/// <summary>
	/// CPF, NOIG and NOBG name PlayerPrefs entries; the rest name keys in the downloaded files, and
	/// the image keys get the game index appended, as in PortIntImage0.
	/// </summary>
	public string CPF = "CPF";
	public string NOIG = "NumberOfInterstitialGamesVar";
	public string NOBG = "NumberOfBannerGamesVar";
	public string Repeat = "Repeat";
	public string IntCrossPromoFirst = "IntCrossPromoFirst";
	public string NumberOfGames = "NumberOfGames";
	public string PortIntImage = "PortIntImage";
	public string landIntImage = "landIntImage";
	public string BannerRefreshTime = "BannerRefreshTime";
	public string PortBannerImage = "PortBannerImage";
	public string landBannerImage = "landBannerImage";
	public string BannerLinks = "BannerLinks";
	public string InterstitialLinks = "InterstitialLinks";
	/// <summary>
	/// Holds the parse of whichever file was fetched last; ReadAds relies on it still holding the
	/// interstitial file.
	/// </summary>
	Dictionary<string, string> plistDictionary = new Dictionary<string, string>();

	void Awake()
	{
		// Yields 0 on the first run, when the key does not exist yet, and 1 on every later Awake.
		if (PlayerPrefs.HasKey("ShowRateUS"))
		{
			PlayerPrefs.SetInt("ShowRateUS", 1);
		}
		else
		{
			PlayerPrefs.SetInt("ShowRateUS", 0);
		}

		CrossPromotion.interstitialImages = new ArrayList();
		CrossPromotion.interstitialPackages = new ArrayList();
		CrossPromotion.bannerLinks = new ArrayList();
		CrossPromotion.bannerPackages = new ArrayList();
		DontDestroyOnLoad(this.gameObject);
		getSplashLink = this;

		StartCoroutine(GetMainUrl(mainPlistUrl));
	}

	IEnumerator GetMainUrl(string url)
	{

		www = new WWW(url);
		yield return www;

		// On failure the chain ends here, and neither banner nor interstitial lists get filled.
		if (string.IsNullOrEmpty(www.error))
		{

			plistDictionary = manipulateXMLString(www.text);
			Debug.Log("Interstial Custom Awake " + www.text);
			// The main file must contain both InterstitialLinks and BannerLinks; the indexer
			// throws KeyNotFoundException otherwise.
			PlayerPrefs.SetString("InterstitialLink", plistDictionary[InterstitialLinks]);
			Debug.Log("InterstitialLink: " + PlayerPrefs.GetString("InterstitialLink"));
			PlayerPrefs.SetString("BannerLink", plistDictionary[BannerLinks]);

			// Banners go first; GetBannerUrl starts the interstitial fetch when it is done.
			StartCoroutine(GetBannerUrl(PlayerPrefs.GetString("BannerLink")));
		}
		else
		{
			Debug.Log("Interstial" + www.error);
		}
	}
	#region Interstitial

	IEnumerator GetInterstitialUrl(string url)
	{

		www = new WWW(url);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			plistDictionary = manipulateXMLString(www.text);

			// IntCrossPromoFirst is optional, but Repeat and NumberOfGames below must be present.
			if (plistDictionary.ContainsKey(IntCrossPromoFirst))
			{
				PlayerPrefs.SetString(CPF, plistDictionary[IntCrossPromoFirst]);
			}
			else
				Debug.Log("Interstitial No Key");

			PlayerPrefs.SetString(Repeat, plistDictionary[Repeat]);
			PlayerPrefs.SetString(NOIG, plistDictionary[NumberOfGames]);

			gameIndex = 0;
			// int.Parse throws on a non-numeric NumberOfGames; with 0 or less, ReadAds is not
			// called and the count stays as parsed.
			CrossPromotion.totalInterstitialLinks = int.Parse(PlayerPrefs.GetString(NOIG));
			Debug.Log("**********Number of games instaled" + CrossPromotion.totalInterstitialLinks);
			if (CrossPromotion.totalInterstitialLinks > 0)
				ReadAds();
		}
		else
		{
			Debug.Log("Interstitial ERROR:" + www.error + "   " + url);
		}
	}

	void ReadAds()
	{
		Debug.Log("Reading Ads" + gameIndex);
		// Installed games are skipped by recursing at once; the first uninstalled one starts
		// GetImage, which resumes the walk when its download ends, so only one image downloads at
		// a time.
		if (CrossPromotion.IsAppInstalled(plistDictionary["Game" + gameIndex]) == false)
		{

			CrossPromotion.interstitialPackages.Add(plistDictionary["Game" + gameIndex]);

			//Downloading the ad Image
			if (Screen.orientation == ScreenOrientation.Portrait)
			{
				// Only ScreenOrientation.Portrait takes the portrait image; every other
				// orientation, upside-down portrait included, takes the landscape one.
				StartCoroutine(GetImage(plistDictionary[PortIntImage + gameIndex]));
			}
			else
			{
				StartCoroutine(GetImage(plistDictionary[landIntImage + gameIndex]));
			}
		}
		else
		{
			gameIndex++;
			if (gameIndex < CrossPromotion.totalInterstitialLinks)
			{
				ReadAds();
			}
			else
			{
				// The walk ended on an installed game, so the total becomes the number of images
				// actually collected.
				CrossPromotion.totalInterstitialLinks = CrossPromotion.interstitialImages.Count;
				Debug.Log("Problem is here " + CrossPromotion.totalInterstitialLinks + "       " + CrossPromotion.interstitialImages.Count);
			}
		}

	}

	/// <summary>
	/// LoadImageIntoTexture resizes the 1x1 placeholder to the downloaded size. Only the first
	/// image added triggers RequestInterstitial. A failed download adds no image and drops the
	/// package ReadAds added for it, so both lists stay parallel.
	/// </summary>
	IEnumerator GetImage(string url)
	{
		Debug.Log("GetImage Called");
		Texture2D texture = new Texture2D(1, 1);
		WWW www = new WWW(url);
		yield return www;
		www.LoadImageIntoTexture(texture);

		Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		if (string.IsNullOrEmpty(www.error))
		{
			CrossPromotion.interstitialImages.Add(image);
			if (CrossPromotion.interstitialImages.Count == 1)
			{

				CrossPromotion.cp.RequestInterstitial();

			}
		}
		else
			CrossPromotion.interstitialPackages.RemoveAt(CrossPromotion.interstitialPackages.Count - 1);

		Debug.Log("Downloading Image");
		gameIndex++;
		if (gameIndex < CrossPromotion.totalInterstitialLinks)
		{
			ReadAds();
		}
		else
		{
			// Example: NumberOfGames 3 with Game1 installed downloads images for Game0 and Game2
			// and leaves the total at 2 when both succeed.
			CrossPromotion.totalInterstitialLinks = CrossPromotion.interstitialImages.Count;
			Debug.Log("Problem is here " + CrossPromotion.totalInterstitialLinks + "       " + CrossPromotion.interstitialImages.Count);

		}

	}

	#endregion
	IEnumerator GetBannerUrl(string url)
	{

		www = new WWW(url);
		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			plistDictionary = manipulateXMLString(www.text);
			Debug.Log("BannerFile: " + www.text);
			// The banner file must hold NumberOfGames, BannerRefreshTime and, for each index, a
			// GameN key plus its image key.
			PlayerPrefs.SetString(NOBG, plistDictionary[NumberOfGames]);
			PlayerPrefs.SetString(BannerRefreshTime, plistDictionary[BannerRefreshTime]);
			CrossPromotion.totalBannerLinks = int.Parse(PlayerPrefs.GetString(NOBG));
			Debug.Log("Before" + CrossPromotion.totalBannerLinks);
			for (int i = 0; i < CrossPromotion.totalBannerLinks; i++)
			{
				// Package and image link are added together, so the two banner lists share
				// indices.
				if (CrossPromotion.IsAppInstalled(plistDictionary["Game" + i]) == false)
				{
					CrossPromotion.bannerPackages.Add(plistDictionary["Game" + i]);
					if (Screen.orientation == ScreenOrientation.Portrait)
					{
						CrossPromotion.bannerLinks.Add(plistDictionary[PortBannerImage + i]);
					}
					else
					{
						CrossPromotion.bannerLinks.Add(plistDictionary[landBannerImage + i]);
					}
				}
			}
			Debug.Log("After" + CrossPromotion.totalBannerLinks);
			// The total becomes the number kept, e.g. four listed games with one installed gives
			// 3.
			CrossPromotion.totalBannerLinks = CrossPromotion.bannerLinks.Count;
		}

		// Runs even when the banner fetch failed, using the address saved by GetMainUrl.
		StartCoroutine(GetInterstitialUrl(PlayerPrefs.GetString("InterstitialLink")));

		// Called on CrossPromotion.cp whether or not any banner was kept.
		CrossPromotion.cp.RequestBanner();
	}



	/// <summary>
	/// Splits the text on the opening key, string and integer tags and collects keys and values in
	/// document order; only values written as string or integer are collected.
	/// </summary>
	Dictionary<string, string> manipulateXMLString(string xmlFile)
	{
		List<string> key = new List<string>();
		List<string> value = new List<string>();
		Dictionary<string, string> result = new Dictionary<string, string>();

		// For "<key>Repeat</key><integer>2</integer></dict>" the pieces are "Repeat</key>" and
		// "2</integer></dict>", giving key Repeat and value 2.
		string[] array = xmlFile.Split(new string[]{
			"<key>",
			"<string>",
			"<integer>"
		}, System.StringSplitOptions.None);

		
		foreach (string line in array)
		{

			if (line.Contains("</key>"))
			{
				key.Add(line.Replace("</key>", string.Empty).Trim());
			}

			if (line.Contains("</string>"))
			{
				if (line.Contains("</dict>"))
				{
					// The last value carries the closing dict tag, so it is cut at the first "</";
					// an empty value there (index 0) is not added.
					int index = line.IndexOf("</");
					if (index > 0)
					{
						value.Add(line.Substring(0, index).Trim());

					}
				}
				else
				{
					value.Add(line.Replace("</string>", string.Empty).Trim());

				}
			}
			else
			{

				if (line.Contains("</integer>"))
				{
					if (line.Contains("</dict>"))
					{
						int index = line.IndexOf("</");
						if (index > 0)
						{
							value.Add(line.Substring(0, index).Trim());

						}
					}
					else
					{
						value.Add(line.Replace("</integer>", string.Empty).Trim());

					}
				}

			}
		}

		// Keys pair with values by position, so the two counts must match; a repeated key makes
		// Dictionary.Add throw ArgumentException.
		for (int i = 0; i < key.Count; i++)
		{
			result.Add(key[i], value[i]);
		}

		
		return result;
	}

}
