using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

    public static UnityAdsManager UnityAdsManagerRef = null;
    public static bool isShowAdRequired = false;
   
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);

        // Only the first instance becomes the shared reference and survives scene loads; a later
        // one is destroyed.
        if (UnityAdsManagerRef == null)
        {
            UnityAdsManagerRef = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

	public void ShowIntertialAds()
	{
		StartCoroutine(ShowAdWhenReady());
	}
	System.Collections.IEnumerator ShowAdWhenReady()
	{
		// Polls once per frame until an ad is ready. In the gameplay scene it then ends without
		// showing anything.
		while (!Advertisement.isReady())
			yield return null;
        if (Singleton.SingletonRef.CurrentScene != Constants.GameplayScreen) {
            Advertisement.Show();
        }
    }

    public bool isAdsShowing() {
        return Advertisement.isShowing;
    }

    public void ShowRewardedVideos()
    {
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;

		// If the zone is not ready, nothing is shown and no callback runs.
		if (Advertisement.IsReady("rewardedVideoZone"))
		{
			Advertisement.Show ("rewardedVideoZone",options);
		}
    }
	void HandleShowResult(ShowResult result)
	{
		// Finished grants coins, then closes. Skipped and Failed only close.
		if (result == ShowResult.Finished) {
			if (RewardedVideoManager.RewardedVideoRef != null) {
				RewardedVideoManager.RewardedVideoRef.RewardCurrency ();
                RewardedVideoManager.RewardedVideoRef.VideoAdClosed();
            }
		} else if (result == ShowResult.Skipped) {

            if (RewardedVideoManager.RewardedVideoRef != null)
            {
                RewardedVideoManager.RewardedVideoRef.VideoAdClosed();
            }
        } else if (result == ShowResult.Failed) {
            if (RewardedVideoManager.RewardedVideoRef != null)
            {
                RewardedVideoManager.RewardedVideoRef.VideoAdClosed();
            }
		}
	}

    public bool isRewardedVideoAvailable() {
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            return true;
        }
        return false;
    }
}
