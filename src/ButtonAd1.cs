/*
 * Shows an AdMob interstitial on even clicks and a StartApp ad on odd ones, using the PlayerPrefs
 * key "a" that ButtonAd also uses. Because both classes share this key, clicks on either button
 * change which network the other uses next. Start must run before TaskOnClick, because it creates
 * the interstitial that AdmobinterAd reads.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class ButtonAd1 : MonoBehaviour
{
    private InterstitialAd interstitial;
    bool isLoaded;
    private int i;
    private void Start()
    {
        i = PlayerPrefs.GetInt("a");
        StartApp.StartAppWrapper.init();
        RequestInterstitial();
        StartApp.StartAppWrapper.loadAd();
    }

    public void TaskOnClick()
    {
        // A stored count of 4 goes to AdMob and becomes 5, so the next click uses StartApp.
        if (i % 2 == 0)
        {
            AdmobinterAd();
            PlayerPrefs.SetInt("a", PlayerPrefs.GetInt("a") + 1);
            i = PlayerPrefs.GetInt("a");
            Debug.Log(i);
        }
        else
        {
            FBad();
            i++;
            PlayerPrefs.SetInt("a", PlayerPrefs.GetInt("a") + 1);
            i = PlayerPrefs.GetInt("a");
            Debug.Log(i);
        }

        Debug.Log("You have clicked the button!");
    }

    public void FBad()
    {
        StartApp.StartAppWrapper.showAd();
    }
    public void AdmobinterAd()
    {
        // While the ad is still loading, the click shows nothing and only moves the counter on.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            // Each shown interstitial is replaced by a newly requested one.
            RequestInterstitial();
            Debug.Log("SHOW AD XXX");

        }
    }
    private void RequestInterstitial()
    {

        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);

    }
}
