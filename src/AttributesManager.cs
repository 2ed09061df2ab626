/*
 * Sizes four stat bars (top speed, acceleration, handling, braking) for a car index by setting
 * each bar's RectTransform width from CarProperties, and sizes a second set of green bars the same
 * way using the next upgrade level. Awake sets the static AttributeRef so other scripts can call
 * UpdateAttributes or UpdateAllAttributes when the shown car or its levels change. Start draws the
 * singleton's selected car and then hides the green bars, so they come back only through
 * ShowGreenBarAttributes or an UpdateAllAttributes call.
 */
using UnityEngine;

public class AttributesManager : MonoBehaviour {
	
	/// <summary>
	/// Holds the most recently awakened instance; if a scene has more than one, the last Awake
	/// wins.
	/// </summary>
	public static AttributesManager AttributeRef;
	public GameObject MaxSpeedBar;
	public GameObject AccelerationBar;
	public GameObject HandlingBar;
	public GameObject BrakingBar;
	
	public GameObject GreenMaxSpeedBar;
	public GameObject GreenAccelerationBar;
	public GameObject GreenHandlingBar;
	public GameObject GreenBrakingBar;

	void Awake(){
		AttributeRef = this;
	}
	
	// Use this for initialization
	void Start () {
		UpdateAttributes (Singleton.SingletonRef.GetSelectedPlayerIndex ());
		HideGreenBarAttributes ();
	}
	// Update is called once per frame
	void Update () {
	}
	
	public void UpdateAttributes(int CarID_){
		SetSpeedAttributeBar (CarID_);
		SetAccelerationAttributeBar (CarID_);
		SetHandlingAttributeBar (CarID_);
		SetBrakingAttributeBar (CarID_);
	}
	
	public void SetSpeedAttributeBar(int CarID_){
		
		// Width is the attribute divided by three plus ten per level; for index 0 (base 105, level
		// 0) that is 35. The car index is used directly as the array index, so it must be 0 to
		// NumberOfCars - 1.
		int Value = (int)(CarProperties.GetSpeedMaxAttribute(CarID_)/3f + (CarProperties.CarValues[CarID_].SpeedMaxLevel * 10));
		RectTransform rect = (RectTransform)MaxSpeedBar.transform; 
		// Reusing the current height means only the width changes.
		rect.sizeDelta = new Vector2(Value, rect.rect.height);
	}
	public void SetAccelerationAttributeBar(int CarID_){
		int Value = (int)(CarProperties.GetAcclerationAttribute(CarID_)/3 + (CarProperties.CarValues[CarID_].AccelerationLevel * 15));
		RectTransform rect = (RectTransform)AccelerationBar.transform; 
		rect.sizeDelta = new Vector2(Value, rect.rect.height);
	}
	public void SetHandlingAttributeBar(int CarID_){
		int Value = (int)(CarProperties.GetHandlingAttribute(CarID_) * 2 + (CarProperties.CarValues[CarID_].HandlingLevel * 15));
		RectTransform rect = (RectTransform)HandlingBar.transform; 
		rect.sizeDelta = new Vector2(Value, rect.rect.height);
	}
	public void SetBrakingAttributeBar(int CarID_){
		// The sum is truncated to int before the doubling below, so index 0 (base 15, level 0)
		// gives 7.5, then 7, then width 14, not 15.
		int Value = (int)(CarProperties.GetBrakingAttribute(CarID_)/2 + (CarProperties.CarValues[CarID_].BrakingLevel * 8));
		RectTransform rect = (RectTransform)BrakingBar.transform; 
		rect.sizeDelta = new Vector2(Value*2, rect.rect.height);
	}
	
	public void HideGreenBarAttributes(){
		GreenMaxSpeedBar.SetActive(false);
		GreenAccelerationBar.SetActive(false);
		GreenHandlingBar.SetActive(false);
		GreenBrakingBar.SetActive(false);
	}
	public void ShowGreenBarAttributes(){
		GreenMaxSpeedBar.SetActive(true);
		GreenAccelerationBar.SetActive(true);
		GreenHandlingBar.SetActive(true);
		GreenBrakingBar.SetActive(true);
	}
	
	public void UpdateAllAttributes(int CarID_){
		UpdateSpeedGreenBar(CarID_);
		UpdateAcclerationGreenBar(CarID_);
		UpdateHandlingGreenBar(CarID_);
		UpdateBrakingGreenBar(CarID_);
	}
	
	public void UpdateSpeedGreenBar(int CarID_){
		// The preview bar is shown only while one more level stays within 5; at level 5 or above
		// it is hidden.
		if(CarProperties.CarValues[CarID_].SpeedMaxLevel + 1 <= 5){
			GreenMaxSpeedBar.SetActive(true);
			// Only the level term advances by one; the attribute term still comes from the current
			// level.
			int Value = (int)(CarProperties.GetSpeedMaxAttribute(CarID_)/3f + ((CarProperties.CarValues[CarID_].SpeedMaxLevel +1) * 10));
			RectTransform rect = (RectTransform)GreenMaxSpeedBar.transform; 
			rect.sizeDelta = new Vector2(Value, rect.rect.height);
		}
		else{
			GreenMaxSpeedBar.SetActive(false);
		}
		
	}
	public void UpdateAcclerationGreenBar(int CarID_){
		if(CarProperties.CarValues[CarID_].AccelerationLevel + 1 <= 5){
			GreenAccelerationBar.SetActive(true);
			int Value = (int)(CarProperties.GetAcclerationAttribute(CarID_)/3 + ((CarProperties.CarValues[CarID_].AccelerationLevel +1) * 15));
			RectTransform rect = (RectTransform)GreenAccelerationBar.transform; 
			rect.sizeDelta = new Vector2(Value, rect.rect.height);
		}
		else{
			GreenAccelerationBar.SetActive(false);
		}
	}
	public void UpdateHandlingGreenBar(int CarID_){
		if(CarProperties.CarValues[CarID_].HandlingLevel + 1 <= 5){
			GreenHandlingBar.SetActive(true);
			int Value = (int)(CarProperties.GetHandlingAttribute(CarID_) * 2 + ((CarProperties.CarValues[CarID_].HandlingLevel +1) * 15));
			RectTransform rect = (RectTransform)GreenHandlingBar.transform; 
			rect.sizeDelta = new Vector2(Value, rect.rect.height);
		}
		else{
			GreenHandlingBar.SetActive(false);
		}
	}
	public void UpdateBrakingGreenBar(int CarID_){
		if(CarProperties.CarValues[CarID_].BrakingLevel + 1 <= 5){
			GreenBrakingBar.SetActive(true);
			int Value = (int)(CarProperties.GetBrakingAttribute(CarID_)/2 + ((CarProperties.CarValues[CarID_].BrakingLevel +1) * 8));
			RectTransform rect = (RectTransform)GreenBrakingBar.transform; 
			rect.sizeDelta = new Vector2(Value*2, rect.rect.height);
		}
		else{
			GreenBrakingBar.SetActive(false);
		}
	}
}
