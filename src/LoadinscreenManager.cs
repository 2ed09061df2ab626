using UnityEngine;

public class LoadinscreenManager : MonoBehaviour {


	void Awake () {

	}

	/// <summary>
	/// Loads on the first frame, so the loading screen shows only while that scene loads.
	/// </summary>
	void Start () {
		Application.LoadLevel(Constants.GameplayScreen);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
