/*
 * Builds the end-of-run result screen. Awake counts the game, saves a new best score for the
 * selected mode if one was reached, and fills in the distance, overtake, high-speed and wrong-lane
 * values. It also computes coin rewards, adds them to the balance at once, and shows an
 * interstitial ad. Start then reveals ResultObjects one by one with short delays and a sound for
 * each step, and on every fourth game may show the rate prompt. The buttons load other scenes or
 * close the prompt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResultScreenManager : MonoBehaviour {

	public GameObject HudGameObject;

	public Text YourScore;
	public GameObject NewYourScore;


	public Text DistanceValue, OverTakeValue, HighSpeedValue, WrongLaneValue;
	public Text DistanceRewardText, OverTakeRewardText, HighSpeedRewardText, WorngLaneRewardText, TotalRewardText;

	public GameObject[] ResultObjects;

	/// <summary>
	/// Each reward is its stat times a base constant, truncated toward zero by the int cast. For
	/// example, 3.7 km at a base of 10 gives 37.
	/// </summary>
	private int DistanceReward, OvertakeReward, HighSpeedReward, WrongLaneReward, TotalReward;

	//Sound Buffers
	private AudioSource[] AudioBuffer;

	//Rate Us Screen
	public GameObject RateUsScreenObj;
	private bool isNewScoreAcheived;

	void Awake(){

		// The counters are raised here, before Start uses NumberOfGameplayPlayedTillNow for the
		// rate prompt.
		Singleton.SingletonRef.CurrentScene = Constants.ResultScreen;

		Singleton.SingletonRef.NumberOfGameplayPlayedTillNow += 1;
		Singleton.SingletonRef.NumberOfSessionsPlayed +=1;

		//Save First Time
		if (Singleton.SingletonRef.GetPlayerFirstTime() == 0) {
			Debug.Log("Save First Time");
			Singleton.SingletonRef.SetPlayerFirstTime(1);
		}
	
		// isBestScoreAcheived also stores the new best. Its result is kept so that Start reveals
		// the new-score badge in sequence.
		YourScore.text = "Your Score : " + GameManager.GameManagerRef.Score.ToString("F0");
		//Check If Best Score is Acheived Then show New Score
		if(isBestScoreAcheived())
			isNewScoreAcheived = true;
		else
			NewYourScore.SetActive(false);

		DistanceValue.text = string.Empty + GameManager.GameManagerRef.DistanceTravelled.ToString("F1") + " KM";
		OverTakeValue.text = string.Empty + GameManager.GameManagerRef.CloseOvertakes;
		HighSpeedValue.text = string.Empty + GameManager.GameManagerRef.KeepAbove100KMH.ToString("F1") + " SEC";

		//Avoid Negative Value
		if(GameManager.GameManagerRef.OppositeDirections < 0)
			GameManager.GameManagerRef.OppositeDirections = 0;

		// The one-way mode has no wrong lane time, so its value and reward are left out.
		if (Singleton.SingletonRef.GameModeSelected == Constants.OneWay_Mode)
			WrongLaneValue.text = "-";
		else
			WrongLaneValue.text = string.Empty + GameManager.GameManagerRef.OppositeDirections.ToString("F1") + " SEC";

		//Show Reward here
		DistanceReward = (int)(GameManager.GameManagerRef.DistanceTravelled * Constants.BaseDistanceReward);
		OvertakeReward = GameManager.GameManagerRef.CloseOvertakes * Constants.BaseOvertakeReward;
		HighSpeedReward =(int)(GameManager.GameManagerRef.KeepAbove100KMH * Constants.BaseHighSpeedReward);
		// One-way mode earns no wrong-lane coins, matching the "-" shown for its value.
		if (Singleton.SingletonRef.GameModeSelected == Constants.OneWay_Mode)
			WrongLaneReward = 0;
		else
			WrongLaneReward = (int)(GameManager.GameManagerRef.OppositeDirections * Constants.BaseWrongLaneReward);

		// The coins are added to the balance here in Awake, so each load of this scene pays out
		// once.
		TotalReward = DistanceReward + OvertakeReward + HighSpeedReward + WrongLaneReward;

		Singleton.SingletonRef.UpdateTotalCoinBalance (Singleton.SingletonRef.GetTotalCoinBalance () + TotalReward);

		DistanceRewardText.text = string.Empty + DistanceReward;
		OverTakeRewardText.text = string.Empty + OvertakeReward;
		HighSpeedRewardText.text = string.Empty + HighSpeedReward;
		WorngLaneRewardText.text = string.Empty + WrongLaneReward;
		TotalRewardText.text = string.Empty + TotalReward;

		//Save Earned Reward
		Singleton.SingletonRef.ResultTotalReward = TotalReward;

		// Start uses two AudioSources on this object: index 0 plays for rows 1 to 4 and index 1
		// plays for row 5.
		AudioBuffer = GetComponents<AudioSource>();

		//Show Ad
		Advertisment.AdvertismentManagerRef.ShowInterstitialAd ();
	}



	/// <summary>
	/// Start as a coroutine staggers the reveal. ResultObjects must hold at least eight entries.
	/// </summary>
	IEnumerator Start () {

		ResultObjects [0].SetActive (true);
		yield return StartCoroutine (WaitAndPrint (0.5f));

		//New Score
		if (isNewScoreAcheived) {
			NewYourScore.SetActive (true);		
			yield return StartCoroutine (WaitAndPrint (0.2f));
		}
		// Cleared after use so the badge is only revealed in this pass.
		isNewScoreAcheived = false;

		int isGameSoundOn = Singleton.SingletonRef.GetGameSound ();
		//Play Sound Here
		if (isGameSoundOn == 1)
			AudioBuffer [0].Play ();
		ResultObjects [1].SetActive (true);

		yield return StartCoroutine (WaitAndPrint (0.2f));
		if (isGameSoundOn == 1)
			AudioBuffer [0].Play ();
		ResultObjects [2].SetActive (true);

		yield return StartCoroutine (WaitAndPrint (0.2f));
		if (isGameSoundOn == 1)
			AudioBuffer [0].Play ();
		ResultObjects [3].SetActive (true);
		
		yield return StartCoroutine (WaitAndPrint (0.2f));
		if (isGameSoundOn == 1)
			AudioBuffer [0].Play ();
		ResultObjects [4].SetActive (true);

		yield return StartCoroutine (WaitAndPrint (0.2f));
		// The final row plays the second sound instead of the repeated tick.
		if (isGameSoundOn == 1)
			AudioBuffer [1].Play ();
		ResultObjects [5].SetActive (true);


		//Extra Effects
		yield return StartCoroutine (WaitAndPrint (0.4f));
		//Check If Show Rate Us screen is required
		if (Singleton.SingletonRef.GetRateUsStatus () == 0 && Singleton.SingletonRef.NumberOfGameplayPlayedTillNow % 4 == 0) {
			// The prompt appears only while the rate status is 0 and the game count is a multiple
			// of 4, such as the 4th or 8th game.
			RateUsScreenObj.SetActive(true);		
		}

		ResultObjects [6].SetActive (true);
		ResultObjects [7].SetActive (true);
	}

	IEnumerator WaitAndPrint(float waitTime){
		yield return new WaitForSeconds(waitTime);
	}

	public void RestartClicked(){
		//Game Scene
		Application.LoadLevel(Constants.LoadingScreen);
	}

	public void HomePressed(){
		//Menu Screen
		Application.LoadLevel(Constants.GarageScreen);
	}

	//Helper Functions
	private bool isBestScoreAcheived(){

		// Only the current mode's best is compared and written. A tie does not count as a new
		// best.
		if (Singleton.SingletonRef.GameModeSelected == Constants.OneWay_Mode) {
			if(GameManager.GameManagerRef.Score > Singleton.SingletonRef.GetBestOneWayScore()){
				Singleton.SingletonRef.SetBestOneWayScore(GameManager.GameManagerRef.Score);
				return true;
			}
		}

		if (Singleton.SingletonRef.GameModeSelected == Constants.TwoWay_Mode) {
			if(GameManager.GameManagerRef.Score > Singleton.SingletonRef.GetBestTwoWayScore()){
				Singleton.SingletonRef.SetBestTwoWayScore(GameManager.GameManagerRef.Score);
				return true;
			}
		}

		if (Singleton.SingletonRef.GameModeSelected == Constants.Timer_Mode) {
			if(GameManager.GameManagerRef.Score > Singleton.SingletonRef.GetBestTimerScore()){
				Singleton.SingletonRef.SetBestTimerScore(GameManager.GameManagerRef.Score);
				return true;
			}
		}

		// Reached when the score is not higher or the mode matches none of the three.
		return false;

	}

	public void LaterClicked(){
		RateUsScreenObj.SetActive (false);
	}

	/// <summary>
	/// ChangeRateUsStatus runs before the store page opens, so the every-fourth-game prompt is not
	/// shown again while the status stays non-zero.
	/// </summary>
	public void YesClicked(){

		//Store Status
		Singleton.SingletonRef.ChangeRateUsStatus ();

		//Redirect Player To Google Play
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.racinghero");
		RateUsScreenObj.SetActive (false);
	}

}
