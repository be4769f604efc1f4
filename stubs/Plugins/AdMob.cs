// Stand-in for the AdMob plug-in: unit ids and a banner that loads and shows at once. No ads are shown.
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
	public static readonly T instance = new T();
}

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
	public bool IsLoaded = true;
	public bool IsOnScreen = true;
	public bool ShowOnLoad = true;

	public void Hide()
	{
		IsOnScreen = false;
		Debug.Log("AdMob: banner hidden");
	}

	public void Show()
	{
		IsOnScreen = true;
		Debug.Log("AdMob: banner shown");
	}
}

public class AndroidAdMobController
{
	public bool IsInited;
	public string InterstisialUnitId = "";
	public string BannersUunitId = "";

	public void Init(string unitId)
	{
		InterstisialUnitId = BannersUunitId = unitId;
		IsInited = true;
	}

	public void SetInterstisialsUnitID(string unitId) { InterstisialUnitId = unitId; }
	public void SetBannersUnitID(string unitId) { BannersUunitId = unitId; }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		Debug.Log("AdMob: banner made and shown, unit " + BannersUunitId);
		return new GoogleMobileAdBanner();
	}
}
