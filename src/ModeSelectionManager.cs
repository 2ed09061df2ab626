/*
 * Shows the best score for each of the three game modes, stores the mode the player picks in the
 * Singleton and moves on to environment selection, or goes back to the garage.
 */
using UnityEngine;
using UnityEngine.UI;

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
		// A score of 0 or less keeps the label text set in the scene; others are rounded to whole
		// numbers by F0, e.g. 1234.6 shows as Best Score: 1235.
		float SelectedModeBestScore = Singleton.SingletonRef.GetBestOneWayScore();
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
		// Only the three game modes are taken; any other value changes nothing and loads no scene.
		switch(Mode_)	
		{
		case Constants.OneWay_Mode:
			Singleton.SingletonRef.GameModeSelected = Constants.OneWay_Mode;
			break;
		case Constants.TwoWay_Mode:
			Singleton.SingletonRef.GameModeSelected = Constants.TwoWay_Mode;
			break;
		case Constants.Timer_Mode:
			Singleton.SingletonRef.GameModeSelected = Constants.Timer_Mode;
			break;
		}
		
		//LoadNextScene
		if(Mode_ >= Constants.OneWay_Mode && Mode_ <= Constants.Timer_Mode)
		{
			Application.LoadLevel(Constants.EnvSelectionScreen);
		}
	}
	public void BackPressed()
	{
		Application.LoadLevel(Constants.GarageScreen);// Main Menu LEVEL
	}
}
