/*
 * Drives the player's car. Update turns the rigidbody's forward velocity into an integer speed and
 * reads pedal and steering input into the ApplyForce and ApplyBreak flags. It also shifts gears
 * and moves the car sideways. FixedUpdate turns those flags into forces taken from a five-gear
 * table that Start builds from per-car attributes. Skid marks, smoke, lights, horn and a
 * speed-following engine pitch all hang off the same speed value. Triggers with traffic end the
 * run or dash and respawn the car, while timers and overtake combos feed the GameManager's score
 * totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleCarController : MonoBehaviour {

    Rigidbody rb;

    public int CurrentCarSpeed;
    int DefaultSpeed;

    public GameObject CarUpperBody;
    public GameObject[] CarWheels;
    public GameObject FrontLights;

    bool isDefaultSpeedReached = false;

    public GameObject[] SkidMarks;
    bool ApplyForce = false, ApplyBreak = false;

    public ParticleSystem psSmokeLeft, psSmokeRight;

    /// <summary>
    /// Positions in AudioBuffer, which Awake fills from the object's AudioSource components in
    /// their order. The largest index used is 5, so six sources are expected in this order.
    /// </summary>
    int EngineSoundIndex = 0, HornSoundIndex = 1, SkidSoundIndex = 2, OvertakeSoundIndex = 3, CollisionSoundIndex = 4, DashedSoundIndex = 5;

    /// <summary>
    /// Points for the current overtake. CheckOverCombo raises it by 100 per combo step up to 700,
    /// and a dash sets it back to zero.
    /// </summary>
    int OvertakeValue = 0;

    public GameObject ExplosionEffect;
    public GameObject BackLight;
    bool isPlayerCarDashed = false;
    bool isBrakingLightOn = false;

    /// <summary>
    /// Seconds spent at speed 100 or more in the current high-speed run. The value moves into the
    /// GameManager total when speed drops or the car crashes.
    /// </summary>
    float Above100KmhTime;
    bool is100KmhCheckStarted;
    bool isScoreRecored;

    /// <summary>
    /// Seconds spent on the left side of the road above DefaultSpeed. The first second of each stay
    /// is not counted.
    /// </summary>
    float OppositeDirectionTime = 0;
    bool isOppositeDirectionTimeStarted;
    bool isGearChanging = false;
    /// <summary>
    /// Engine pitch target during a gear change, set 0.075 below the pitch at the moment of
    /// shifting.
    /// </summary>
    float GearChangeReducePitchValue = 0;
    float LeftRightArowMovementValue = 0;
    float RotationSpeed;

    /// <summary>
    /// CarDefaultSpeed, CarMaxSpeed and StepPerSpeed are filled on the first unpaused EngineSound
    /// call, guarded by isFristTime.
    /// </summary>
    float CarDefaultSpeed, CarMaxSpeed, StepPerSpeed, MovementSpeed = 1;
    float PitchMin = 0.2f, PitchMax = 1.1f;
    bool isFristTime = false;

    /// <summary>
    /// Awake replaces this with the array of all AudioSource components, so the initial length of 3
    /// does not limit it.
    /// </summary>
    AudioSource[] AudioBuffer = new AudioSource[3];
    int OverTakeCount = 0;
     float LastOverTakeTime;
    float CurrentOVerTakeTime;

    //Customization
    public int MyCarID = -1;
    /// <summary>
    /// Per-car attributes read from CarProperties in Start; they hold -1 until then.
    /// </summary>
    int TopSpeed = -1; 
    float MaxForce = -1;
    float Handling = -1;
    float BreakingForce = -1;

    /// <summary>
    /// Current gear, 1 to 5, used as the index into the AllowableSpeed, AllowableForce and
    /// AllowableBodyTilt tables.
    /// </summary>
    int Gear = 1;
    /// <summary>
    /// Half-width of the road in x; the car is clamped to plus or minus this value.
    /// </summary>
    float BoundaryPos = 4f;
    public float BodyTiltLimit = 3f;

    void Awake()
    {
        AudioBuffer = GetComponents<AudioSource>();
    }
    // Use this for initialization
    void Start () {
        rb = this.transform.GetComponent<Rigidbody>();
        SetCurrentCarColor();
        TopSpeed        = CarProperties.GetSpeedMaxAttribute(MyCarID);
        MaxForce        = CarProperties.GetAcclerationAttribute(MyCarID);
        Handling        = CarProperties.GetHandlingAttribute(MyCarID);
        BreakingForce   = CarProperties.GetBrakingAttribute(MyCarID);
        // Must run after the four attributes are read, because it builds the gear tables and
        // DefaultSpeed from TopSpeed and MaxForce.
        SetValueAsPerGear();
        // Clears the respawn request flag that RespawnDelay sets.
        GameManager.GameManagerRef.isPlayerCarRespawnRequired = false;
        // Starting point for the 4 s combo window in CheckOverCombo, so an overtake within 4 s of
        // spawning already counts as a combo step.
        LastOverTakeTime = Time.time;
    }

    void FixedUpdate()
    {   
        // No forces are applied while crashed or dashed; OnTriggerEnter also makes the body
        // kinematic in those cases.
        if (!GameManager.GameManagerRef.isCarCollided && !isPlayerCarDashed)
        {
            //Default Increasing Speed
            if (!isDefaultSpeedReached)
            {
                // Until DefaultSpeed is reached, the car is pushed with the current gear's force
                // whether or not the game has started. Update clears isDefaultSpeedReached again
                // whenever speed falls below DefaultSpeed.
                rb.AddForce(transform.forward * GetAllowableForce() * Time.deltaTime);
                if (CurrentCarSpeed >= DefaultSpeed)
                {
                    isDefaultSpeedReached = true;
                }
            }
            //Dynamic Speed Control
            else
            {
                if (GameManager.GameManagerRef.isStartGame)
                {
                    if (ApplyForce)
                    {
                        // Accelerating adds no force at or above TopSpeed. It also ends any skid
                        // marks or skid sound left from braking or hard steering.
                        if (CurrentCarSpeed < TopSpeed)
                        {
                            rb.AddForce(transform.forward * GetAllowableForce() * Time.deltaTime);
                        }
                        SkidMarks[0].SetActive(false);
                        SkidMarks[1].SetActive(false);
                        AudioBuffer[SkidSoundIndex].Stop();
                    }
                    else if (!ApplyBreak && CurrentCarSpeed > DefaultSpeed)
                    {
                        // With neither pedal held above DefaultSpeed, the braking force scaled by
                        // frame time acts as a gentle drag back towards DefaultSpeed.
                        rb.AddForce(transform.forward * GetBreakingForce() * Time.deltaTime);
                    }

                    if (ApplyBreak)
                    {
                        EmitSmoke();
                        if (CurrentCarSpeed > DefaultSpeed)
                        {
                            // Held braking applies the full braking force with no frame-time
                            // scaling, which is much stronger than the coasting drag. It then
                            // re-picks the gear for the lower speed.
                            rb.AddForce(transform.forward * GetBreakingForce());
                            SetAppropriateGear();
                            //SkidMarks
                            if (CurrentCarSpeed > 60)
                            {
                                SkidMarks[0].SetActive(true);
                                SkidMarks[1].SetActive(true);
                                if (!AudioBuffer[SkidSoundIndex].isPlaying)
                                {
                                    if (Singleton.SingletonRef.GetGameSound() == 1)
                                        AudioBuffer[SkidSoundIndex].Play();
                                }
                            }
                            else
                            {
                                SkidMarks[0].SetActive(false);
                                SkidMarks[1].SetActive(false);
                                if (Singleton.SingletonRef.GetGameSound() == 1)
                                    AudioBuffer[SkidSoundIndex].Stop();
                            }
                        }
                    }
                    else
                    {
                        DisableSmoke();
                    }
                }
            }

            //Adding Score
            if (GameManager.GameManagerRef.isStartGame)
            {
                // While the game runs, each physics step adds a quarter point to the score.
                GameManager.GameManagerRef.Score += 0.25f;
            }

            if (Singleton.SingletonRef.GetGameSound() == 1)
                EngineSound();
        }
    }

    public void ShowBarkingLightsStatus()
    {
        // Only the red channel of the back light's material changes: 255 while braking and 128
        // otherwise. The material is written only when the state flips, not every frame.
        Color32 Temcolor = BackLight.GetComponent<MeshRenderer>().material.color;
        if (HudController.HudObj.Braking() == true)
        {
            if (!isBrakingLightOn)
            {
                isBrakingLightOn = true;
                Temcolor.r = 255;
                BackLight.GetComponent<MeshRenderer>().material.color = Temcolor;
            }
        }
        if (HudController.HudObj.Braking() == false)
        {
            if (isBrakingLightOn)
            {
                isBrakingLightOn = false;
                Temcolor.r = 128;
                BackLight.GetComponent<MeshRenderer>().material.color = Temcolor;
            }
        }
    }
    public void Update()
    {
        
        // Projecting velocity into local space keeps the forward component, so reversing gives a
        // negative speed. The int cast truncates the result.
        Vector3 localVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        CurrentCarSpeed = (int)(localVelocity.z / Constants.MPH_Divider);
        //Input Manager
        if (GameManager.GameManagerRef.isStartGame)
        {
            if (!GameManager.GameManagerRef.isCarCollided && !isPlayerCarDashed)
            {
                // Falling below DefaultSpeed hands control back to the automatic push in
                // FixedUpdate, and pedal input is ignored until that speed is regained.
                if (CurrentCarSpeed < DefaultSpeed)
                {
                    isDefaultSpeedReached = false;
                }

                if (isDefaultSpeedReached)
                {
                    // Both flags are recomputed every frame. Braking is checked last, so holding
                    // both pedals brakes.
                    ApplyForce = false;
                    ApplyBreak = false;
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        if (HudController.HudObj.Accelerating())
                        {
                            ApplyForce = true;
                            ApplyBreak = false;
                            // Upshift when the speed reaches the current gear's limit; shifts from
                            // gear 2 upward also start the engine pitch dip. Example with TopSpeed
                            // 200: gear 1 shifts at 50, gear 2 at 80, gear 3 at 120 and gear 4 at
                            // 160.
                            if (CurrentCarSpeed >= GetAllowableSpeed())
                            {
                                if (Gear < 5)
                                {
                                    if (Gear >= 2)
                                    {
                                        GearChangeReducePitchValue = AudioBuffer[EngineSoundIndex].pitch - 0.075f;
                                        isGearChanging = true;
                                    }
                                    Gear++;
                                }
                            }
                        }

                        if (HudController.HudObj.Braking())
                        {
                            ApplyForce = false;
                            ApplyBreak = true;
                        }
                    }
                    else
                    {
                        // Off Android, both the vertical axis and the on-screen pedals work.
                        if (Input.GetAxis("Vertical") > 0 || HudController.HudObj.Accelerating())
                        {
                            ApplyForce = true;
                            ApplyBreak = false;
                            if (CurrentCarSpeed >= GetAllowableSpeed())
                            {
                                if (Gear < 5)
                                {
                                    if (Gear >= 2)
                                    {
                                        GearChangeReducePitchValue = AudioBuffer[EngineSoundIndex].pitch - 0.075f;
                                        isGearChanging = true;
                                    }
                                    Gear++;
                                }
                            }
                        }

                        if (Input.GetAxis("Vertical") < 0 || HudController.HudObj.Braking())
                        {
                            ApplyForce = false;
                            ApplyBreak = true;
                        }
                    }

                    // The brake light is only updated while the car is at or above DefaultSpeed.
                    ShowBarkingLightsStatus();
                }

                LeftRightCarMovement();

                UpperBodyGearAnimation();

                CarWheelRotationVisual();

                UpdateHornVisual();

                CheckOver100Kmh();
                CheckOverOppositeDirection();

            }

            else
            {
                // After a crash or dash, the running timers are added to the totals once. The
                // opposite-lane timer counts only once started and has its first second removed,
                // the same as CheckOverOppositeDirection does.
                if (!isScoreRecored)
                {
                    isScoreRecored = true;
                    GameManager.GameManagerRef.KeepAbove100KMH += Above100KmhTime;
                    if (isOppositeDirectionTimeStarted)
                        GameManager.GameManagerRef.OppositeDirections += (OppositeDirectionTime - 1);
                }
            }

            //Stop the car if time runs out
            if (GameManager.GameManagerRef.IsTimerRunsOut())
            {
                // Making the body kinematic freezes the car in place once time is up.
                rb.isKinematic = true;
                AudioBuffer[EngineSoundIndex].Stop();
            }
        }
    }

    public void CheckOver100Kmh()
    {
        // Each frame at speed 100 or more adds the frame time and shows the running total on the
        // HUD.
        if (CurrentCarSpeed >= 100)
        {
            is100KmhCheckStarted = true;
            Above100KmhTime += Time.deltaTime;
            HudController.HudObj.ShowHighSpeedText(Above100KmhTime);
        }

        if (CurrentCarSpeed < 100)
        {
            // A finished high-speed run is added to the total once, then the timer resets, so
            // separate runs add up. Example: 3 s above 100, a drop, then 2 s above 100 adds 5 s.
            if (is100KmhCheckStarted)
            {
                GameManager.GameManagerRef.KeepAbove100KMH += Above100KmhTime;
                Debug.Log(GameManager.GameManagerRef.KeepAbove100KMH);
                HudController.HudObj.DisableHighSpeedText();
            }
            Above100KmhTime = 0;
            is100KmhCheckStarted = false;
        }
    }

    public void CheckOverOppositeDirection()
    {
        // An x at or below -0.1 counts as the opposite side. Time only accrues above DefaultSpeed,
        // so slowing down pauses the timer without resetting it.
        if (this.transform.position.x <= -0.1f && CurrentCarSpeed > DefaultSpeed)
        {
            OppositeDirectionTime += Time.deltaTime;
            // The first second is a grace period, so the HUD and the total get the time minus 1.
            // Example: 3.5 s on the left adds 2.5 s.
            if (OppositeDirectionTime >= 1)
            {
                isOppositeDirectionTimeStarted = true;
                HudController.HudObj.ShowOtherDirectionTime(OppositeDirectionTime - 1);
            }
        }
        // The timer resets only at x of 0 or more, so between -0.1 and 0 it neither runs nor
        // resets.
        if (this.transform.position.x >= 0)
        {
            if (isOppositeDirectionTimeStarted)
            {
                GameManager.GameManagerRef.OppositeDirections += (OppositeDirectionTime - 1);
                HudController.HudObj.DisableDirectionTime();
            }
            OppositeDirectionTime = 0;
            isOppositeDirectionTimeStarted = false;
        }
    }

    void EmitSmoke()
    {
        if (psSmokeLeft != null)
        {
            // Smoke needs a speed more than 10 above DefaultSpeed. Only the left system's state is
            // checked, and both systems are started or stopped together.
            if (CurrentCarSpeed > DefaultSpeed + 10)
            {
                if (!psSmokeLeft.isPlaying)
                {
                    psSmokeLeft.Play();
                    psSmokeRight.Play();
                }
            }
            else
            {
                DisableSmoke();
            }
        }
    }

    void DisableSmoke()
    {
        if (psSmokeLeft != null && psSmokeLeft.isPlaying)
        {
            psSmokeLeft.Stop();
            psSmokeRight.Stop();
        }
    }

    void UpperBodyGearAnimation()
    {

        // The body pitches nose down by 2 degrees while accelerating, except during a gear change.
        Vector3 v = CarUpperBody.transform.eulerAngles;
        //Gear Change Visual
        if (ApplyForce && !isGearChanging)
        {
            v.x = -2f;
        }
        else
        {
            v.x = 0f;
        }

        if (isGearChanging)
        {
            // Each frame the pitch moves a frame-time fraction of the way toward the dip target.
            // EngineSound skips its own pitch update while isGearChanging is set.
            AudioBuffer[EngineSoundIndex].pitch = Mathf.Lerp(AudioBuffer[EngineSoundIndex].pitch, GearChangeReducePitchValue, Time.deltaTime);
            // A new 0.5 s Delay starts every frame the flag is set, and the first one to finish
            // clears it.
            StartCoroutine(Delay(0.5f));
        }

        CarUpperBody.transform.eulerAngles = v;
    }

    IEnumerator Delay(float time_)
    {
        yield return new WaitForSeconds(time_);
        isGearChanging = false;
    }

    void LeftRightCarMovement()
    {
        // Steering strength is refreshed from the current speed before it is used.
        SetAllowableSteering();
        Vector3 v = transform.position;

        Vector3 eulerangles = CarUpperBody.transform.eulerAngles;
        //Left Right Movement
        if (Application.platform == RuntimePlatform.Android)
        {
            //Tilt
            if (GameManager.GameManagerRef.isTiltControlEnabled)
            {
                // Tilt steering moves the car sideways by accelerometer x times frame time times
                // steering. Body roll uses the gear's tilt factor and is clamped to 8 degrees.
                // Example: accel 0.5, frame 0.02 s and tilt 1500 give 15, clamped to 8.
                v.x += Input.acceleration.x * Time.deltaTime * GetAllowableSteering();
                eulerangles.z = Input.acceleration.x * Time.deltaTime * GetAllowableUpperBodyTilt();

                if (Mathf.Abs(eulerangles.z) >= 8f)
                {
                    if (eulerangles.z < 0)
                        eulerangles.z = -8f;
                    else
                        eulerangles.z = 8f;
                }
            }

            //Arrow
            else
            {
                if (HudController.HudObj.isLeftArrowPressed())
                {
                    // Arrow steering builds up while a button is held, adding frame time times the
                    // arrow factor each frame. The value is zeroed when neither button is pressed.
                    LeftRightArowMovementValue += Time.deltaTime * GetAllowableArrowMovement() * -1;
                }
                else if (HudController.HudObj.isRightArrowPressed())
                {
                    LeftRightArowMovementValue += Time.deltaTime * GetAllowableArrowMovement() * 1;
                }
                else if (!HudController.HudObj.isRightArrowPressed() || !HudController.HudObj.isLeftArrowPressed())
                {
                    LeftRightArowMovementValue = 0;
                }

                v.x += LeftRightArowMovementValue;
                // Roll is 100 degrees per unit of sideways step, opposite in sign, clamped to 8
                // degrees.
                eulerangles.z = LeftRightArowMovementValue * -100;
                if (Mathf.Abs(eulerangles.z) >= 8f)
                {
                    if (eulerangles.z < 0)
                        eulerangles.z = -8f;
                    else
                        eulerangles.z = 8f;
                }
            }
        }
        else
        {
            // Keyboard steering rolls the body by -250 times the axis times frame time, clamped to
            // 5 degrees.
            v.x += Input.GetAxis("Horizontal") * Time.deltaTime * GetAllowableSteering();
            eulerangles.z = Input.GetAxis("Horizontal") * Time.deltaTime * -1 * 250;

            if (Mathf.Abs(eulerangles.z) >= 5f)
            {
                if (eulerangles.z < 0)
                    eulerangles.z = -5f;
                else
                    eulerangles.z = 5f;
            }
        }


        //Car heading Boundaries
        if (Mathf.Abs(v.x) >= (BoundaryPos - 0.5f))
        {
            eulerangles.z = 0;
        }

        if (Mathf.Abs(v.x) <= BoundaryPos)
        {
            if (CurrentCarSpeed >= 80)
            {
                // Hard tilt above speed 80 leaves skid marks; this check reads the accelerometer
                // on every platform.
                if (Mathf.Abs(Input.acceleration.x) > 0.2f)
                {
                    SkidMarks[0].SetActive(true);
                    SkidMarks[1].SetActive(true);
                    if (!AudioBuffer[SkidSoundIndex].isPlaying)
                    {
                        if (Singleton.SingletonRef.GetGameSound() == 1)
                            AudioBuffer[SkidSoundIndex].Play();
                    }
                }
                else
                {
                    SkidMarks[0].SetActive(false);
                    SkidMarks[1].SetActive(false);
                    AudioBuffer[SkidSoundIndex].Stop();
                }
            }
        }
        else
        {
            // Past the edge, x is clamped to plus or minus BoundaryPos and any skid marks and skid
            // sound end.
            if (v.x >= 0)
            {
                v.x = BoundaryPos;
            }
            else
            {
                v.x = -1 * BoundaryPos;
            }

            if(SkidMarks[0].activeSelf)
                SkidMarks[0].SetActive(false);
            if (SkidMarks[1].activeSelf)
                SkidMarks[1].SetActive(false);
            if (AudioBuffer[SkidSoundIndex].isPlaying)
                AudioBuffer[SkidSoundIndex].Stop();
        }

        transform.position = v;
        CarUpperBody.transform.eulerAngles = eulerangles;

    }

    /// <summary>
    /// Gear tables are indexed 1 to 5 by Gear; SetValueAsPerGear never sets slot 0.
    /// </summary>
    int[] AllowableSpeed = new int[6];

    public int GetAllowableSpeed()
    {
        return AllowableSpeed[Gear];
    }
    float[] AllowableForce = new float[6];
    public float GetAllowableForce()
    {
        return AllowableForce[Gear];
    }

    float[] AllowableBodyTilt = new float[6];

    public float GetAllowableUpperBodyTilt()
    {
        return AllowableBodyTilt[Gear];
    }

    /// <summary>
    /// Builds five gear bands from the car's attributes. Each gear's speed limit is a fraction of
    /// TopSpeed and its force a fraction of MaxForce, and the forces fall from gear 2 to gear 5.
    /// Example: TopSpeed 200 and MaxForce 3000 give limits 50, 80, 120, 160, 200 and forces 2000,
    /// 2700, 2250, 1500, 900.
    /// </summary>
    void SetValueAsPerGear()
    {
        //Force
        int index = 1;
        AllowableForce[index] = MaxForce / 1.5f;
        AllowableSpeed[index] = (int)(TopSpeed * 0.25f);
        // DefaultSpeed is the first gear's limit, a quarter of TopSpeed, truncated to an int.
        DefaultSpeed = AllowableSpeed[index];
        AllowableBodyTilt[index] = 1500;

        index = 2;
        AllowableForce[index] = MaxForce * 0.9f;
        AllowableSpeed[index] = (int)(TopSpeed * 0.4f);
        AllowableBodyTilt[index] = 1500;

        index = 3;
        AllowableForce[index] = MaxForce * 0.75f;
        AllowableSpeed[index] = (int)(TopSpeed * 0.6f);
        AllowableBodyTilt[index] = 1800;

        index = 4;
        AllowableForce[index] = MaxForce * 0.5f;
        AllowableSpeed[index] = (int)(TopSpeed * 0.8f);
        AllowableBodyTilt[index] = 2000;

        index = 5;
        AllowableForce[index] = MaxForce * 0.3f;
        AllowableSpeed[index] = TopSpeed;
        AllowableBodyTilt[index] = 2200;

    }

    float AllowableSteering = 1, AllowableArrowSteer = 1;

    /// <summary>
    /// Each later threshold overwrites the earlier ones, so the highest matching band wins.
    /// Example: speed 60 passes 20, 35 and 50, giving Handling + 5 and an arrow factor of 1.
    /// </summary>
    void SetAllowableSteering()
    {
        AllowableArrowSteer = 0.6f;
        AllowableSteering = Handling;
        if (CurrentCarSpeed > 20)
        {
            AllowableArrowSteer = 0.6f;
            AllowableSteering = Handling + 4f;
        }
        if (CurrentCarSpeed >= 35)
        {
            AllowableArrowSteer = 0.8f;
            AllowableSteering = Handling + 4.5f;
        }
        if (CurrentCarSpeed > 50)
        {
            AllowableArrowSteer = 1f;
            AllowableSteering = Handling + 5f;
        }
        if (CurrentCarSpeed > 78)
        {
            AllowableArrowSteer = 1;
            AllowableSteering = Handling + 6;
        }
    }
    public float GetAllowableSteering()
    {
        return AllowableSteering;
    }
    public float GetAllowableArrowMovement()
    {
        return AllowableArrowSteer;
    }

    float GetBreakingForce()
    {
        // Negated so that AddForce along transform.forward pushes backwards.
        return -1 * BreakingForce;
    }

    /// <summary>
    /// While braking, this picks the highest gear whose limit is below the speed. Example with
    /// limits 50, 80, 120, 160, 200: speed 90 gives gear 2. If no limit is exceeded, Gear is left
    /// as it is.
    /// </summary>
    void SetAppropriateGear()
    {
        for (int i = 1; i <= 5; i++)
        {
            if (CurrentCarSpeed > AllowableSpeed[i])
                Gear = i;
        }
    }

    void UpdateHornVisual()
    {
        // The front lights' active state doubles as the horn's playing state, so the horn plays
        // once per press and stops on release.
        if (HudController.HudObj.isHorn())
        {
            if (!FrontLights.activeSelf)
            {
                FrontLights.SetActive(true);
                if (Singleton.SingletonRef.GetGameSound() == 1)
                    AudioBuffer[HornSoundIndex].Play();
            }
        }
        else
        {
            if (FrontLights.activeSelf)
            {
                FrontLights.SetActive(false);
                AudioBuffer[HornSoundIndex].Stop();
            }
        }
    }

    void CarWheelRotationVisual()
    {
        // Wheels turn twice the speed in degrees per frame, capped at 45; the turn is not scaled
        // by frame time.
        RotationSpeed = CurrentCarSpeed * 2;
        if (RotationSpeed >= 45)
            RotationSpeed = 45;

        for (int i = 0; i < CarWheels.Length; i++)
        {
            CarWheels[i].transform.Rotate(RotationSpeed, 0, 0);
        }

    }

    public Vector3 GetCurrentPosition()
    {
        return transform.position;
    }

    public int GetCurrentCarSpeed()
    {
        return CurrentCarSpeed;
    }

    public int GetDefaultSpeed()
    {
        return DefaultSpeed;
    }
    
    //Sound of Engine as per Speed
    public void EngineSound()
    {
        // While the game is paused, the engine is muted rather than stopped.
        if (!GameManager.GameManagerRef.isGamePaused())
        {
            AudioBuffer[EngineSoundIndex].mute = false;
            if (!isFristTime)
            {
                isFristTime = true;
                CarDefaultSpeed = DefaultSpeed;
                CarMaxSpeed = TopSpeed;
                // Pitch rises linearly with speed, with StepPerSpeed spreading the 0.2 to 1.1
                // range over the span from DefaultSpeed to TopSpeed. Example: DefaultSpeed 50 and
                // TopSpeed 200 give 0.006 per unit, so at speed 100 the target pitch is 0.8.
                StepPerSpeed = (PitchMax - PitchMin) / (CarMaxSpeed - CarDefaultSpeed);
                AudioBuffer[EngineSoundIndex].pitch = PitchMin;
            }

            if (!isGearChanging)
            {
                // Lerping by frame time eases the pitch toward the target instead of jumping to
                // it.
                AudioBuffer[EngineSoundIndex].pitch = Mathf.Lerp(AudioBuffer[EngineSoundIndex].pitch, PitchMin + (StepPerSpeed * CurrentCarSpeed), Time.deltaTime);
            }
        }
        else
        {
            AudioBuffer[EngineSoundIndex].mute = true;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        //AiCarCollision
        if (other.CompareTag("AiCars"))
        {
            // The down direction is set by TrafficManager for oncoming lanes. Hitting oncoming
            // traffic always ends the run. Hitting same-direction traffic ends it only at speed 75
            // or above. Below that the car is dashed, blinks and respawns after 2 s.
            if(other.GetComponent<AiCar>().CarStatus.direction == Constants.Down_Direction)
            {
                GameManager.GameManagerRef.isCarCollided = true;
                other.GetComponent<AiCar>().CarStatus.Am_i_Collided = true;
                rb.isKinematic = true;
                if (Singleton.SingletonRef.GetGameSound() == 1)
                    AudioBuffer[CollisionSoundIndex].Play();
                AudioBuffer[EngineSoundIndex].Stop();
                ExplosionEffect.SetActive(true);
            }
            else
            {
                if (CurrentCarSpeed >= 75)
                {
                    GameManager.GameManagerRef.isCarCollided = true;
                    other.GetComponent<AiCar>().CarStatus.Am_i_Collided = true;
                    rb.isKinematic = true;
                    if (Singleton.SingletonRef.GetGameSound() == 1)
                        AudioBuffer[CollisionSoundIndex].Play();
                    AudioBuffer[EngineSoundIndex].Stop();
                    ExplosionEffect.SetActive(true);
                }
                else
                {

                    //Make Car stop untill dashed
                    other.GetComponent<AiCar>().CarStatus.Am_i_Dashed = true;
                    rb.isKinematic = true;
                    transform.GetComponent<Animator>().SetBool("Blink", true);


                    // isPlayerCarDashed stops input, forces and timers until RespawnDelay destroys
                    // the car.
                    isPlayerCarDashed = true;
                    StartCoroutine(RespawnDelay(2));

                    // A dash breaks the overtake combo by resetting its value.
                    OvertakeValue = 0;
                    if (Singleton.SingletonRef.GetGameSound() == 1)
                    {
                        AudioBuffer[DashedSoundIndex].Play();
                        AudioBuffer[EngineSoundIndex].Stop();
                    }
                }
            }
        }
        //AiCarScore
        if (other.CompareTag("AiScoreCollision"))
        {
            if (!GameManager.GameManagerRef.isCarCollided)
            {
                // A close pass only scores at speed 100 or more. Disabling the trigger's box
                // collider stops the same car from scoring twice.
                if (CurrentCarSpeed >= 100)
                {
                    CurrentOVerTakeTime = Time.time;
                    CheckOverCombo();
                    GameManager.GameManagerRef.CloseOvertakes += 1;
                    HudController.HudObj.ShowOvertakeScore(transform, OvertakeValue);
                    other.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        //BarrierCollision
        if (other.CompareTag("LeftBarrier") || other.CompareTag("RightBarrier"))
        {
            if (Singleton.SingletonRef.GetGameSound() == 1)
                AudioBuffer[DashedSoundIndex].Play();
        }
    }


    public void CheckOverCombo()
    {

        // An overtake within 4 s of the previous scored one extends the combo: the count rises,
        // and the value grows by 100 while below 700, so it tops out at 700. A longer gap starts
        // over at count 1 and value 100. Example: passes 10 s, then 3 s, then 2 s apart add 100,
        // 200 and 300, and the combo text shows 2 then 3.
        float Difference = CurrentOVerTakeTime - LastOverTakeTime;
        
        if (Difference <= 4)
        {
            OverTakeCount++;
            if(OvertakeValue <  700)
                OvertakeValue += 100;

            if (Singleton.SingletonRef.GetGameSound() == 1)
                AudioBuffer[OvertakeSoundIndex].Play();
        }

    else
        {
            OverTakeCount = 1;
            OvertakeValue = 100;
            HudController.HudObj.DisableComboText();
        }

        GameManager.GameManagerRef.Score += OvertakeValue;
        // The time is only kept for scored overtakes.
        LastOverTakeTime = CurrentOVerTakeTime;
        if (OverTakeCount >= 2)
            HudController.HudObj.ShowComboText(OverTakeCount);

    }

    IEnumerator RespawnDelay(float time_)
    {
        yield return new WaitForSeconds(time_);

        //Respawn Time
        GameManager.GameManagerRef.isPlayerCarRespawnRequired = true;
        // Moves the spawn point to this car's z, keeping its x and y, so the next car starts where
        // this one stopped. This object is then removed at once.
        Vector3 TempPos = GameManager.GameManagerRef.PlayerSpawnPosition.position;
        TempPos.z = this.transform.position.z;
        GameManager.GameManagerRef.PlayerSpawnPosition.position = TempPos;
        DestroyImmediate(this.gameObject);
    }
    
    public void SetCurrentCarColor()
    {
        int ColorIndex = Singleton.SingletonRef.GetColorID(MyCarID);
        // A negative colour index leaves the car's colour as it is.
        if(ColorIndex >= 0)
        {
            this.transform.GetComponent<Customization>().SetCarColor(ColorIndex);
        }
    }
}
