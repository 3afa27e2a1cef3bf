/*
 * Wraps Unity Ads with a fallback to the AdMob interstitial. Awake stores the instance,
 * initializes Unity Ads with the inspector ID and test flag unless it is already initialized, and
 * starts a coroutine that logs how long initialization took. ShowAd and ShowRewardedAd show their
 * placement when it is ready and otherwise call AdmobScript.instance.ShowInterstital, which shows
 * nothing unless an interstitial has loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAdsHelper : MonoBehaviour
{
    public string UnityAdsID;
    public bool testmode;
    public static UnityAdsHelper instance;
    public string nonRewardedPlacementId = "video";
    public string rewardedPlacementId = "rewardedVideo";
    private void Awake()
    {
        instance = this;
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(UnityAdsID,testmode);
        }
        StartCoroutine(LogWhenUnityAdsIsInitialized());
    }
    public void ShowAd()
    {
        if (Advertisement.IsReady(nonRewardedPlacementId))
        {
             Advertisement.Show(nonRewardedPlacementId);
        }
        else
        {
            AdmobScript.instance.ShowInterstital();
        }
    }
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady(rewardedPlacementId))
        {
            // Only the rewarded placement gets a result callback, and HandleShowResult only logs
            // the outcome without granting any reward.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(rewardedPlacementId, options);
        }
        else
        {
            AdmobScript.instance.ShowInterstital();
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    private IEnumerator LogWhenUnityAdsIsInitialized()
    {
        // The coroutine checks every 0.1 s, so the logged time, formatted to one decimal (2.34 s
        // logs as "2.3"), can run up to 0.1 s past the real moment.
        float initStartTime = Time.time;

        // Keep checking if UnityAds is Initialized.
        do
        {
            // Wait at least a little bit between checks
            yield return new WaitForSeconds(0.1f);
        } while (!Advertisement.isInitialized);
        // Log when we are done Initializing!!!!
        Debug.Log(string.Format("Unity Ads was initialized in {0:F1} seconds.", Time.time - initStartTime));
    }
}
