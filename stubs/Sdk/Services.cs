// Stand-ins for the phone SDK services (not here, not rebuilt): GrowthPush (push), AppC Cloud (store and
// item counts; its billing answers unpaid), Google Analytics, Lobi rankings, SocialConnector (posts).
// Each logs what it was asked and keeps what the game hands it.
using System.Collections.Generic;
using UnityEngine;

public static class GrowthPush
{
  public enum Environment { Sandbox, Production }
  public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId)
  {
    Debug.Log("[GrowthPush] Initialize " + applicationId + " " + environment);
  }
  public static void TrackEvent(string name) { Debug.Log("[GrowthPush] TrackEvent " + name); }
  public static void SetTag(string name) { Debug.Log("[GrowthPush] SetTag " + name); }
  public static void SetDeviceTags() { }
  public static void ClearBadge() { }
}

public class AppCCloud
{
  public enum API { VIP }
  public readonly PurchaseApi Purchase = new PurchaseApi();

  public AppCCloud SetMK_iOS(string mediaKey) { return this; }
  public AppCCloud On(API api) { return this; }
  public AppCCloud Start() { Debug.Log("[AppCCloud] Start"); return this; }

  public class PurchaseApi
  {
    // the store's item counts; nothing is ever bought here
    internal static readonly Dictionary<string, int> counts = new Dictionary<string, int>();
    public void SetItemCount(string itemId, int count) { counts[itemId] = count; }
    public void AddItemCount(string itemId, int count) { counts[itemId] = GetItemCount(itemId) + count; }
    public int GetItemCount(string itemId) { return counts.TryGetValue(itemId, out var c) ? c : 0; }
    public void OpenPurchaseView() { Debug.Log("[AppCCloud] purchase view opened (no billing here: nothing is bought)"); }
  }
}

public class GAEvent
{
  public readonly string text;
  public GAEvent(string category, string action) { text = "event " + category + "/" + action; }
}

public class GALevel
{
  public readonly string text;
  public GALevel(string name) { text = "level " + name; }
}

public class GoogleAnalytics
{
  public static readonly GoogleAnalytics instance = new GoogleAnalytics();
  public readonly List<string> hits = new List<string>();
  public void Add(GAEvent hit) { hits.Add(hit.text); }
  public void Add(GALevel hit) { hits.Add(hit.text); }
  public void Dispatch() { Debug.Log("[GoogleAnalytics] " + hits[hits.Count - 1]); }
}

namespace Kayac.Lobi.SDK
{
  public static class LobiCoreBridge
  {
    /// <summary>
    /// Always true in this stub, whereas the real bridge reports whether the Lobi SDK has finished
    /// setting up.
    /// </summary>
    public static bool IsReady() { return true; }
  }

  public static class LobiRankingAPIBridge
  {
    public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    /// <summary>
    /// The callback object and method are ignored here, so no result is ever sent back, unlike the
    /// real SDK.
    /// </summary>
    public static void SendRanking(string gameObjectName, string callbackMethodName, string rankingId, long score)
    {
      scores[rankingId] = score;
      Debug.Log("[Lobi] SendRanking " + rankingId + " " + score);
    }
  }

  public static class LobiRankingBridge
  {
    public static void PresentRanking() { Debug.Log("[Lobi] PresentRanking"); }
  }
}

public static class SocialConnector
{
  public enum ServiceType { Twitter, Facebook }
  public static void PostMessage(ServiceType type, string message, string url, string imagePath)
  {
    Debug.Log("[SocialConnector] " + type + " post: " + message.Replace("\n", " ") + " image: " + imagePath);
  }
}
