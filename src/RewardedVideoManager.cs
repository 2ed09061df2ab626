/*
 * Offers a watch-video button when a Google or Unity rewarded video is ready, plays the Google one
 * first, and shows a coin reward message. Update polls readiness while isShowWatchVideo is set,
 * and ShowButtonDelay then reveals the button. Pressing it hides the button and stops polling.
 * When an ad closes, both ad managers call VideoAdClosed; Delay hides the message after 3 s and
 * resumes polling except on the result screen.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class RewardedVideoManager : MonoBehaviour {

    public static RewardedVideoManager RewardedVideoRef;
    public GameObject WatchVideoButton, MoneyTextObj;
    private bool isPlayed = false, isShowWatchVideo = true;

    void Awake() {
        // Each new instance overwrites the static reference that both ad managers call back
        // through.
        RewardedVideoRef = this;
    }

    // Use this for initialization
    void Start () {
        // Both stay hidden until an ad is ready or a reward is paid.
        WatchVideoButton.SetActive(false);
        MoneyTextObj.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        if (isShowWatchVideo && Advertisment.AdvertismentManagerRef != null) {
            if (Advertisment.AdvertismentManagerRef.isRewardedAdLoaded() || UnityAdsManager.UnityAdsManagerRef.isRewardedVideoAvailable()) {
                if (!WatchVideoButton.activeSelf) {
                    // On the result screen the button appears after 2.3 s; elsewhere it appears
                    // with no extra wait. One wait runs at a time.
                    isShowWatchVideo = false;
                    if (Singleton.SingletonRef.CurrentScene == Constants.ResultScreen)
                    {
                        StartCoroutine(ShowButtonDelay(2.3f));
                    }
                    else {
                        StartCoroutine(ShowButtonDelay(0));
                    }
                }
            }
        }
	}

    public void WatchVideoButtonPressed() {
        // Google rewarded video takes priority; Unity is used only when Google has none loaded.
        if (Advertisment.AdvertismentManagerRef.isRewardedAdLoaded()) {
            Advertisment.AdvertismentManagerRef.ShowRewardedAds();
        }
        else if (UnityAdsManager.UnityAdsManagerRef.isRewardedVideoAvailable()) {
            UnityAdsManager.UnityAdsManagerRef.ShowRewardedVideos();
        }
         
        WatchVideoButton.SetActive(false);
        // Polling stays off until Delay turns it back on after the ad closes.
        isShowWatchVideo = false;
    }

    IEnumerator Delay(float time_)
    {
        yield return new WaitForSeconds(time_);

        MoneyTextObj.SetActive(false);

        // On the result screen the button is not re-enabled here.
        if (Singleton.SingletonRef.CurrentScene != Constants.ResultScreen) {
            isShowWatchVideo = true;
        }
    }
    IEnumerator ShowButtonDelay(float time_)
    {
        yield return new WaitForSeconds(time_);

        WatchVideoButton.SetActive(true);
        // Polling resumes, but the activeSelf check keeps another wait from starting while the
        // button is visible.
        isShowWatchVideo = true;
    }

    public void RewardCurrency() {
        int money = GetAdCurrency();
        MoneyTextObj.GetComponent<Text>().text = "Congratulations!! \n Coins Rewarded : " + money;
        // The fixed 200-coin amount is added through MenuManager and shown in the message.
        MenuManager.MenuMangerRef.UpdateCoinValue(money);

        MoneyTextObj.SetActive(true);
    }

    public int GetAdCurrency() {
        return 200;
    }

    public void VideoAdClosed() {
        StartCoroutine(Delay(3.0f));
    }
}
