/*
 * The camera orbits the target at a fixed distance. A one-finger drag adds yaw from horizontal
 * movement and pitch from vertical movement, and pitch is clamped to the given limits. The last
 * yaw step keeps being applied after the finger lifts and only slowly decays, which gives the view
 * momentum.
 */
using UnityEngine;

public class TouchCameraVer2 : MonoBehaviour
{
	public Transform target;
    float distance = 10.0f;
    public float xSpeed = 10.0f;
    public float ySpeed = 6.0f;

    public float yMinLimit;
    public float yMaxLimit;

    private float x = 0.0f;
    private float y = 0.0f;
    Touch touch;
    Vector2 IntialTouchPos = Vector2.zero, RelativeTouchPos = Vector2.zero;

    public bool isClamp = true;
    /// <summary>
    /// Temp_x and Temp_y are the per-frame yaw and pitch steps, applied every frame even with no
    /// touch. From the start, yaw turns 0.3 degrees per frame and pitch rises 0.03 per frame until
    /// it hits yMaxLimit.
    /// </summary>
    float Temp_x = 0.3f;
    float BufferTempX ;
    float Temp_y = -0.03f;

    // Use this for initialization
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        // The orbit distance comes from where the camera and target are placed in the scene.
        distance = Vector3.Distance(transform.position, target.position);

        y = ClampAngle(y, yMinLimit, yMaxLimit);

        transform.rotation = Quaternion.Euler(y, x, 0);
        transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
        
    }

    void LateUpdate()
    {
        if (target)
        {
            if (Input.touchCount > 0)
            {
                touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        // Each frame's drag is measured against the previous frame's touch
                        // position, not the first touch.
                        IntialTouchPos = touch.position;
                    }
                    if (touch.phase == TouchPhase.Moved)
                    {
                        Vector3 tempTouchVect = GetComponent<Camera>().ScreenToViewportPoint(touch.position);

                        // Only drags in the middle band of the screen, from viewport y 0.2 to
                        // 0.88, change the steps. The reference position still updates below, so
                        // leaving the band causes no jump.
                        if (tempTouchVect.y >= 0.2f && tempTouchVect.y <= 0.88f)
                        {
                            RelativeTouchPos = touch.position - IntialTouchPos;

                            Temp_x = RelativeTouchPos.x * Time.deltaTime * xSpeed;
                            Temp_y = RelativeTouchPos.y * Time.deltaTime * ySpeed;
                        }
                        IntialTouchPos = touch.position;

                    }

                }

            }
             
            
            // A yaw step larger than 1.5 degrees is replaced by the last accepted step. If the
            // step was 0.4 and a flick gives 2.0, 0.4 is kept.
            if(Mathf.Abs(Temp_x) > 1.5f)
            {
                Temp_x = BufferTempX;
            }
            else
            {
                BufferTempX = Temp_x;
            }

            if(Input.touchCount <= 0)
            {
                // With no touch, only a positive yaw step above 0.2 decays, by deltaTime/5 per
                // frame, which is about 0.0033 at 60 fps. Negative steps and the pitch step stay
                // as they are.
                if(Temp_x > 0.2f)
                {
                    Temp_x -=  Time.deltaTime/5.0f;
                }
               
            }

            x += Temp_x;
            
            y -= Temp_y;

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            transform.rotation = Quaternion.Euler(y, x, 0);
            transform.position = Quaternion.Euler(y, x, 0) * new Vector3(0.0f, 0.0f, -distance) + target.position;

        }
        
    }

    public void ShowAnimation()
    {

    }
    public static void DisableAnimation()
    {

    }
    /// <summary>
    /// Wraps the angle by 360 at most once and then clamps it; for example, 370 becomes 10 before
    /// clamping.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }


}
