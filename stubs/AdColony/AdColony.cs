// Plain stand-in for the AdColony ad service (not rebuilt): it remembers the zones configured, has a
// blank video ready for each and only logs that it was shown.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    static readonly HashSet<string> zones = new HashSet<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds) => zones.UnionWith(zoneIds);

    public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);

    public static void ShowVideoAd(string zoneId) => Debug.Log("AdColony stand-in: blank video ad shown for zone " + zoneId);

    public static string StatusForZone(string zoneId) => zones.Contains(zoneId) ? "active" : "unknown";
}
