using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	//Player Car Related Things
	public GameObject[] PlayerCars;
	[HideInInspector]
	public GameObject PlayerCarOnTrack;
	public float Score;

	//Singleton Object
	public static GameManager GameManagerRef;
	public bool isCarCollided;	//Signals That Car Has Collided No Circumstances With Any Other Traffic Car
	public bool isShowResultScreen;
	public GameObject ResultScreenObj; //Show Result Screen

	public Transform PlayerSpawnPosition;

	//Control Related
	public bool isTiltControlEnabled;

	//RespawnOrResetPlayerCar After Overtake
	public bool isPlayerCarRespawnRequired;
	public Vector3 LastPlayerVanishPosition;

	//Timer Mode
	private bool TimerRunsOut;
	private float TimerValue = 20f;
	private bool isTimerRunning = true;

	//Pause Menu
	public  GameObject PauseButtonMenu;
	private bool isPause;
	public bool isStartGame;

	//Distance
	public float DistanceTravelled;

	//RESULT VALUE HANDLE
	//@Over Take Scoring
	public int CloseOvertakes;
	public float KeepAbove100KMH;
	public float OppositeDirections;

	private SimpleCarController PlayerCarScript;

	void Awake(){


		//Set Target Frame Rate
		Application.targetFrameRate = 60;

		//Set Singleton Object
		GameManagerRef = this;

		//Check Control Adjustment
		int controlType = Singleton.SingletonRef.GetGameControls ();
		if (controlType == 0)
			isTiltControlEnabled = true;
		else
			isTiltControlEnabled = false;


		//Spawn Player Car According To Preference
		SpawnSelectedCar ();


	}

	void Start () {

		Singleton.SingletonRef.CurrentScene = Constants.GameplayScreen; //Current Scene From Build Index

		// Only the timer mode runs the timer.
		isTimerRunning = GetSelectedMode () == Constants.Timer_Mode;


		//Play Game Music Here
		if (Singleton.SingletonRef.GetGameSound () == 1) {
			Singleton.SingletonRef.MuteGameSound (false);
		}
	

	}

	void Update(){
	
		//Show Result Screen If Timer Runs Out Or Player Car Hit Any Car
		if (TimerRunsOut || isCarCollided) {
			// The flag only turns true once Delay has finished, so every frame of the 2 second
			// wait starts one more Delay coroutine.
			if(!isShowResultScreen)
				StartCoroutine (Delay (2f));
		}
	
		if (isPlayerCarRespawnRequired)
			SpawnSelectedCar ();

		//Timer Logic
		if (Time.timeScale != 0 && isTimerRunning && !TimerRunsOut) {
			// The 20 unit timer falls by 0.1 a second of game time, so it lasts 200 seconds at
			// any frame rate.
			TimerValue -= Time.deltaTime / 10;
			if(TimerValue <= 0){
				TimerRunsOut = true;
				// Running out of time is handled the same as a crash, so the same result screen
				// path is used.
				GameManagerRef.isCarCollided = true;
			}
		}
	
	}

	public bool IsTimerRunsOut(){
		return TimerRunsOut;
	}
	public float GetTimerValue(){
		return TimerValue;
	}

	//Touch Events
	public void PauseButtonClicked(){
		//Pause Game
		PauseButtonMenu.SetActive (true);
		isPause = true;
		Singleton.SingletonRef.MuteGameSound (true);
		// A timeScale of 0 also stops the timer, since Update skips the countdown while timeScale
		// is zero.
		Time.timeScale = 0f;
	}

	public void ResumeButtonClicked(){
		PauseButtonMenu.SetActive (false);
		Time.timeScale = 1f;
		isPause = false;
		if (Singleton.SingletonRef.GetGameSound () == 1) {
			Singleton.SingletonRef.MuteGameSound (false);
		}
	}

	public bool isGamePaused(){
		return isPause;
	}

	public void HomeButtonClicked(){

		//Save First Time
		if (Singleton.SingletonRef.GetPlayerFirstTime() == 0) {
			Debug.Log("Save First Time");
			Singleton.SingletonRef.SetPlayerFirstTime(1);
		}


		//Menu Scene
		Time.timeScale = 1f;
		// Time must be reset before loading, or the menu scene would start frozen after a pause.
		Application.LoadLevel (Constants.GarageScreen);
	}

	IEnumerator Delay(float time_){
		yield return new WaitForSeconds (time_);

		isShowResultScreen = true;
		// The traffic lane count is static, so it has to be reset by hand before the next run.
		TrafficManager.TotalLanesCarCount = 0;
		ResultScreenObj.SetActive (true);
	}


	#region Car_Setup
	private void SpawnSelectedCar(){

		// Each call instantiates a fresh car and overwrites PlayerCarOnTrack and PlayerCarScript,
		// whether or not a previous car exists.
		PlayerCarOnTrack = Instantiate (PlayerCars [GetUsingCarID ()], PlayerSpawnPosition.transform.position, PlayerSpawnPosition.transform.rotation) as GameObject;
		PlayerCarScript = PlayerCarOnTrack.GetComponent<SimpleCarController> ();
		PlayerCarScript.MyCarID = GetUsingCarID ();

		// Clearing the flag stops Update from spawning another car on the next frame.
		GameManagerRef.isPlayerCarRespawnRequired = false;

	}

	public int GetUsingCarID(){
		return Singleton.SingletonRef.GetSelectedPlayerIndex ();	
	}

	public GameObject GetPlayerCar(){
		return PlayerCarOnTrack;
	}

	public SimpleCarController GetPlayerCarScript(){
		return PlayerCarScript;
	}

	public int GetSelectedMode(){
		return Singleton.SingletonRef.GameModeSelected;
	}

	#endregion

}
