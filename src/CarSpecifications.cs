using UnityEngine;

/// <summary>
/// Holds no state and has no behaviour in Start or Update.
/// </summary>
public class CarSpecifications : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
