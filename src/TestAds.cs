/*
 * Test hooks that forward button presses to AdmobScript and UnityAdsHelper; Banner moves through
 * all six banner positions, one per call.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class TestAds : MonoBehaviour
{
    int count;

    public void Intertestial()
    {
        AdmobScript.instance.ShowInterstital();
    }
    public void Video()
    {
        AdmobScript.instance.ShowVideo();
    }

    public void Banner()
    {
        // count%6 picks the position: calls 1 to 6 give TopLeft, Top, TopRight, Bottom, BottomLeft
        // and BottomRight, and the seventh call wraps back to TopLeft; ShowBanner destroys a
        // banner that is showing before it requests the new one.
        switch (count%6)
        {
            case 0:
                AdmobScript.instance.ShowBanner(AdPosition.TopLeft);
                break;
            case 1:
                AdmobScript.instance.ShowBanner(AdPosition.Top);
                break;
            case 2:
                AdmobScript.instance.ShowBanner(AdPosition.TopRight);
                break;
            case 3:
                AdmobScript.instance.ShowBanner(AdPosition.Bottom);
                break;
            case 4:
                AdmobScript.instance.ShowBanner(AdPosition.BottomLeft);
                break;
            case 5:
                AdmobScript.instance.ShowBanner(AdPosition.BottomRight);
                break;
            default:
                break;
        }
        count++;
    }

    public void Hide()
    {
        AdmobScript.instance.HideBannerView();
    }

    public void unityads()
    {
        // Falls back to the AdMob interstitial when the Unity Ads placement isn't ready.
        UnityAdsHelper.instance.ShowAd();
    }
}
