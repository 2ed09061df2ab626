/*
 * Runs the Google Mobile Ads banner, interstitial and rewarded video as one persistent instance
 * that other scripts reach through the static reference. Start initializes the SDK, loads an
 * interstitial and a rewarded video, and attaches the rewarded handlers. A closed interstitial is
 * replaced by a freshly loaded one. Rewarded reloads are driven by the Update timer: 2 s after a
 * close, or 25 s after a failed load while failures stay below the limit. Reward and close events
 * are forwarded to RewardedVideoManager.RewardedVideoRef when one exists.
 */
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class Advertisment : MonoBehaviour {

    public static Advertisment AdvertismentManagerRef;

	private BannerView bannerView;
	private InterstitialAd interstitial;

    private bool isGarageAdShown = false, isModeSelectionAdShown = false, isBannerShown = false, isFirstScreenAdShown = false;

    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// FetchTime is the wait before the next rewarded request, set to 2 by a close and 25 by a
    /// failure; NextAdFetchTimer counts up toward it in Update.
    /// </summary>
    private int TokenNumber = 1;
    private float FetchTime = 25f;
    private float NextAdFetchTimer = 0f;
	private bool isRewardedAdFailedTimerRunning = false;
    private string Rewarded_adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
    /// <summary>
    /// Failed rewarded loads since the last show; the tenth failure makes the count 10, 10 &lt; 10
    /// is false, so no further retry is scheduled.
    /// </summary>
    private int RewardedAdsFailedCount = 0, ADsMaxFailedCountLimit = 10;
    public static int NextAdShownScreenID = 2;
    private bool isShownad = false;
    /// <summary>
    /// Kept as a field so InterstitialFailedToLoad can reload with the same request.
    /// </summary>
    AdRequest request;
    private string messageText = "nothing";

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);

        // Only the first instance becomes the shared reference and survives scene loads; a later
        // one is destroyed, so the rewarded video's handlers are attached once.
        if (AdvertismentManagerRef == null)
        {
            AdvertismentManagerRef = this;
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }

        messageText = "Awake Request Called";
    }

	void Start()
    {
        string appId = "YOUR_ADMOB_APP_ID";
        // The SDK is initialized before any ad is requested below.
        MobileAds.Initialize(appId);

        RequestInterstitial();

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();

        // A failure schedules a retry, a close schedules a quick reload, and a reward pays coins
        // through RewardedVideoManager.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailed;
    }

    // Update is called once per frame
    void Update()
    {
        // With FetchTime 25 at 60 fps, about 1500 frames pass before the reload; the flag is
        // cleared first so each timer run sends one request.
        if (isRewardedAdFailedTimerRunning)
        {
            NextAdFetchTimer += Time.deltaTime;
            if (NextAdFetchTimer >= FetchTime)
            {
                NextAdFetchTimer = 0;
				isRewardedAdFailedTimerRunning = false;
                RequestRewardBasedVideo();
            }
        }
    }

    public void RequestBanner()
    {
		string adUnitId ="YOUR_BANNER_AD_UNIT_ID";

		// The previous banner is destroyed before a new one replaces it.
		if (bannerView != null) bannerView.Destroy();

 		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

		// Load a banner ad.
		AdRequest request = new AdRequest.Builder().Build();

		bannerView.LoadAd(request);

        // The banner loads hidden; it appears only when ShowBannerAd is called.
        HideBanner();
	}

    /// <summary>
    /// Returns false when RequestBanner has never run.
    /// </summary>
    public bool ShowBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Show();
            return true;
        }

        return false;
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
      
        // An interstitial is used once. Each close builds a new one, and the old one is destroyed
        // before it is replaced.
        if (interstitial != null) interstitial.Destroy();

        // Initialize an InterstitialAd.
       interstitial = new InterstitialAd(adUnitId);

        // Create an empty ad request.
        request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.

        interstitial.LoadAd(request);

        // Handlers are attached to each new InterstitialAd, since every close creates another
        // instance.
        interstitial.OnAdFailedToLoad += InterstitialFailedToLoad;
        interstitial.OnAdLoaded+= InterstitialisLoaded;
        interstitial.OnAdClosed += InterstitialClosed;
    }

	public bool ShowInterstitialAd()
	{
       
        // Returns false and shows nothing when no interstitial is loaded, so the caller can decide
        // what to do instead.
        if ( interstitial.IsLoaded())
		{   
            messageText = "Show Ad Called";
            Debug.Log("Show Ad Called");
			interstitial.Show();
            return true;
		}

        return false;
	}
    public bool isInterstitialLoaded()
    {
       return  interstitial.IsLoaded();
    }
   public void InterstitialFailedToLoad(object sender, System.EventArgs args) {

        messageText = "Failed to load";
        // Retries at once with the stored request, without the timer used for rewarded video.
        interstitial.LoadAd(request);
        
    }
    public void InterstitialisLoaded(object sender, System.EventArgs args)
    {
        messageText = "loaded";
        Debug.Log("InterstitialLoaded  to serve");

    }
    public void InterstitialClosed(object sender, System.EventArgs args)
    {
        // Each close loads a fresh interstitial for the next show.
        RequestInterstitial();
    }

	public void RequestVideoAds()
	{
		RequestRewardBasedVideo();
	}

	private void RequestRewardBasedVideo()
	{
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, Rewarded_adUnitId);

	}
	public  void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		
		// A reward stops any pending retry timer before coins are granted.
		isRewardedAdFailedTimerRunning = false;
		if (RewardedVideoManager.RewardedVideoRef != null) {
			RewardedVideoManager.RewardedVideoRef.RewardCurrency ();
		}
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
        // After a close the next rewarded video is requested 2 s later through Update.
        FetchTime = 2f;
        isRewardedAdFailedTimerRunning = true;
        NextAdFetchTimer = 0f;
		if (RewardedVideoManager.RewardedVideoRef != null) {
			RewardedVideoManager.RewardedVideoRef.VideoAdClosed ();
		}
	}

	public void HandleRewardBasedVideoFailed(object sender, AdFailedToLoadEventArgs args)
	{
        RewardedAdsFailedCount++;
        // A failure resets the wait to 25 s; the timer restarts only while the count is under the
        // limit.
        FetchTime = 25f;
        if (RewardedAdsFailedCount < ADsMaxFailedCountLimit) {
            isRewardedAdFailedTimerRunning = true;
            NextAdFetchTimer = 0f;
        }
    }

	public void RequestRewardedAds(){
		RequestRewardBasedVideo();
	}

	public void ShowRewardedAds(){
		if(rewardBasedVideo.IsLoaded())
		{
            rewardBasedVideo.Show();
            // Showing stops any pending retry and resets the failure count, so later failures get
            // the full ten attempts again.
            isRewardedAdFailedTimerRunning = false;
            RewardedAdsFailedCount = 0;
        }
	}

    /// <summary>
    /// RewardedVideoManager polls this each frame to decide whether to offer the watch-video
    /// button.
    /// </summary>
    public bool isRewardedAdLoaded() {
        if (rewardBasedVideo.IsLoaded()) {
            return true;
        }
        return false;
    }
}
