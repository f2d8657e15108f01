// Stand-ins for the ad services ADFURIKUN (AdfurikunUtility), GameFeat (GameFeatObserver) and
// Chartboost (Ad_CBWall): each call prints one line "ad: ..." and shows nothing.
using System;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	public enum AdSize
	{
		SIZE_SQUARE
	}

	[Serializable]
	public class BannerAd
	{
		public bool visible;
	}

	[Serializable]
	public class IconAd
	{
		public string androidAppID;
		public float posx;
		public float posy;
		public int theme;
	}

	public static AdfurikunUtility instance;

	public BannerAd[] bannerAd;
	public IconAd[] iconAd;

	void Awake()
	{
		instance = this;
	}

	public void showBannerAd(int index)
	{
		Debug.Log("ad: show banner " + index);
	}

	public void hideBannerAd(int index)
	{
		Debug.Log("ad: hide banner " + index);
	}

	public void addCustomSizeAd(string appID, float x, float y, AdSize size, int theme, bool show)
	{
		Debug.Log("ad: add icon " + appID + " at " + x + "," + y);
	}

	public void showCustomSizeAd(int index)
	{
		Debug.Log("ad: show icon " + index);
	}

	public void hideCustomSizeAd(int index)
	{
		Debug.Log("ad: hide icon " + index);
	}

	public void showWallAd(GameObject callback)
	{
		Debug.Log("ad: show wall");
	}

	public void showIntersAd(GameObject callback, int index)
	{
		Debug.Log("ad: show interstitial " + index);
	}
}

public class GameFeatObserver
{
	public static readonly GameFeatObserver Instance = new GameFeatObserver();

	public void loadPoupGF(int type)
	{
		Debug.Log("ad: GameFeat popup " + type);
	}
}

public class Ad_CBWall
{
	public static readonly Ad_CBWall Instance = new Ad_CBWall();

	public void ShowChart()
	{
		Debug.Log("ad: Chartboost wall");
	}
}
