// A plain stand-in for the three ad networks' behaviours (Unity Ads, AppLovin, Chartboost) on the
// level's ad objects: no ad service is rebuilt; each reports the ad shown on standard output.
using UnityEngine;

public class UnityAdsPlay : MonoBehaviour
{
	public void ShowAd() => Engine.Report("ad Unity Ads");
}

public class Applovin_example : MonoBehaviour
{
	public void showAddFullScreen() => Engine.Report("ad AppLovin");
}

public class ChartBoostC : MonoBehaviour
{
	public void ShowCharboostAd() => Engine.Report("ad Chartboost");
}
