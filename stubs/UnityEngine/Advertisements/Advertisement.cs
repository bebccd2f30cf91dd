// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service, not the service: ready once
// initialised; Show prints.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string gameId;

        public static void Initialize(string gameId) => Advertisement.gameId = gameId;

        public static bool IsReady() => gameId != null;

        public static void Show() => Console.WriteLine("[ad] Unity Ads video (" + gameId + ")");
    }
}
