// Stand-in for the Unity engine's Application (engine not rebuilt): reachability from UNITY_OFFLINE until the start sets it, OpenURL printed, Quit ends the loop.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static NetworkReachability internetReachability = Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1"
            ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => EngineLoop.Device("url opened: " + url);
        public static void Quit() => EngineLoop.QuitRequested = true;

        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            EngineLoop.Post(() => delegateMethod("00000000-0000-0000-0000-000000000000", true, ""));
            return true;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
