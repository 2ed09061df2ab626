using UnityEngine;

public class GarageCamera : MonoBehaviour {


	Animator CameraAnimInfo ;

	/// <summary>
	/// The play state is checked in Awake, so the camera is already moving when the scene returns
	/// after Play was pressed.
	/// </summary>
	void Awake(){
		CameraAnimInfo = this.transform.gameObject.GetComponent<Animator>();
		if (Singleton.SingletonRef.isPlayButtonPressed) {
			CameraAnimInfo.SetBool ("CameraMove", true);
		}
	}


	// Use this for initialization
	void Start () {
		              
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Needs a bool parameter named CameraMove in the Animator.
	/// </summary>
	public void SetCameraAfterPlay(){
		CameraAnimInfo.SetBool ("CameraMove", true);
	}
}
