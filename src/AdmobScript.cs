using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Persistent singleton that owns the AdMob banner, interstitial and rewarded video objects. Other
/// scripts reach it through instance.
/// </summary>
public class AdmobScript : MonoBehaviour
{
    [Header("-----ANDROID IDS-----")]
    public string admobAndroidBannerID;
    public string admobAndroidIntertestialID;
    public string m_androidAdmobRewardedAdID;

    [Header("-----IOS IDS-----")]
    public string admobIOSBannerID;
    public string admobIOSIntertestialID;

    public static AdmobScript instance;
    BannerView bannerView;
    InterstitialAd interstitialAd;
    RewardBasedVideoAd rewardBasedVideo;
    bool isBannerLoaded;
    bool rewardBasedEventHandlersSet;

    void Awake()
    {
        // The first instance survives scene loads. Any later copy destroys its own GameObject, so
        // only one set of ad objects and event subscriptions is kept.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// RequestIntestitial destroys any previous interstitial first, so enabling this component
    /// again replaces the old ad instead of stacking a second one.
    /// </summary>
    void OnEnable()
    {
        RequestIntestitial();
    }
    /// <summary>
    /// Start runs after OnEnable. The rewarded request must come first because it assigns
    /// rewardBasedVideo, which the next call subscribes to. Swapping the two calls would
    /// dereference a null field.
    /// </summary>
    void Start()
    {
        RequestRewaredVideo();
        AdmobVideoAdEventsOnEnable();
    }

    //Interstitial Ad Events On Enable
    void InterstitialAdEventsOnEnable()
    {
        // Called for every new InterstitialAd. Handlers attach to that object only, so each
        // replacement needs its own subscription.
        interstitialAd.OnAdLoaded += IntertstitialAdHandleOnAdLoaded;
        interstitialAd.OnAdFailedToLoad += IntertstitialAdHandleOnAdFailedToLoad;
        interstitialAd.OnAdOpening += IntertstitialAdHandleOnAdOpened;
        interstitialAd.OnAdClosed += IntertstitialAdHandleOnAdClosed;
        interstitialAd.OnAdLeavingApplication += IntertstitialAdHandleOnAdLeavingApplication;
    }

    //Admob Video Ad Events On Enable
    void AdmobVideoAdEventsOnEnable()
    {
        // RewardBasedVideoAd.Instance is shared, and RequestRewaredVideo runs again after every
        // close. The flag keeps the handlers from being added more than once.
        if (!rewardBasedEventHandlersSet)
        {
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedEventHandlersSet = true;
        }
    }

    //Banner Ad Events On Enable
    void BannerAdEventsOnEnable()
    {
        // Each banner request builds a new BannerView, so handlers are attached to the fresh
        // object every time.
        bannerView.OnAdLoaded += BannerViewHandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += BannerViewHandleOnAdFailedToLoad;
        bannerView.OnAdOpening += BannerViewHandleOnAdOpened;
        bannerView.OnAdClosed += BannerViewHandleOnAdClosed;
        bannerView.OnAdLeavingApplication += BannerViewHandleOnAdLeavingApplication;
    }

    /// <summary>
    /// Only the current banner and interstitial are unsubscribed. Rewarded handlers stay on the
    /// shared instance, which matches the flag that stops them being re-added.
    /// </summary>
    void OnDisable()
    {
        //unregister Banner Events
        if (bannerView != null)
        {
            bannerView.OnAdLoaded -= BannerViewHandleOnAdLoaded;
            bannerView.OnAdFailedToLoad -= BannerViewHandleOnAdFailedToLoad;
            bannerView.OnAdOpening -= BannerViewHandleOnAdOpened;
            bannerView.OnAdClosed -= BannerViewHandleOnAdClosed;
            bannerView.OnAdLeavingApplication -= BannerViewHandleOnAdLeavingApplication;
        }

        //unregister Intertistial Events
        interstitialAd.OnAdLoaded -= IntertstitialAdHandleOnAdLoaded;
        interstitialAd.OnAdFailedToLoad -= IntertstitialAdHandleOnAdFailedToLoad;
        interstitialAd.OnAdOpening -= IntertstitialAdHandleOnAdOpened;
        interstitialAd.OnAdClosed -= IntertstitialAdHandleOnAdClosed;
        interstitialAd.OnAdLeavingApplication -= IntertstitialAdHandleOnAdLeavingApplication;
    }

    #region"Request Ads"
    //show Banner AD to Top left of the screen
    public void RequestBannerAdTL()
    {
        // The Android banner ID is used for every platform here.
        string adUnitId = admobAndroidBannerID;
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.TopLeft);

        //Banner Ev
        BannerAdEventsOnEnable();

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

        // The flag is set as soon as the load is requested, not when OnAdLoaded fires. ShowBanner
        // reads it to decide whether a BannerView exists to destroy.
        isBannerLoaded = true;
        bannerView.Show();
    }
    //show Banner AD to Top Right  of the screen
    public void RequestBannerAdTR()
    {
        // Same sequence as RequestBannerAdTL, only the AdPosition differs.
        string adUnitId = admobAndroidBannerID;
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.TopRight);

        //Banner Ev
        BannerAdEventsOnEnable();

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

        isBannerLoaded = true;
        bannerView.Show();
    }
    //show Banner AD to Top Center  of the screen
    public void RequestBannerAdTC()
    {
        // Same sequence as RequestBannerAdTL, only the AdPosition differs.
        string adUnitId = admobAndroidBannerID;
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        //Banner Ev
        BannerAdEventsOnEnable();

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

        isBannerLoaded = true;
        bannerView.Show();
    }

    //show Banner AD to Bottom left  of the screen
    public void RequestBannerAdBL()
    {
        // Same sequence as RequestBannerAdTL, only the AdPosition differs.
        string adUnitId = admobAndroidBannerID;
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.BottomLeft);

        //Banner Ev
        BannerAdEventsOnEnable();

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

        isBannerLoaded = true;
        bannerView.Show();
    }
    //show Banner AD to Bottom Right  of the screen
    public void RequestBannerAdBR()
    {
        // Same sequence as RequestBannerAdTL, only the AdPosition differs.
        string adUnitId = admobAndroidBannerID;
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.BottomRight);

        //Banner Ev
        BannerAdEventsOnEnable();

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

        isBannerLoaded = true;
        bannerView.Show();
    }
    //show Banner AD to Bottom Center  of the screen
    public void RequestBannerAdBC()
    {
        // Same sequence as RequestBannerAdTL, only the AdPosition differs.
        string adUnitId = admobAndroidBannerID;
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        //Banner Ev
        BannerAdEventsOnEnable();

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

        isBannerLoaded = true;
        bannerView.Show();
    }

    //Load Intertestical AD 
    public void RequestIntestitial()
    {
        string adUnitId = admobAndroidIntertestialID;

        // The old interstitial is destroyed before the field is replaced, so no reference to it is
        // kept afterwards.
        if (interstitialAd != null)
            interstitialAd.Destroy();
        // Initialize an InterstitialAd.
        interstitialAd = new InterstitialAd(adUnitId);

        //intertistitial Ev
        InterstitialAdEventsOnEnable();

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitialAd.LoadAd(request);
    }

    //Load Rewared Video AD
    public void RequestRewaredVideo()
    {
        // The Android rewarded ID is used for every platform here.
        string adUnitId = m_androidAdmobRewardedAdID;

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);
        // A new polling coroutine starts on every call. It only logs the load time and does not
        // gate ShowVideo. If the video never loads, it keeps polling every 0.1 s.
        StartCoroutine(RequestVideo());
    }
    #endregion
    /// <summary>
    /// Show ad according to the enum input that has all 6 banner positions in it.
    /// it destroys the already shown banner if any
    /// </summary>
    /// <param name="e"></param>
    public void ShowBanner(AdPosition e)
    {
        // Destroying first keeps at most one BannerView on screen. Destroybanner clears
        // isBannerLoaded, so the check below always passes.
        if (isBannerLoaded)
        {
            Destroybanner();
        }
        if (!isBannerLoaded)
        {
            switch (e)
            {
                case AdPosition.Top:
                    RequestBannerAdTC();
                    break;
                case AdPosition.TopLeft:
                    RequestBannerAdTL();
                    break;
                case AdPosition.TopRight:
                    RequestBannerAdTR();
                    break;

                case AdPosition.Bottom:
                    RequestBannerAdBC();
                    break;
                case AdPosition.BottomLeft:
                    RequestBannerAdBL();
                    break;
                case AdPosition.BottomRight:
                    RequestBannerAdBR();
                    break;

                // Any other AdPosition value leaves no banner on screen.
                default:
                    break;
            }
        } 
    }
    /// <summary>
    /// Polls every 0.1 s, and the log rounds to one decimal. For example, a load seen at 2.34 s
    /// logs "2.3".
    /// </summary>
    private IEnumerator RequestVideo()
    {
        float initTime = Time.time;

        // Keep checking if the Video is Ready!
        do
        {
            // Wait at least a little bit between checks
            yield return new WaitForSeconds(0.1f);
        } while (!rewardBasedVideo.IsLoaded());

        // Log when Video is done Loading!!
        Debug.Log(string.Format(" Admob Rewarded Video was Initailized in {0:F1} Seconds", Time.time - initTime));
    }

    //Hide Banner
    public void HideBannerView()
    {
        // The BannerView object is kept but the flag is cleared. The next ShowBanner then creates
        // a new view without destroying this hidden one.
        bannerView.Hide();
        isBannerLoaded = false;
    }

    //Destory the Banner View
    public void Destroybanner()
    {
        bannerView.Destroy();
        isBannerLoaded = false;
    }

    //"Show Intertestical Ad!
    public void ShowInterstital()
    {
        // When the ad is not loaded, nothing happens. A new interstitial is requested only when
        // the current one closes.
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
    }
    //Show Video Ad
    public void ShowVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            // Removing before adding leaves exactly one subscription, whether or not the handler
            // was already attached.
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.Show();
        }
        else
        {
            // Falls back to Unity Ads, which itself falls back to the AdMob interstitial, and asks
            // AdMob for a new rewarded video.
            UnityAdsHelper.instance.ShowAd();
            RequestRewaredVideo();
        }
    }

    #region Banner callback handlers
    public void BannerViewHandleOnAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "BannerViewHandleOnAdLoaded() was fired");
    }

    public void BannerViewHandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Interstitial Failed to load: " + args.Message);
    }

    public void BannerViewHandleOnAdOpened(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "BannerViewHandleOnAdOpened() was fired");
    }

    public void BannerViewHandleOnAdClosed(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "BannerViewHandleOnAdClosed() was fired");
    }

    public void BannerViewHandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "BannerViewHandleOnAdLeavingApplication() was fired");
    }
    #endregion

    #region "Intertistical Ad Callback Handlers"
    public void IntertstitialAdHandleOnAdLoaded(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "IntertstitialAdHandleOnAdLoaded() was fired");
    }

    public void IntertstitialAdHandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Interstitial Failed to load: " + args.Message);
    }

    public void IntertstitialAdHandleOnAdOpened(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "IntertstitialAdHandleOnAdOpened() was fired");
    }

    public void IntertstitialAdHandleOnAdClosed(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "IntertstitialAdHandleOnAdClosed was fired");
        // A shown interstitial is not reused, so a fresh one is requested as soon as it closes.
        RequestIntestitial();
    }

    public void IntertstitialAdHandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "IntertstitialAdHandleOnAdLeavingApplication() was fired");
    }
    #endregion

    #region"Handling admob rewarded video Events"
    /// <summary>
    /// This handler only logs the reward; nothing is granted here.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("User rewarded with: " + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "HandleRewardBasedVideoFailedToLoad Was Fires");
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "HandleRewardBasedVideoLoaded Was Fires");
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "HandleRewardBasedVideoStarted Was Fires");
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        Debug.Log(this.GetType().ToString() + "HandleRewardBasedVideoOpened Was Fires");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        Debug.Log("Rewarded Ad was successfully Shown");
        // Reloading right after close lets the next ShowVideo find a loaded video.
        RequestRewaredVideo();
        Debug.Log(this.GetType().ToString() + "HandleRewardBasedVideoClosed Was Fires");
    }
    #endregion

}
