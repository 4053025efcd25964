// Stands in for Google Mobile Ads (GoogleMobileAds.Api) and its GoogleMobileAdsDemoScript: no ad server here, so nothing is shown and each call is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    // The game's scripts import this namespace and call nothing in it.
    public class AdRequest { }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void RequestInterstitial() => Debug.Log("Admob: RequestInterstitial");

    public void ShowInterstitial() => Debug.Log("Admob: ShowInterstitial, nothing to show");
}
