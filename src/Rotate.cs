using UnityEngine;

public class Rotate : MonoBehaviour {

	private float RotationSpeed ;

	public float WheelSpeed = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		RotationSpeed  += Time.deltaTime * WheelSpeed;

		// The per-frame angle is clamped to 10 through 45 degrees, so it starts at 10 and never
		// goes below it.
		if (RotationSpeed >= 45) {
			RotationSpeed = 45;		
		}
		if (RotationSpeed <= 10) {
			RotationSpeed=10;
		}

		Debug.Log (RotationSpeed);
		// The rotation is applied in degrees per frame and not scaled by frame time, so the spin
		// rate follows the frame rate.
		transform.Rotate (RotationSpeed, 0, 0);
	}
}
