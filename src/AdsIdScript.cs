/*
 * Holds static ad unit ID strings for Android and iOS banner, interstitial and rewarded ads,
 * readable through the class name without an instance.
 */
using UnityEngine;

public class AdsIdScript : MonoBehaviour
{
    //online ads
    public static string m_androidAdmobBannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public static string m_androidAdmobInterstitalId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
    public static string m_androidAdmobRewardedAdID = "";

    public static string m_IOSAdmobBannerId = "";
    public static string m_IOSAdmobInterstitalId ="";
    public static string m_IOSAdmobRewardedAdID = "";
}
