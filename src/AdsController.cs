using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Scene-level forwarder for UI buttons. instance is reassigned on every Awake with no duplicate
/// check, so the last one awake wins.
/// </summary>
public class AdsController : MonoBehaviour
{
    public static AdsController instance;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // AdmobScript.instance must already exist, so an AdmobScript has to be awake before this
        // Start runs.
        AdmobScript.instance.RequestRewaredVideo();
    }

    public void ShowIntertestial()
    {
        AdmobScript.instance.ShowInterstital();
    }

    //show Banner AD to Top left of the screen
    public void ShowBannerTL()
    {
        AdmobScript.instance.ShowBanner(AdPosition.TopLeft);
    }
    //show Banner AD to Top Center  of the screen
    public void ShowBannerTC()
    {
        AdmobScript.instance.ShowBanner(AdPosition.Top);
    }
    //show Banner AD to Top Right  of the screen
    public void ShowBannerTR()
    {
        AdmobScript.instance.ShowBanner(AdPosition.TopRight);
    }

    //show Banner AD to Bottom Center  of the screen
    public void ShowBannerBC()
    {
        AdmobScript.instance.ShowBanner(AdPosition.Bottom);
    }
    //show Banner AD to Bottom left  of the screen
    public void ShowBannerBT()
    {
        // Despite the BT name, this shows the banner at bottom-left.
        AdmobScript.instance.ShowBanner(AdPosition.BottomLeft);
    }
    //show Banner AD to Bottom Right  of the screen
    public void ShowBannerBR()
    {
        AdmobScript.instance.ShowBanner(AdPosition.BottomRight);
    }

    public void ShowVideoAdmob()
    {
        AdmobScript.instance.ShowVideo();
    }
}
