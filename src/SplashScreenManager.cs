using UnityEngine;
using System.Collections;

public class SplashScreenManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // After a 6 s splash the interstitial is requested, then the garage scene loads 0.1 s
        // later.
        StartCoroutine(Delay(6));

	}

    IEnumerator Delay(float time_)
    {
        yield return new WaitForSeconds(time_);
        Advertisment.AdvertismentManagerRef.ShowInterstitialAd();
        StartCoroutine(LevelTimeDelay(0.1f));
    }
    IEnumerator LevelTimeDelay(float time_)
    {
        yield return new WaitForSeconds(time_);
        Application.LoadLevel(Constants.GarageScreen);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
