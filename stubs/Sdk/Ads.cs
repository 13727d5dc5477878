// Stand-ins for the ad SDKs (not here, not rebuilt): Nend interstitial, Adfurikun banners (keeps which
// are shown), AppliPromotion wall, Adcrops (Binding), Metaps offer wall (points come only through its
// callback). Each logs what it was asked.
using System.Collections.Generic;
using UnityEngine;

namespace NendUnityPlugin.AD
{
  public class NendAdInterstitial
  {
    public static readonly NendAdInterstitial Instance = new NendAdInterstitial();
    public int shown;
    public void Load(string apiKey, string spotId) { Debug.Log("[Nend] Load interstitial"); }
    public void Show() { shown++; Debug.Log("[Nend] Show interstitial"); }
  }
}

public class AdfurikunUtility : MonoBehaviour
{
  public enum AdSize { ADF_320_50, ADF_300_250 }
  readonly List<string> ads = new List<string>();
  public readonly HashSet<int> shown = new HashSet<int>();

  // banners get their numbers in the order they are added; the flag says whether it shows at once
  void Add(string key, bool show)
  {
    if (ads.Contains(key)) return;
    ads.Add(key);
    Debug.Log("[Adfurikun] add banner " + (ads.Count - 1) + " " + key);
    if (show) showCustomSizeAd(ads.Count - 1);
  }
  public void addCustomCenter(string appId, bool show) { Add(appId + " center", show); }
  public void addCustomSizeAd(string appId, AdSize size, bool show) { Add(appId + " " + size, show); }

  public void showCustomSizeAd(int index)
  {
    if (index < ads.Count && shown.Add(index)) Debug.Log("[Adfurikun] show banner " + index);
  }
  public void hideCustomSizeAd(int index)
  {
    if (shown.Remove(index)) Debug.Log("[Adfurikun] hide banner " + index);
  }
}

public class APUnityPluginSetting
{
  public const string AndroidAppKey = "androidAppKey";
  public const string isClose = "isClose";
  public void setParam(string key, object value) { }
}

public static class APUnityPlugin
{
  public static void ShowAppliPromotionWall(APUnityPluginSetting setting) { Debug.Log("[AppliPromotion] wall ad opened"); }
}

public static class Binding
{
  public static void ChkAppListView() { Debug.Log("[Adcrops] app list opened"); }
}

public static class MetapsPluginAndroid
{
  public class Offer { }
  public delegate void RetrievePoints(int points, Offer offer);
  public delegate void FinalizeOfferOnError(Offer offer);
  public static event RetrievePoints retrievePoints;
  public static event FinalizeOfferOnError finalizeOfferOnError;

  public static int SdkModeProduction() { return 1; }
  public static void Initialize(string applicationId, bool debug, int mode) { Debug.Log("[Metaps] Initialize"); }
  public static bool IsInitializationFinished() { return true; }
  public static void RunInstallReport() { Debug.Log("[Metaps] install report"); }
  public static void LaunchOfferWall(string userId, string scenario) { Debug.Log("[Metaps] offer wall opened"); }
}
