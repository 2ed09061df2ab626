/*
 * Keeps a spawner a fixed distance ahead of the player car along z and places traffic cars in four
 * lanes as the player advances. Each lane is a static fixed-size slot array. Each spawned car is
 * told its lane and slot, so the static RemoveCarFromList and OtherLaneFree_AllotCar can later
 * free or move it, and TotalLanesCarCount tracks the total. Spawning starts once the player passes
 * DefaultSpeed or the score reaches 400. After that, each car needs room under the cap and enough
 * distance since the last spawn. Outside one-way mode the first two lanes face backwards as
 * oncoming traffic.
 */
using UnityEngine;

public class TrafficManager : MonoBehaviour {

    /// <summary>
    /// Offset in z from the player car at which this object, and with it the spawn lanes, is kept.
    /// </summary>
    public float PlayerRelativeDistance;
     bool isCarRequired= false;

    public GameObject[] AiCarsList;

    public GameObject[] LanesSpwanTransform;

    /// <summary>
    /// Static copy of the lane spawn points for GetSpawnLaneTransform.
    /// </summary>
    public static GameObject[] LanesSpwanTranformCopy;

    /// <summary>
    /// The lane slot arrays are static, so they outlive this object; Start clears every slot. A
    /// null slot is free.
    /// </summary>
    [HideInInspector]public static GameObject[] LaneOneCars = new GameObject[Constants.MaxCarsPerLane];
    [HideInInspector]public static GameObject[] LaneTwoCars = new GameObject[Constants.MaxCarsPerLane];
    [HideInInspector]public static GameObject[] LaneThreeCars = new GameObject[Constants.MaxCarsPerLane];
    [HideInInspector]public static GameObject[] LaneFourCars = new GameObject[Constants.MaxCarsPerLane];

   
    Transform CarTransform;
    bool isStartSpwaning = false;
    bool isDensityLess = true;
    /// <summary>
    /// Cap on the number of cars across all lanes; outside the timer mode, FixedUpdate cycles it.
    /// </summary>
    int MaxCarAllowedOnTrack = 3;
    /// <summary>
    /// The z of this object at the last spawn. Since the object follows the player, the gap since
    /// then is the distance the player has covered.
    /// </summary>
    float lastSpwanPosition;
    float NextCarSpwanDistance;
    
    /// <summary>
    /// Number of spawns in lanes 2 and 3 before one car may change lane. Integer Random.Range
    /// excludes the upper bound, so this is 4 to 9.
    /// </summary>
    int NextLaneChangeCarAfter;
    int CarSpawnCounter = 0;

   public static int TotalLanesCarCount = 0;

    float relativeTimePassed = 0;

    void Awake()
    {
    }

    // Use this for initialization
    void Start() {

        if (GameManager.GameManagerRef.GetSelectedMode() == Constants.Timer_Mode)
        {
            // The timer mode sets the cap to zero. The check in IsCarSpawningRequired uses <=, so
            // one car is still allowed when none are on the track.
            MaxCarAllowedOnTrack = 0;
        }

        for (int i = 0; i < LaneOneCars.Length; i++)
        {
            LaneOneCars[i] = null;
            LaneTwoCars[i] = null;
            LaneThreeCars[i] = null;
            LaneFourCars[i] = null;
        }

        // Float Random.Range includes both ends, so the first gap is 8 to 20 units.
        NextCarSpwanDistance = Random.Range(8f, 20);
        NextLaneChangeCarAfter = UnityEngine.Random.Range(4, 10);

        //Inverting Lane Directions
        if (GameManager.GameManagerRef.GetSelectedMode() != Constants.OneWay_Mode)
        {
            // Turning lane spawn points 0 and 1 by 180 degrees makes cars spawned there face the
            // player.
            Vector3 temp = LanesSpwanTransform[0].transform.localEulerAngles;
            temp.y = 180f;
            LanesSpwanTransform[0].transform.localEulerAngles = temp;

            temp = LanesSpwanTransform[1].transform.localEulerAngles;
            temp.y = 180f;
            LanesSpwanTransform[1].transform.localEulerAngles = temp;
        }
    
        LanesSpwanTranformCopy = LanesSpwanTransform;

    }

    // Update is called once per frame
    void Update()
    {
        //if player car is Spwaned
        if (GameManager.GameManagerRef.GetPlayerCar() != null)
        {
            
            CarTransform = GameManager.GameManagerRef.GetPlayerCar().transform;
            transform.position = new Vector3(transform.position.x, transform.position.y, CarTransform.position.z + PlayerRelativeDistance);

            //Start Car AI once above default speed or score >= 400
            if (GetPlayerCarSpeed() > GameManager.GameManagerRef.GetPlayerCarScript().GetDefaultSpeed() || GameManager.GameManagerRef.Score >= 400)
            {
                // Once set, spawning stays on for the life of this object.
                isStartSpwaning = true;
            }


            IsCarSpawningRequired();

            //Car Spwaning 
            if (isStartSpwaning)
            {
               
                // isCarRequired stays set until a spawn succeeds, so a full lane is retried on
                // later frames with a new random lane.
                if (isDensityLess && isCarRequired)
                {
                    SpwanCarAtRespectiveLane();
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if ((GameManager.GameManagerRef.GetSelectedMode() != Constants.Timer_Mode))
        {
            // Every 35 s the car cap goes up by one and wraps from 6 back to 2, cycling 3, 4, 5,
            // 2, 3 and so on. The timer mode never changes it.
            relativeTimePassed += Time.deltaTime;
            if (relativeTimePassed >= 35)
            {
                relativeTimePassed = 0;
                MaxCarAllowedOnTrack += 1;
                if (MaxCarAllowedOnTrack > Constants.MaxCarDensityAllLanes)
                {
                    MaxCarAllowedOnTrack = 2;
                }
            }
        }
    }

    public void SpwanCarAtRespectiveLane()
    {
        // Integer Random.Range excludes the upper bound, so the model index is always within the
        // list.
        int AiCarModel = Random.Range(0, AiCarsList.Length);
        int CarArrayIndex = -1;


        // The new array is replaced by the chosen lane's own array, so slot writes go straight
        // into the static lane.
        GameObject[] TempObj = new GameObject[Constants.MaxCarsPerLane];

        int AiCarLaneID = GetSpawnLane();
  
        switch (AiCarLaneID)
        {
            case 0:
                TempObj = LaneOneCars;
                break;
            case 1:
                TempObj = LaneTwoCars;
                break;
            case 2:
                TempObj = LaneThreeCars;
                break;
            case 3:
                TempObj = LaneFourCars;
                break;

        }

        // This is the first free slot, or -1 when the lane is full, in which case nothing is
        // spawned.
        CarArrayIndex = GetAvailCarIndex(TempObj);

        if (CarArrayIndex >= 0)
        {
            TempObj[CarArrayIndex] = Instantiate(AiCarsList[AiCarModel], LanesSpwanTransform[AiCarLaneID].transform.position, LanesSpwanTransform[AiCarLaneID].transform.rotation) as GameObject;
            lastSpwanPosition = TempObj[CarArrayIndex].transform.position.z;
            // Storing the slot and lane lets the car find its entry when it is removed or moved.
            TempObj[CarArrayIndex].GetComponent<AiCar>().GetCarStatus().MyIndexNumber = CarArrayIndex;

            TempObj[CarArrayIndex].GetComponent<AiCar>().GetCarStatus().LaneNumber = AiCarLaneID;

            //Inverting Direction to Reversed
            if (GameManager.GameManagerRef.GetSelectedMode() != Constants.OneWay_Mode)
            {
                if (AiCarLaneID == 0 || AiCarLaneID == 1)
                {
                    TempObj[CarArrayIndex].GetComponent<AiCar>().GetCarStatus().direction = Constants.Down_Direction;
                }
                else
                {
                    TempObj[CarArrayIndex].GetComponent<AiCar>().GetCarStatus().direction = Constants.UP_Direction;
                }
            }

            else
            {
                TempObj[CarArrayIndex].GetComponent<AiCar>().GetCarStatus().direction = Constants.UP_Direction;
            }

            isCarRequired = false;
            TotalLanesCarCount++;

            //If Spawned On Lane 3 or 4
            if (AiCarLaneID == 2 || AiCarLaneID == 3)
            {
                // Every NextLaneChangeCarAfter-th car spawned in lanes 2 or 3 may change lane, and
                // the next interval is then drawn again.
                CarSpawnCounter++;
                if (CarSpawnCounter >= NextLaneChangeCarAfter)
                {
                    NextLaneChangeCarAfter = UnityEngine.Random.Range(4, 10);
                    CarSpawnCounter = 0;
                    TempObj[CarArrayIndex].GetComponent<AiCar>().GetCarStatus().LaneChangeAllowed = true;
                }
            }
        }

        SaveListBack(TempObj, AiCarLaneID);
    }

    public static void RemoveCarFromList(int LaneNumber_, int ArrayIndex_)
    {
        // Frees the slot and lowers the total count, using the lane and index stored on the car at
        // spawn.
        TotalLanesCarCount-=1;
        GameObject[] TempObj = new GameObject[Constants.MaxCarsPerLane];
        switch (LaneNumber_)
        {
            case 0:
                TempObj = LaneOneCars;
                break;
            case 1:
                TempObj = LaneTwoCars;
                break;
            case 2:
                TempObj = LaneThreeCars;
                break;
            case 3:
                TempObj = LaneFourCars;
                break;
        }
        TempObj[ArrayIndex_] = null;
        SaveListBack(TempObj, LaneNumber_);
    }

    public static void SaveListBack(GameObject[] AiCarObj, int LaneNumber_)
    {
        switch (LaneNumber_)
        {
            case 0:
                LaneOneCars = AiCarObj;
                break;
            case 1:
                LaneTwoCars = AiCarObj;
                break;
            case 2:
                LaneThreeCars = AiCarObj;
                break;
            case 3:
                LaneFourCars = AiCarObj;
                break;
        }
    }

    /// <summary>
    /// Linear scan for the lowest null slot; returns -1 when all slots are taken.
    /// </summary>
    public static int GetAvailCarIndex(GameObject[] TempObj)
    {
        for (int i = 0; i < TempObj.Length; i++)
        {
            if (TempObj[i] == null)
            {
                return i;
            }
        }
        return -1;
    }

    public void IsCarSpawningRequired()
    {
        // The <= lets the count reach one over the cap. Example: a cap of 3 allows spawning with 0
        // to 3 cars present, so up to 4 are on the road.
        if (TotalLanesCarCount <= MaxCarAllowedOnTrack && !GameManager.GameManagerRef.isCarCollided)
        {
            if (transform.position.z - lastSpwanPosition > NextCarSpwanDistance)
            {
                isCarRequired = true;
                // Gaps shrink once the score passes 1000: 15 to 30 units before, 8 to 20 after.
                if (GameManager.GameManagerRef.Score <= 1000)
                {
                    NextCarSpwanDistance = Random.Range(15f, 30);
                }
                else
                {
                    NextCarSpwanDistance = Random.Range(8f, 20f);
                }
            }

        }
    }

    public int GetSpawnLane()
    {
        int Lane = Random.Range(0, 4);
        if (Lane == 4)
            GetSpawnLane();

        return Lane;
    }

    /// <summary>
    /// LaneID_ is the lane to move into. For lane 3 (LaneFourCars), the car at Currentindex_ in
    /// lane 2 moves to lane 3's first free slot; for lane 2 the move runs the other way. Returns
    /// the new slot, or -1 if the target is full. For lanes 0 and 1 it only reports a free slot and
    /// moves nothing.
    /// </summary>
    public static int OtherLaneFree_AllotCar(int LaneID_, int Currentindex_)
    {
        GameObject[] TempObj = new GameObject[Constants.MaxCarsPerLane];
        switch (LaneID_)
        {
            case 0:
                TempObj = LaneOneCars;
                break;
            case 1:
                TempObj = LaneTwoCars;
                break;
            case 2:
                TempObj = LaneThreeCars;
                break;
            case 3:
                TempObj = LaneFourCars;
                break;
        }

        int CarArrayIndex = GetAvailCarIndex(TempObj);
        if (CarArrayIndex >= 0)
        {
            if(LaneID_ == 3)
            {
                TempObj[CarArrayIndex] = LaneThreeCars[Currentindex_];
                LaneFourCars = TempObj;
                LaneThreeCars[Currentindex_] = null;
            }

            if(LaneID_ == 2)
            {
                TempObj[CarArrayIndex] = LaneFourCars[Currentindex_];
                LaneThreeCars = TempObj;
                LaneFourCars[Currentindex_] = null;
            }

            return CarArrayIndex;
        }
        return -1;
    }

    public float GetInitialForce()
    {
        return 50f;
    }

    public int GetPlayerCarSpeed()
    {
        return GameManager.GameManagerRef.GetPlayerCarScript().GetCurrentCarSpeed();
    }

    /// <summary>
    /// Indexed by lane number 0 to 3; relies on Start having filled the static copy.
    /// </summary>
    public static Vector3 GetSpawnLaneTransform(int LaneID_)
    {
        return LanesSpwanTranformCopy[LaneID_].transform.position;
    }

}
