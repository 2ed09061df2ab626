using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the best score for each mode and saves the chosen mode before the race scene loads.
/// </summary>
public class ModeSelectionManager : MonoBehaviour 
{
	public Text OneWayText;
	public Text TwoWayText;
	public Text TimerText;
	// Use this for initialization
	void Awake()
	{
		Singleton.SingletonRef.CurrentScene = Constants.ModeSelectionScreen;
	}
	void Start () 
	{
		float SelectedModeBestScore = Singleton.SingletonRef.GetBestOneWayScore();
		// A score of zero or less leaves the label's default text; "F0" rounds to a whole number.
		if( SelectedModeBestScore > 0)
		{
			OneWayText.text = "Best Score: "+ SelectedModeBestScore.ToString("F0");
		}
		
		SelectedModeBestScore = Singleton.SingletonRef.GetBestTwoWayScore();
		if( SelectedModeBestScore > 0)
			TwoWayText.text = "Best Score: "+ SelectedModeBestScore.ToString("F0");
		
		SelectedModeBestScore = Singleton.SingletonRef.GetBestTimerScore();
		if( SelectedModeBestScore > 0)
			TimerText.text = "Best Score: "+ SelectedModeBestScore.ToString("F0");
	}
	void Update () 
	{
	
	}
	public void ModeSelected(int Mode_)
	{
		// 1 is one-way, 2 two-way, 3 timer; any other value changes nothing and loads no scene.
		switch(Mode_)	
		{
		case 1:
			Singleton.SingletonRef.GameModeSelected = 1;// OneWay Mode
			break;
		case 2:
			Singleton.SingletonRef.GameModeSelected = 2;// TwoWay Mode
			break;
		case 3:
			Singleton.SingletonRef.GameModeSelected = 3;// Timer Mode
			break;
		}
		
		//LoadNextScene
		if(Mode_ >= 1 && Mode_ <= 3)
		{
			Application.LoadLevel(Constants.EnvSelectionScreen);
		}
	}
	public void BackPressed()
	{
		Application.LoadLevel(Constants.GarageScreen);// Main Menu LEVEL
	}
}
