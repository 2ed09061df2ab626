/*
 * Drives the in-game HUD and collects touch input for the player car. While the game has started
 * and a player car exists, each frame refreshes distance, speed, score and (in timer mode) the
 * timer from GameManager, and hides the whole HUD once a collision is flagged. Other scripts call
 * the Show/Disable pairs for combo, wrong-lane and high-speed banners, and ShowOvertakeScore for a
 * floating score. Button events set flags that the car reads back through Braking, Accelerating,
 * isHorn and the arrow getters. The first-run tutorial dims the pedal buttons until each is first
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudController : MonoBehaviour {

	public Text SpeedText, DistanceText, ScoreText;
	public GameObject TimerObj;
	public Text TimerText;
	public Text OvertakeScore;

	//Touch Arrows
	private bool RightArrowPressed, LeftArrowPressed;

	//Singleton Object
	public static HudController HudObj;

	/// <summary>
	/// Player car z at Start, the zero point for the distance readout.
	/// </summary>
	private float StartPointPos;

	//Tilt controls
	public GameObject TiltControls;
	public GameObject ArrowControls;

	public GameObject AccelerationImage, LeftBrakeImage, RightBrakeImage;

	//Top Hud
	public GameObject TopHudElements;

	//Combo Text
	public GameObject Combo;
	public Text Combo_Text;

	//Opposite Direction Driving
	public GameObject OppositeDirectionTimeObj;
	public Text OppositeDirectionTimeText;

	//Car Speed Above 100KMH
	public GameObject HighSpeedObj;
	public Text HighSpeedText;

	//OverTakeScore Animation Logic
	private bool isOverTakeScoreShowRequired;

	//Tutorials
	public GameObject AccelTutText, BrakeTutText;
	private bool isBraking;
	private bool isAccel;
	private bool Horn;

	/// <summary>
	/// Each pedal's tutorial is dismissed once per scene load.
	/// </summary>
	private bool isBrakingTutDone, isAccelTutDone;

	/// <summary>
	/// Awake hides the banners before Start and Update run, so none shows until its Show method is
	/// called.
	/// </summary>
	void Awake(){

		HudObj = this;
		DisableTopHUD ();

		Combo.SetActive (false);
		OppositeDirectionTimeObj.SetActive (false);
		HighSpeedObj.SetActive (false);

		if (Singleton.SingletonRef.GetPlayerFirstTime() == 0) {
			AccelTutText.SetActive(true);
			BrakeTutText.SetActive(true);

			//Set Buttons Transparent For Tutorial Purpose
			Color32 colour = AccelerationImage.GetComponent<Image>().color;
			// Alpha 128 of 255 makes the button about half transparent while the tutorial text is
			// up.
			colour.a = 128;
			AccelerationImage.GetComponent<Image>().color = colour;

			 colour = LeftBrakeImage.GetComponent<Image>().color;
			colour.a = 128;
			LeftBrakeImage.GetComponent<Image>().color = colour;
		}


	}

	void Start () {

		//Check If Timer Mode
		if (GameManager.GameManagerRef.GetSelectedMode () == Constants.Timer_Mode)
			TimerObj.SetActive (true);
		else
			TimerObj.SetActive (false);

		// Needs GameManager to have spawned the car already, which its Awake does.
		StartPointPos = GameManager.GameManagerRef.GetPlayerCar().transform.position.z;

		//Check Whether Control Is Tilt or Arrows
		if (GameManager.GameManagerRef.isTiltControlEnabled) {
			TiltControls.SetActive (true);
			ArrowControls.SetActive(false);
		}else{
			ArrowControls.SetActive(true);
			TiltControls.SetActive(false);
		}
	}

	void Update(){

		if (GameManager.GameManagerRef.isStartGame) {
			if (GameManager.GameManagerRef.GetPlayerCar () != null) {
				ShowDistanceText ();
				ShowCarSpeed ();
				ShowScore ();
				if (GameManager.GameManagerRef.GetSelectedMode () == Constants.Timer_Mode) {
					ShowTimer ();
				}

				if (GameManager.GameManagerRef.isCarCollided) {
					//Disable Hud
					this.gameObject.SetActive (false);
				}
			}

			//Over Take Score Animation
			if (isOverTakeScoreShowRequired) {
				// The floating score rises 50 units per second from y 260 and loses 10 alpha each
				// frame. From 255 it is invisible after 26 frames, and the 300 cutoff is reached
				// after about 0.8 seconds.
				Vector3 pos = OvertakeScore.transform.position;
				Color32 colour = OvertakeScore.color;
				pos.y += Time.deltaTime * 50;
				OvertakeScore.transform.position = pos;
				// Clamps to 0 because Color32 alpha is a byte and would wrap below zero.
				if (colour.a >= 10)
					colour.a -= 10;
				else
					colour.a = 0;

				if (pos.y >= 300) {
					isOverTakeScoreShowRequired = false;
					colour.a = 0;
				}

				OvertakeScore.color = colour;
			}
		}
	}

	public void EnableTopHUD(){
		TopHudElements.SetActive (true);
	}

	public void DisableTopHUD(){
		TopHudElements.SetActive (false);
	}

	//Score Functions
	public void ShowDistanceText(){

		// The z distance from the start point is divided by 750 and shown as km. For example, 1500
		// units shows "2.0 KM". The same value is stored in GameManager for the result screen.
		float DistanceTraveled = (GameManager.GameManagerRef.GetPlayerCar().transform.position.z - StartPointPos)/750;
		DistanceText.text = "Distance: " + DistanceTraveled.ToString ("F1") + " KM";

		GameManager.GameManagerRef.DistanceTravelled = DistanceTraveled;


	}

	public void ShowCarSpeed(){

		int carSpeed=0;
		// Shows the larger of the current and default speed, so the readout never drops below the
		// default speed.
		if(GameManager.GameManagerRef.GetPlayerCarScript().GetCurrentCarSpeed()<GameManager.GameManagerRef.GetPlayerCarScript().GetDefaultSpeed())
			carSpeed = GameManager.GameManagerRef.GetPlayerCarScript().GetDefaultSpeed();
		else
			carSpeed = GameManager.GameManagerRef.GetPlayerCarScript().GetCurrentCarSpeed();

		SpeedText.text = "Speed: " + carSpeed + " KMH";
	}

	/// <summary>
	/// Resets alpha to full and places the text at the car's screen x and a fixed y of 260. Update
	/// then animates it away.
	/// </summary>
	public void ShowOvertakeScore(Transform CarTransform_, int OvertakeValue_){

		isOverTakeScoreShowRequired = true;

		Color32 colour;
		colour = OvertakeScore.color;
		colour.a = 255;
		OvertakeScore.color = colour;

		Vector3 temp = OvertakeScore.transform.position;
		// Converts the car's world position with the game camera so the text appears above the car
		// horizontally.
		temp.x = CameraController.CameraControllerRef.GetGameCamera().WorldToScreenPoint(CarTransform_.position).x;
		temp.y = 260f; 
		OvertakeScore.transform.position = temp;

		OvertakeScore.text = "+" + OvertakeValue_;

	}

	public void ShowScore(){
		ScoreText.text = "Score :" + GameManager.GameManagerRef.Score.ToString("F0");
	}

	public void ShowTimer(){
		

		float timer = GameManager.GameManagerRef.GetTimerValue ();

		// Only updates while time remains, so at zero the text keeps its last positive value.
		if (timer > 0) {
			if(timer >= 10)
				TimerText.text = "Time: " + timer.ToString ("F2");
			else
				TimerText.text = "Time: " + timer.ToString ("F2");
		}
	}

	//When Traveling In Opposite Direction Only
	public void ShowOtherDirectionTime(float Time_){
		// Activates only if hidden, so repeated per-frame calls just update the text.
		if (OppositeDirectionTimeObj.activeSelf == false)
			OppositeDirectionTimeObj.SetActive (true);

		OppositeDirectionTimeText.text = "WRONG LANE \n" + Time_.ToString("F1");
	}

	public void DisableDirectionTime(){
		OppositeDirectionTimeObj.SetActive (false);
		OppositeDirectionTimeText.text = "WRONG LANE \n0.0";
	}
	//End Opposite Direction Driving

	public void ShowComboText(int ComboCount_){

		if(Combo.activeSelf == false)
			Combo.SetActive (true);
		
		Combo_Text.text = "COMBO: \nx" + ComboCount_;
	}

	public void DisableComboText(){
		Combo.SetActive (false);
		// Resets the text to the x2 default so it is ready for the next time the combo banner is
		// shown.
		Combo_Text.text = "COMBO: \nx2";
	}

	//Car Speed Above 100KMH
	public void ShowHighSpeedText(float Time_){
		if (HighSpeedObj.activeSelf == false)
			HighSpeedObj.SetActive (true);

		HighSpeedText.text = "HIGH SPEED: \n" + Time_.ToString("F1");
	}

	public void DisableHighSpeedText(){
		HighSpeedObj.SetActive (false);
		HighSpeedText.text = "HIGH SPEED: \n0.0";
	}


	//Arrow Acceleration Event
	public void EnableBraking(){
		// On the first run, the first brake press hides the tutorial text and makes the brake
		// image fully transparent.
		if (Singleton.SingletonRef.GetPlayerFirstTime () == 0 && !isBrakingTutDone) {
			isBrakingTutDone = true;
			BrakeTutText.SetActive(false);
			Color32 colour = LeftBrakeImage.GetComponent<Image>().color;
			colour.a = 0;
			LeftBrakeImage.GetComponent<Image>().color = colour;
		}
		// Braking and accelerating are set as opposites, so pressing one cancels the other.
		isBraking = true;
		isAccel = false;
	}

	public void EnableAccelerating(){
		if (Singleton.SingletonRef.GetPlayerFirstTime () == 0 && !isAccelTutDone) {
			isAccelTutDone = true;
			AccelTutText.SetActive(false);
			Color32 colour = AccelerationImage.GetComponent<Image>().color;
			colour.a = 0;
			AccelerationImage.GetComponent<Image>().color = colour;
		}
		isBraking = false;
		isAccel = true;
	}

	public void DisableBraking(){
		isBraking = false;
	}

	public void DisableAccelerating(){
		isAccel = false;
	}

	public bool Braking(){
		return isBraking;
	}
	public bool Accelerating(){
		return isAccel;
	}
	//End -----

	//Horn Event
	public void EnableHorn(){
		// Horn presses before the game starts are ignored.
		if (GameManager.GameManagerRef.isStartGame)
			Horn = true;
	}

	public void DisableHorn(){
		Horn = false;
	}

	public bool isHorn(){
		return Horn;
	}
	//End----

	//Arrows Event Trigger
	public void LeftPressed(){
		LeftArrowPressed = true;
	}

	public void LeftUnPressed(){
		LeftArrowPressed = false;
	}

	public void RightPressed(){
		RightArrowPressed = true;
	}

	public void RightUnPressed(){
		RightArrowPressed = false;
	}

	public bool isLeftArrowPressed(){
		return LeftArrowPressed;
	}

	public bool isRightArrowPressed(){
		return RightArrowPressed;
	}
	//End Arrow Events
}
