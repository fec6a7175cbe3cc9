using UnityEngine;
using UnityEngine.Monetization;

/// <summary>
/// Initialises Unity Ads for the chosen store and shows a plain video placement on request.
/// </summary>
public class AdController : MonoBehaviour {
    public enum Platform
    {
        Apple,
        Android
    }
    public Platform platform;
    private string storeId;
    private string appleStoreId = "APPLE_GAME_ID"; //put in your apple store id here
    private string androidStoreId = "ANDROID_GAME_ID"; //put in your google play store id here
    private string videoAd = "video";
    private string rewardedVideoAd = "rewardedVideo";
    private string banner_ad = "bannerAd";
    // Use this for initialization
    void Start () {
        //set the store id based on platform
        if(platform == Platform.Apple)
        {
            storeId = appleStoreId;
        }
        else 
        {
            storeId = androidStoreId;
        }
        Monetization.Initialize (storeId, true);
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Shows nothing when the "video" placement is not ready or its content is not a show-ad
	/// placement, so callers can call it at any time.
	/// </summary>
	public void fetchVideoAd () {
        if (Monetization.IsReady (videoAd)) {
			ShowAdPlacementContent ad = Monetization.GetPlacementContent (videoAd) as ShowAdPlacementContent;
			if (ad != null) {
				ad.Show ();
			}
		}
	}
}
