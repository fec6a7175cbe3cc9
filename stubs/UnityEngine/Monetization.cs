// Stand-in for the ad service (UnityEngine.Monetization), not the service itself: nothing is
// fetched, and a shown ad is the log line "ad: PLACEMENT".
namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent { placementId = placementId };
    }

    public class PlacementContent
    {
        public string placementId;
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show() => Engine.Log("ad: " + placementId);
    }
}
