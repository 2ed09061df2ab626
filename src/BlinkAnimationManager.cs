using UnityEngine;

public class BlinkAnimationManager : MonoBehaviour {

	public bool isShowCar;
	bool isCarShowing;

	public GameObject CarObj;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only acts on a change of isShowCar, so SetActive runs once per switch rather than every
		// frame.
		if(isShowCar && !isCarShowing){
			isCarShowing = true;
			CarObj.SetActive(true);
		}
		if(isCarShowing && !isShowCar)
		{
			isCarShowing = false;
			CarObj.SetActive(false);
		}
	}
}
