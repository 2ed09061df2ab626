/*
 * While the game runs, the camera holds its x and y and stays relativeDistance behind the player
 * car on z. After a collision it keeps drifting forward by the last frame's step, clamped, until
 * the result screen shows.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public static CameraController CameraControllerRef;
    Transform CarTransform;
    public float relativeDistance = 1f;
    /// <summary>
    /// The position before the latest follow step; after a collision, the z gap between it and the
    /// current position gives the last per-frame movement.
    /// </summary>
    Vector3 LastCameraPosition;
    float difference;

    bool isDifferenceCalculated;


    void Awake()
    {
        CameraControllerRef = this;
    }
	void Start () {
        LastCameraPosition = transform.position;
	}
	
	void Update ()
    {
        
        if(GameManager.GameManagerRef.GetPlayerCar()!=null)
        {
            if(!GameManager.GameManagerRef.isCarCollided)
            {
                CarTransform = GameManager.GameManagerRef.GetPlayerCar().transform;
                LastCameraPosition = transform.position;
                transform.position = new Vector3(transform.position.x, transform.position.y, CarTransform.position.z - relativeDistance);
			}
            else
            {
                if(!isDifferenceCalculated)
                {
                    // Measured once and clamped to between 0.2 and 3. A last step of 5 drifts at 3
                    // per frame, and a step of zero or less drifts at 0.2.
                    difference = transform.position.z - LastCameraPosition.z;
					if(difference <=0)
					{
						difference = 0.2f;
					}
					if(difference >=3)
					{
						difference = 3;
					}
                    isDifferenceCalculated = true;
                }
                // Drift stops while the result screen is showing.
                if(!GameManager.GameManagerRef.isShowResultScreen)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y,transform.position.z +difference);
                }
            }
        }
	}
    public Camera GetGameCamera()
    {
        return gameObject.GetComponent<Camera>();
    }
    /// <summary>
    /// Passing true enables the AudioListener and false silences it.
    /// </summary>
    public void PauseAudio(bool Status_)
    {
        GetComponent<AudioListener>().enabled = Status_;
    }
}
