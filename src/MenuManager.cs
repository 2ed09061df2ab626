/*
 * Drives the garage menu, where the player browses a row of car GameObjects one at a time using
 * ShowingCarIndex. Each car's price, upgrade levels and colour come from CarProperties.CarValues
 * and the Singleton, which also holds the coin balance and the saved choices. Showing a car
 * applies its saved colour, activates it, and refreshes the name, the arrows and the for-sale
 * buttons; arrow presses hide the old car before moving the index, so only one car is active.
 * Purchases and upgrades subtract coins, change CarValues in place, save the new value through the
 * Singleton and redraw the labels. NextButtonPressed stores the chosen index and loads the mode
 * selection scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour 
{
	private int ShowingCarIndex;
	
	public GameObject[] PlayerCarsList;
	/// <summary>
	/// Assigned in Awake to the instance in the scene so that other scripts can call this manager
	/// without holding a reference.
	/// </summary>
	public static MenuManager MenuMangerRef;
	public GameObject LeftArrow, RightArrow;
	public GameObject UpgradeList, CustomizeList;
	/// <summary>
	/// Indexed like the upgrade indices in SelectedUpgrade (0 speed, 1 acceleration, 2 handling, 3
	/// braking); UpdateBottomUpgradeList_StageText writes all four slots, so both arrays need at
	/// least four entries.
	/// </summary>
	public Text[] UpgradeStagesText;
	public Text[] UpgradeCostText;
	
	public GameObject CarCostObj;
	public Text CarCostText;
	
	public GameObject NextButton, UpgradeButton, CustomizeButton;
	
	public Text TotalCoinBalanceText;
	public GameObject GarageUi;
	public GameObject PlayButton;
	public GameObject TitleImage;
	public GameObject PrivacyButton;
	public GameObject SoundObj;
	public GameObject GameControlsObj;
	public Text SoundText;
	public Text ControlsText;
	
	public Text CarName;
	
	AudioSource[] AudioBuffer;
	
	public ParticleSystem CustomizeEffect;
	public ParticleSystem UpgradeUnlockEffect;
	
	public Animator AnimInfo;
	
	/// <summary>
	/// Last index passed to SelectedUpgrade, and below it the last colour applied; -1 means nothing
	/// chosen yet in this scene.
	/// </summary>
	private int UpgradeSelectedIndex = -1;
	private int SelectedColorIndex = -1;
	
	void Awake()
	{	
		MenuMangerRef = this;
		
		Application.targetFrameRate = 60;
		Singleton.SingletonRef.CurrentScene = Constants.GarageScreen;// the current scene is Menu
		
		// Every AudioSource on this object is collected; CarPurchaseMade plays index 0, so at
		// least one must be attached.
		AudioBuffer = GetComponents<AudioSource>();
		
		// Cached because PlayButtonClicked and BackButtonClicked drive the title's HideTitle
		// animator flag.
		AnimInfo = TitleImage.GetComponent<Animator>();
	}
	void Start () 
	{
		// When the scene is loaded again after Play was pressed, the title screen is skipped and
		// the garage shows at once; PlayButtonClicked sets this flag and BackButtonClicked clears
		// it.
		if(Singleton.SingletonRef.isPlayButtonPressed)
		{
			GarageUi.SetActive(true);
			PlayButton.SetActive(false);
			PrivacyButton.SetActive(false);
			SoundObj.SetActive(false);
			GameControlsObj.SetActive(false);
			TitleImage.SetActive(false);
		}
		
		// The saved index must be restored before ShowCarOnDisplay, which activates, names and
		// prices the car at this index.
		ShowingCarIndex = Singleton.SingletonRef.GetSelectedPlayerIndex();
	    UpgradeList.SetActive(false);
		CustomizeList.SetActive(false);
		
		ShowCarOnDisplay();
		UpdateBottomUpgradeList_StageText();
		CarCostObj.SetActive(false);
		
		//Set CoinBalance
		TotalCoinBalanceText.text = "" + Singleton.SingletonRef.GetTotalCoinBalance();
		
		//Set initial sound
		if(Singleton.SingletonRef.GetGameSound()==1)
		{
			// A stored sound value of 1 means on and any other value means off; music and game
			// sound are set to the same state as the label.
			SoundText.text = "Sound\nON";
			Singleton.SingletonRef.EnableMainMusic(true);
			Singleton.SingletonRef.MuteGameSound(false);
			Debug.Log("111111111111");
		}
		else
		{
			SoundText.text = "Sound\nOFF";
			Singleton.SingletonRef.EnableMainMusic(false);
			Singleton.SingletonRef.MuteGameSound(true);
			Debug.Log("22222222222");
		}
	}
	void Update () 
	{
	
	}
	// Left or Right Arrow of the Panel clicked 
	public void LeftArrowPressed() 
	{
		// At the first car nothing moves, but the lists are still closed and the attributes
		// refreshed below. HideCarOnDisplay must run before the index changes, or the old car
		// would stay active.
		if(ShowingCarIndex > 0)	
		{
			HideCarOnDisplay();
			ShowingCarIndex--;
			ShowCarOnDisplay();
		}
		
		 UpgradeList.SetActive(false);
		CustomizeList.SetActive(false);
		
		AttributesManager.AttributeRef.UpdateAttributes(ShowingCarIndex);
		AttributesManager.AttributeRef.HideGreenBarAttributes();
		UpdateBottomUpgradeList_StageText();
		
	}
	
	public void RightArrowPressed()
	{
		// Mirrors LeftArrowPressed, stopping at the last index, PlayerCarsList.Length-1.
		if(ShowingCarIndex < (PlayerCarsList.Length-1))
		{
			HideCarOnDisplay();
			ShowingCarIndex++;
			ShowCarOnDisplay();
		}
		
		 UpgradeList.SetActive(false);
		CustomizeList.SetActive(false);
		
		AttributesManager.AttributeRef.UpdateAttributes(ShowingCarIndex);
		AttributesManager.AttributeRef.HideGreenBarAttributes();
		UpdateBottomUpgradeList_StageText();
	}
	
	public void HideCarOnDisplay()
	{
		Debug.Log("Hide car"+ShowingCarIndex);
		PlayerCarsList[ShowingCarIndex].SetActive(false);
	}
	
	public void ShowCarOnDisplay()
	{
		//Set Car Color according to the last selected
		SetCurrentCarColor();
		
		Debug.Log("Show car"+ShowingCarIndex);
		PlayerCarsList[ShowingCarIndex].SetActive(true);
		
		// CarProperties.CarValues is indexed by the same index as PlayerCarsList, so the two must
		// line up car for car.
		CarName.text = ""+CarProperties.CarValues[ShowingCarIndex].Name;
		
		ManageArrowsVisiblity();
		IsCarForSALE();
		
		SoundMenuManager.SoundMenuManagerRef.SlideSound();
	}
	
	void ManageArrowsVisiblity()
	{
		// Both arrows are shown first and then the edge one is hidden; with a single car, index 0
		// is both ends and both arrows are hidden.
		RightArrow.SetActive(true);
		LeftArrow.SetActive(true);
		if(ShowingCarIndex == 0)
			LeftArrow.SetActive(false);
		if(ShowingCarIndex == (PlayerCarsList.Length-1))
			RightArrow.SetActive(false);
	}
	
	public void IsCarForSALE()// It checks wheter the Car is for SALE or not
	{
		// A Cost of 0 or more means the car is still for sale, so upgrade, customize and Next are
		// hidden and an unbought car cannot be upgraded or picked; a negative Cost, stored as -1
		// by CarPurchaseMade, means owned.
		if(CarProperties.CarValues[ShowingCarIndex].Cost >= 0)
		{
			UpgradeButton.SetActive(false);
			CustomizeButton.SetActive(false);
			CarCostObj.SetActive(true);
			CarCostText.text = ""+CarProperties.CarValues[ShowingCarIndex].Cost;
			NextButton.SetActive(false);
		}
		else
		{
			UpgradeButton.SetActive(true);
			CustomizeButton.SetActive(true);
			CarCostObj.SetActive(false);
			NextButton.SetActive(true);
		}
	}
	
	public void CarPurchaseMade()
	{
		// Example: balance 500 and cost 300 give 200, which is stored and shown; with cost 600 the
		// result is -100, the check fails and nothing changes.
		int NewBalance = Singleton.SingletonRef.GetTotalCoinBalance() - CarProperties.CarValues[ShowingCarIndex].Cost;
		Debug.Log("TotalNewBalance"+NewBalance);
		if(NewBalance >=0)
		{
			Debug.Log("TotalNewBalance");
			Singleton.SingletonRef.UpdateTotalCoinBalance(NewBalance);//update the balance to the singleton
			TotalCoinBalanceText.text = ""+Singleton.SingletonRef.GetTotalCoinBalance();//update balance Text
			
			// The car is marked owned both in CarValues and through Cost_MemorySave, and
			// IsCarForSALE then reveals the owned-car buttons and hides the price.
			CarProperties.CarValues[ShowingCarIndex].Cost = -1;// -1 for not for sale any more
			Singleton.SingletonRef.Cost_MemorySave(ShowingCarIndex,-1);
			IsCarForSALE();
			
			AudioBuffer[0].Play();
			UpgradeUnlockEffect.Play();
		}
	}
	//Return Currebt Showing Car INdex
	public int GetShowingCarIndex()
	{
		return ShowingCarIndex;
	}
	//Upgrade Button Clicked
	public void UpgradesPressed()
	{
		UpgradeList.SetActive(true);
		CustomizeList.SetActive(false);
		// The upgrade panel shows the green bars for the current car, while CustomizePressed hides
		// them.
		AttributesManager.AttributeRef.UpdateAllAttributes(GetShowingCarIndex());
	}
	//Customize Butotn Clicked
	public void CustomizePressed()
	{
		UpgradeList.SetActive(false);
		CustomizeList.SetActive(true);
		AttributesManager.AttributeRef.HideGreenBarAttributes();
	}
	//Update Attributes when certain upgrade is selected by the player
	public void SelectedUpgrade(int UpgradeIndex_)
	{	
		// Each branch takes the same steps: a price check, a level cap of 5, then charge, raise
		// the level, redraw the bars, save through the Singleton and play feedback. Example:
		// balance 1000, SpeedUpgradeCost 400 and SpeedMaxLevel 2 give balance 600 and level 3. An
		// index outside 0 to 3 changes nothing.
		int NewBalance = 0;
		bool SatisfyFlag = false; //Flag to see whether there is enough money for the upgrade
		UpgradeSelectedIndex = UpgradeIndex_;// Reason Selected Upgrade
		
		if(UpgradeIndex_ == 0)// Speed Upgrade
		{
			NewBalance = Singleton.SingletonRef.GetTotalCoinBalance() - CarProperties.CarValues[ShowingCarIndex].SpeedUpgradeCost;
			if(NewBalance >= 0)
			{
				SatisfyFlag = true;
				// The balance check comes before the cap, so at level 5 an affordable upgrade
				// still sets the flag and redraws the labels, but takes no coins.
				if(CarProperties.CarValues[ShowingCarIndex].SpeedMaxLevel < 5)
				{
					//Update new balance to Gui and singleton
					Singleton.SingletonRef.UpdateTotalCoinBalance(NewBalance);
					TotalCoinBalanceText.text = ""+Singleton.SingletonRef.GetTotalCoinBalance();;
					
					//Update the speed to new level
					CarProperties.CarValues[ShowingCarIndex].SpeedMaxLevel ++;
					
					//Update the UI
					AttributesManager.AttributeRef.SetSpeedAttributeBar(ShowingCarIndex);
					AttributesManager.AttributeRef.UpdateSpeedGreenBar(ShowingCarIndex);
					
					//Update and save into singleton
					Singleton.SingletonRef.SpeedMaxLevel_MemorySave(ShowingCarIndex, CarProperties.CarValues[ShowingCarIndex].SpeedMaxLevel);
					
					SoundMenuManager.SoundMenuManagerRef.UpgradeSound();
					
					UpgradeUnlockEffect.Play();
				}
			}
		}
		else if(UpgradeIndex_ == 1)// Acceleration Upgraded
		{
			NewBalance = Singleton.SingletonRef.GetTotalCoinBalance() - CarProperties.CarValues[ShowingCarIndex].AccelerationUpgradeCost;
			if(NewBalance >= 0)
			{
				SatisfyFlag = true;
				// Same steps as the speed branch, using the acceleration cost and level.
				if(CarProperties.CarValues[ShowingCarIndex].AccelerationLevel < 5)
				{
					//Update new balance to Gui and singleton
					Singleton.SingletonRef.UpdateTotalCoinBalance(NewBalance);
					TotalCoinBalanceText.text = ""+Singleton.SingletonRef.GetTotalCoinBalance();;
					
					//Update the acceleration value
					CarProperties.CarValues[ShowingCarIndex].AccelerationLevel ++;
					
					//Update the UI
					AttributesManager.AttributeRef.SetAccelerationAttributeBar(ShowingCarIndex);
					AttributesManager.AttributeRef.UpdateAcclerationGreenBar(ShowingCarIndex);
					
					//Update and save into singleton
					Singleton.SingletonRef.AccelerationLevel_MemorySave(ShowingCarIndex, CarProperties.CarValues[ShowingCarIndex].AccelerationLevel);
					
					SoundMenuManager.SoundMenuManagerRef.UpgradeSound();
					
					UpgradeUnlockEffect.Play();
				}
			}
		}
		else if(UpgradeIndex_ == 2)// Handling Upgradd
		{
			NewBalance = Singleton.SingletonRef.GetTotalCoinBalance() - CarProperties.CarValues[ShowingCarIndex].HandlingUpgradeCost;
			if(NewBalance >= 0)
			{
				SatisfyFlag = true;
				// Same steps as the speed branch, using the handling cost and level.
				if(CarProperties.CarValues[ShowingCarIndex].HandlingLevel < 5)
				{
					//Update new balance to Gui and singleton
					Singleton.SingletonRef.UpdateTotalCoinBalance(NewBalance);
					TotalCoinBalanceText.text = ""+Singleton.SingletonRef.GetTotalCoinBalance();;
					
					//Update the handling value
					CarProperties.CarValues[ShowingCarIndex].HandlingLevel ++;
					
					//Update the UI
					AttributesManager.AttributeRef.SetHandlingAttributeBar(ShowingCarIndex);
					AttributesManager.AttributeRef.UpdateHandlingGreenBar(ShowingCarIndex);
					
					//Update and save into singleton
					Singleton.SingletonRef.HandlingLevel_MemorySave(ShowingCarIndex, CarProperties.CarValues[ShowingCarIndex].HandlingLevel);
					
					SoundMenuManager.SoundMenuManagerRef.UpgradeSound();
					
					UpgradeUnlockEffect.Play();
				}
			}
		}
		else if(UpgradeIndex_ == 3)// Braking Upgrade
		{
			NewBalance = Singleton.SingletonRef.GetTotalCoinBalance() - CarProperties.CarValues[ShowingCarIndex].BrakingUpgradeCost;
			if(NewBalance >= 0)
			{
				SatisfyFlag = true;
				// Same steps as the speed branch, using the braking cost and level.
				if(CarProperties.CarValues[ShowingCarIndex].BrakingLevel < 5)
				{
					//Update new balance to Gui and singleton
					Singleton.SingletonRef.UpdateTotalCoinBalance(NewBalance);
					TotalCoinBalanceText.text = ""+Singleton.SingletonRef.GetTotalCoinBalance();;
					
					//Update the braking value
					CarProperties.CarValues[ShowingCarIndex].BrakingLevel ++;
					
					//Update the UI
					AttributesManager.AttributeRef.SetBrakingAttributeBar(ShowingCarIndex);
					AttributesManager.AttributeRef.UpdateBrakingGreenBar(ShowingCarIndex);
					
					//Update and save into singleton
					Singleton.SingletonRef.BrakingLevel_MemorySave(ShowingCarIndex, CarProperties.CarValues[ShowingCarIndex].BrakingLevel);
					
					SoundMenuManager.SoundMenuManagerRef.UpgradeSound();
					
					UpgradeUnlockEffect.Play();
				}
			}
		}
		
		// The labels are redrawn only when the chosen upgrade was affordable; otherwise nothing on
		// screen changes.
		if(SatisfyFlag)// Enough Money
		{
			UpdateBottomUpgradeList_StageText();
		}
		else
		{
		}
	}
	//Update the coin value to display into GUI as well as the sigleton varaible
	public void UpdateCoinValue(int Amount_)
	{
		Singleton.SingletonRef.UpdateTotalCoinBalance(Singleton.SingletonRef.GetTotalCoinBalance()+Amount_);// Update Singleton balance
		
		// The label is written only when it is assigned; the Singleton balance above is updated
		// either way.
		if(TotalCoinBalanceText != null)
		{
			TotalCoinBalanceText.text = ""+Singleton.SingletonRef.GetTotalCoinBalance(); // Update gui balance
		}	
	}
	
	//Update Bottom Upgrade List Panel stages Texting
	public void UpdateBottomUpgradeList_StageText()
	{
		// A level below 5 shows its stage and the next cost, for example level 3 with cost 250
		// shows "Stage: 3" and "250"; level 5 or higher shows MAX and "--".
		if(CarProperties.CarValues[ShowingCarIndex].SpeedMaxLevel < 5)
		{
			UpgradeStagesText[0].text = "Stage: "+ CarProperties.CarValues[ShowingCarIndex].SpeedMaxLevel;
			UpgradeCostText[0].text = "" + CarProperties.CarValues[ShowingCarIndex].SpeedUpgradeCost;
		}
		else
		{
			UpgradeStagesText[0].text = "Stage: MAX";
			UpgradeCostText[0].text = "--";
		}
		
		if(CarProperties.CarValues[ShowingCarIndex].AccelerationLevel < 5)
		{
			UpgradeStagesText[1].text = "Stage: "+ CarProperties.CarValues[ShowingCarIndex].AccelerationLevel;
			UpgradeCostText[1].text = "" + CarProperties.CarValues[ShowingCarIndex].AccelerationUpgradeCost;
		}
		else
		{
			UpgradeStagesText[1].text = "Stage: MAX";
			UpgradeCostText[1].text = "--";
		}
		
		if(CarProperties.CarValues[ShowingCarIndex].HandlingLevel < 5)
		{
			UpgradeStagesText[2].text = "Stage: "+ CarProperties.CarValues[ShowingCarIndex].HandlingLevel;
			UpgradeCostText[2].text = "" + CarProperties.CarValues[ShowingCarIndex].HandlingUpgradeCost;
		}
		else
		{
			UpgradeStagesText[2].text = "Stage: MAX";
			UpgradeCostText[2].text = "--";
		}
		
		if(CarProperties.CarValues[ShowingCarIndex].BrakingLevel < 5)
		{
			UpgradeStagesText[3].text = "Stage: "+ CarProperties.CarValues[ShowingCarIndex].BrakingLevel;
			UpgradeCostText[3].text = ""+ CarProperties.CarValues[ShowingCarIndex].BrakingUpgradeCost;
		}
		else
		{
			UpgradeStagesText[3].text = "Stage: MAX";
			UpgradeCostText[3].text = "--";
		}
	}
	//Set Customized car color
	public void SetCurrentCarColor()
	{
		// get saved color id from singleton
		if(Singleton.SingletonRef.GetColorID(ShowingCarIndex) >= 0)
		{
			// A negative saved colour ID leaves the car as it is, so a car never customised keeps
			// its own colour.
			SelectedColorIndex = Singleton.SingletonRef.GetColorID(ShowingCarIndex);
			PlayerCarsList[ShowingCarIndex].GetComponent<Customization>().SetCarColor(SelectedColorIndex);
		}
	}
	//Customized Color has been selected by the player.
	public void SelectedColor(int ColorIndex_)
	{
		// The colour is applied to the shown car's Customization component and saved for this car
		// index, so SetCurrentCarColor restores it the next time the car is shown.
		SelectedColorIndex = ColorIndex_;	
		PlayerCarsList[ShowingCarIndex].GetComponent<Customization>().SetCarColor(SelectedColorIndex);
		
		//Save the selected color of the car to the Singleton varaible
		Singleton.SingletonRef.ColorID_MemorySave(ShowingCarIndex, SelectedColorIndex);
		
		CustomizeEffect.Play();
	}
	public void NextButtonPressed()
	{
		//Save selected car index to singleton varaible
		Debug.Log("*******"+ShowingCarIndex);
		// Saved before the scene changes so that later scenes, and Start when the garage is loaded
		// again, read back this car.
		Singleton.SingletonRef.SetSelectedPlayerIndex(ShowingCarIndex);
		
		Application.LoadLevel(Constants.ModeSelectionScreen);
	}
	//Inital PlayButton Clicked
	public void PlayButtonClicked()
	{
		// TitleImage stays active here and is hidden through the animator's HideTitle flag, and
		// BackButtonClicked reactivates it. Setting isPlayButtonPressed lets Start skip the title
		// when the garage scene is loaded again.
		GarageUi.SetActive(true);
		PlayButton.SetActive(false);
		SoundObj.SetActive(false);
		PrivacyButton.SetActive(false);
		GameControlsObj.SetActive(false);
		Singleton.SingletonRef.isPlayButtonPressed = true;
		
		AnimInfo.SetBool("HideTitle", true);
	}
	//Back to play button pressed
	public void BackButtonClicked()
	{
		GarageUi.SetActive(false);
		PlayButton.SetActive(true);
		PrivacyButton.SetActive(true);
		SoundObj.SetActive(true);
		GameControlsObj.SetActive(true);
		TitleImage.SetActive(true);
		AnimInfo.SetBool("HideTitle", false);
		Singleton.SingletonRef.isPlayButtonPressed = false;
	}
	public void SwitchGameControls()
	{
		//Swith new values to controls
		if(Singleton.SingletonRef.GetGameControls() == 0)
		{
			// The control setting toggles between 0 and 1, and the label names the mode just
			// switched to: from 0 it becomes 1 and reads Directional Controls, and any other value
			// becomes 0 (Tilt).
			ControlsText.text = "Directional\nControls";
			Singleton.SingletonRef.SwitchControls(1);
		}
		else
		{
			ControlsText.text = "Tilt\nControls";
			Singleton.SingletonRef.SwitchControls(0);
		}
	}
	public void SwitchGameSound()
	{
		//Swith new values to Sound
		if(Singleton.SingletonRef.GetGameSound() == 1)
		{
			// Toggles the stored sound value between 1 and 0, setting the label, game sound mute
			// and main music to the same state that Start applies.
			SoundText.text = "Sound\nOFF";
			Singleton.SingletonRef.SwitchGameSound(0);
			Singleton.SingletonRef.MuteGameSound(true);
			Singleton.SingletonRef.EnableMainMusic(false);
			Debug.Log("333333333333333");
		}
		else
		{
			SoundText.text = "Sound\nON";
			Singleton.SingletonRef.SwitchGameSound(1);
			Singleton.SingletonRef.MuteGameSound(false);
			Singleton.SingletonRef.EnableMainMusic(true);
			Debug.Log("444444444444444444");
		}
	}
	public void PrivacyPolicyClicked()
	{
		Application.OpenURL("https://docs.google.com/document/d/PRIVACY_POLICY_DOCUMENT_ID/edit");
	}
}
