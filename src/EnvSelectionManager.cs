/*
 * Drives the environment selection screen. It reads the desert and night unlock flags from the
 * singleton, shows a price button and lock for each locked environment, and lets the player buy
 * one with coins or pick one that is unlocked. Picking a mode stores the environment in the
 * singleton and loads the loading screen. Start relies on the audio sources and flags that Awake
 * gathers.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnvSelectionManager : MonoBehaviour {

	public GameObject[] CurrencyButtons;
	public GameObject[] Locks;
	public Text TotalBalanceText;
	public Text DesertCostText;
	public Text CityNightCostText;
	/// <summary>
	/// Unlock flags are kept as ints: 0 means locked and 1 means unlocked, matching the singleton's
	/// getters.
	/// </summary>
	int isDesertUnlocked;
	int isNightUnlocked;
	AudioSource[] AudioBuffer = new AudioSource[2];

	void Awake(){

		Singleton.SingletonRef.CurrentScene = Constants.EnvSelectionScreen;

		// Replaces the preallocated array. The code expects at least two AudioSources on this
		// object, with slot 0 for a purchase and slot 1 for the screen's start sound.
		AudioBuffer = this.transform.GetComponents<AudioSource>();

		isDesertUnlocked = Singleton.SingletonRef.isDesertEnvUnlocked();
		isNightUnlocked = Singleton.SingletonRef.isNightEnvUnlocked();

	}
	// Use this for initialization
	void Start () {
		
		if (Singleton.SingletonRef.GetGameSound() == 1) {
			AudioBuffer[1].Play();
		}

		if (isDesertUnlocked == 0) {
			DesertCostText.text = "" + Constants.DesertEnvCost;
			CurrencyButtons [0].SetActive (true);
			Locks [0].SetActive (true);
		} else {
			CurrencyButtons [0].SetActive (false);
			Locks [0].SetActive (false);
		}
		if (isNightUnlocked == 0) {
			CityNightCostText.text = "" + Constants.CityNightEnvCost;
			CurrencyButtons [1].SetActive (true);
			Locks [1].SetActive (true);
		} else {
			CurrencyButtons [1].SetActive (false);
			Locks [1].SetActive (false);
		}

		TotalBalanceText.text = "" + Singleton.SingletonRef.TotalCoinBalance;
	}
	public void ModeSelected(int Mode_){
		bool Selected = false;
		// Mode 0 is always available, while modes 1 and 2 need their flag set to 1. Any other
		// value, or a locked mode, leaves Selected false so nothing loads.
		switch (Mode_) {
		case 0:
			Selected = true;
			Singleton.SingletonRef.EnviornmentSelected = Constants.CountrySide_Mode;
			Debug.Log("selected env "+ Singleton.SingletonRef.EnviornmentSelected);
			break;
		case 1:
			if (isDesertUnlocked == 1) {
				
				Selected = true;
				Singleton.SingletonRef.EnviornmentSelected = Constants.DesertSide_Mode;
				Debug.Log("selected env "+ Singleton.SingletonRef.EnviornmentSelected);
			}
			break;
		case 2:
			if (isNightUnlocked == 1) {
				Selected = true;
				Singleton.SingletonRef.EnviornmentSelected = Constants.Night_Mode;
				Debug.Log("selected env "+ Singleton.SingletonRef.EnviornmentSelected);
			}
			break;
		}
		if (Selected) {
			Application.LoadLevel(Constants.LoadingScreen);
		}
	}
	public void BackPressed(){
		Application.LoadLevel(Constants.ModeSelectionScreen);
	}
	public void CurrencyButtonClicked(int CurrencyButtonIndex_)
	{
		// Button indexes here are 1 and 2, while the CurrencyButtons and Locks arrays use 0 and 1
		// for the same environments.
		if (CurrencyButtonIndex_ == 1) {
			if(Singleton.SingletonRef.GetTotalCoinBalance() >= Constants.DesertEnvCost){
				// The price is taken only when the balance covers it; otherwise the click does
				// nothing.
				Singleton.SingletonRef.UpdateTotalCoinBalance(Singleton.SingletonRef.TotalCoinBalance - Constants.DesertEnvCost);
				TotalBalanceText.text = "" + Singleton.SingletonRef.TotalCoinBalance;

				CurrencyButtons[0].SetActive(false);
				Locks[0].SetActive(false);
				Singleton.SingletonRef.SetDesertEnvUnlocked();
				isDesertUnlocked = 1;
				if (Singleton.SingletonRef.GetGameSound() == 1) {
					AudioBuffer[0].Play();
				}
			}
		}
		if (CurrencyButtonIndex_ == 2) {
			if(Singleton.SingletonRef.GetTotalCoinBalance() >= Constants.CityNightEnvCost){
				Singleton.SingletonRef.UpdateTotalCoinBalance(Singleton.SingletonRef.TotalCoinBalance - Constants.CityNightEnvCost);
				TotalBalanceText.text = "" + Singleton.SingletonRef.TotalCoinBalance;

				CurrencyButtons[1].SetActive(false);
				Locks[1].SetActive(false);
				Singleton.SingletonRef.SetNightEnvUnlocked();
				isNightUnlocked = 1;
				if (Singleton.SingletonRef.GetGameSound() == 1) {
					AudioBuffer[0].Play();
				}
			}
		}
	}
}
