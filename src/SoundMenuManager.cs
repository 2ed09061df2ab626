/*
 * Menu sound effects play from the AudioSource components on this same object, each effect at a
 * fixed index. A sound plays only when Singleton's sound setting is 1.
 */
using UnityEngine;

public class SoundMenuManager : MonoBehaviour {

	public static SoundMenuManager SoundMenuManagerRef;
	AudioSource [] AudioBuffer;
	/// <summary>
	/// Indices 0 to 5 refer to the component order on the object, so at least six AudioSources must
	/// be attached in the matching order.
	/// </summary>
	int ButtonClickIndex = 0;
	int CarSpwanIndex = 1;
	int UPgradeSndIndex = 2;
	int CoinUpgradeIndex = 3;
	int CustomizationIndex = 4;
	int CarSlideIndex = 5;
	

	void Awake()
	{
		SoundMenuManagerRef = this;
		// GetComponents returns the sources in the order they sit on the object, and that order
		// decides which clip each index plays.
		AudioBuffer = GetComponents<AudioSource>();
	}
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	//****************************************//
	#region Button Click Sound
	public void ButtonClickSound()
	{
		// Any sound setting other than 1 keeps the effect silent.
		if(Singleton.SingletonRef.GetGameSound() == 1)
		{
			AudioBuffer[ButtonClickIndex].Play();
		}
	}
	#endregion
	//****************************************//

	//****************************************//
	#region Car Spawn
	public void CarSpwanSound()
	{
		if(Singleton.SingletonRef.GetGameSound() == 1)
		{
			AudioBuffer[CarSpwanIndex].Play();
		}
	}
	#endregion
	//****************************************//
    #region Upgrade Car Sound

	public void UpgradeSound()
	{
		if(Singleton.SingletonRef.GetGameSound() == 1)
		{
			AudioBuffer[UPgradeSndIndex].Play();
		}
	}
	
	#endregion  
	//****************************************//
	#region Coin Upgrade Sound

	public void CoinSound()
	{
		if(Singleton.SingletonRef.GetGameSound() == 1)
		{
			AudioBuffer[CoinUpgradeIndex].Play();
		}

	}
	#endregion
	//****************************************//
	#region Customization Sound
	public void CustomizationSound()
	{
		if(Singleton.SingletonRef.GetGameSound() == 1)
		{
			AudioBuffer[CustomizationIndex].Play();
		}
	}

    #endregion
    //****************************************//
	#region Car Slide Sound
	public void SlideSound()
	{
		if(Singleton.SingletonRef.GetGameSound() == 1)
		{
			AudioBuffer[CarSlideIndex].Play();
		}
	}

    #endregion
}
