/*
 * Each frame this drives one traffic car relative to the player car. It reads the car's forward
 * speed from its Rigidbody, brakes when another car in its lane array is just ahead, and otherwise
 * pushes forward up to a cap. Cars in lanes 2 and 3 may move once into the other of those two
 * lanes. To do so a car first gets a slot in the target lane from TrafficManager, then slides
 * sideways over several frames. The car asks TrafficManager to drop it from its lane list and then
 * destroys itself when it falls too far behind or ahead of the player, or after being dashed. All
 * cars share TrafficManager's static lane arrays, and MyIndexNumber is this car's slot in one of
 * them.
 */
using UnityEngine;
using System.Collections;
using System;

public class AiCar : MonoBehaviour {

    /// <summary>
    /// Per-car state and tuning; speed is overwritten every frame with the Rigidbody's local
    /// forward velocity.
    /// </summary>
    [Serializable]
    public class Status
    {
        /// <summary>
        /// A MyIndexNumber of -1 means the car has no slot in a lane array. The up direction
        /// drives toward its own speed cap; any other value follows the player's speed.
        /// </summary>
        public int LaneNumber, MyIndexNumber = -1, direction = Constants.Down_Direction;
        public bool LaneChangeAllowed;
        public int speed;
        public bool Am_i_Collided, Am_i_Dashed;
        public Vector3 Position = Vector3.zero;
        /// <summary>
        /// force is scaled by Time.deltaTime when it is applied; BreakingForce is applied negated
        /// along forward with no time scaling.
        /// </summary>
        public float force = 100, BreakingForce =20;
        /// <summary>
        /// Braking stops once speed reaches Speed_Min_Limit; Speed_Max_Limit caps acceleration, and
        /// for cars not moving up it is divided by divisionNumber.
        /// </summary>
        public int Speed_Min_Limit = 3, Speed_Max_Limit = 30;
    }
    Rigidbody rb;

    public Status CarStatus;
    /// <summary>
    /// Cached x positions of spawn lanes 2 and 3, used as the end points of a lane change.
    /// </summary>
    Vector3 Lane3Transform = Vector3.zero,Lane4Transform = Vector3.zero;
    /// <summary>
    /// Chosen each frame as 2, 3 or 4 from the player's speed.
    /// </summary>
    public int divisionNumber = 1;
    /// <summary>
    /// True from the moment a slot is reserved in the other lane until the car reaches that lane's
    /// x.
    /// </summary>
    bool isChangeLane;
    /// <summary>
    /// Both arrays are overwritten with references to TrafficManager's lane arrays on every check.
    /// </summary>
    GameObject [] MyLaneObj = new GameObject[Constants.MaxCarsPerLane]; //FULL LANE OBJECT
    GameObject [] OtherLaneObj = new GameObject[Constants.MaxCarsPerLane];
    bool isDestoryRequired; //FOR OPTIMISATION PURPOSE TO DESTROY CAR OUTSIDE CAMERA RANGE 
    /// <summary>
    /// Set on the first frame the game reports a collision, so the BoxCollider is switched off only
    /// once.
    /// </summary>
    bool isColliderDisabledWhenAnybodyGotCollided;
    bool isDashedCarRemoved;

    void Awake()
    {

    }
    void Start()
    {
		rb = transform.GetComponent<Rigidbody>();

        // Only lanes 2 and 3 are cached because lane changes only happen between these two.
        Lane3Transform = TrafficManager.GetSpawnLaneTransform(2);
        Lane4Transform = TrafficManager.GetSpawnLaneTransform(3);
    }
    void Update()
    {
        
        // Driving logic pauses while there is no player car; the collider check further down still
        // runs.
        if(GameManager.GameManagerRef.GetPlayerCar()!=null)
        {
            if(CarStatus.Am_i_Collided) 
            { 
                // A collided car is frozen by making its Rigidbody kinematic.
                rb.isKinematic =true;
            }
            else
			{
				Vector3 speed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);

				// The cast truncates, so a forward velocity of 2.9 is stored as 2.
				CarStatus.speed =(int)speed.z;

				// Braking takes priority over acceleration and is applied only above
				// Speed_Min_Limit, so a blocked car settles near that speed.
				if(IsAnyBodyInfront())
				{
					if(CarStatus.speed > CarStatus.Speed_Min_Limit)
					{
						rb.AddForce(transform.forward * GetBreakingForce());
					}
				}
				else if(CarStatus.direction == Constants.UP_Direction)
				{
					if (CarStatus.speed <= CarStatus.Speed_Max_Limit)
					{
						rb.AddForce(transform.forward * GetCarForce()*Time.deltaTime);
					}
				}
				else
				{
					// With Speed_Max_Limit 30: a player at or below default speed gives
					// divisionNumber 2 and a cap of 15; up to default+30 gives 3 and a cap of 10;
					// anything faster gives 4 and a cap of 7, by integer division.
					if(GameManager.GameManagerRef.GetPlayerCarScript().CurrentCarSpeed <= GameManager.GameManagerRef.GetPlayerCarScript().GetDefaultSpeed())
					{
						divisionNumber = 2;
					}
					else if(GameManager.GameManagerRef.GetPlayerCarScript().CurrentCarSpeed <= GameManager.GameManagerRef.GetPlayerCarScript().GetDefaultSpeed()+30)
					{
						divisionNumber=3;
					}
					else{
						divisionNumber =4;
					}
					if (CarStatus.speed <= CarStatus.Speed_Max_Limit/divisionNumber)
					{
						rb.AddForce(transform.forward * GetCarForce()*Time.deltaTime);
					}

				}
				
				if(CarStatus.LaneChangeAllowed) 
				{
					if(!isChangeLane)
					{

						// Positive means this car is ahead of the player, so only cars from 0 to
						// 40 units ahead try to change lane.
						float relativeDistance = transform.position.z - GameManager.GameManagerRef.GetPlayerCar().transform.position.z;
						if(relativeDistance >= 0 && relativeDistance <= 40)
						{
							if(!IsAnyBodyOnSide())
							{
								// The target slot is reserved before moving; a negative result
								// leaves the car in place, and it tries again next frame.
								if(CarStatus.LaneNumber == 2)
								{
									int NewIndexNumber = TrafficManager.OtherLaneFree_AllotCar(3,CarStatus.MyIndexNumber);
									if(NewIndexNumber >=0)
									{
										CarStatus.MyIndexNumber = NewIndexNumber;
										isChangeLane = true;
									}
								}
								if(CarStatus.LaneNumber == 3)
								{
									int NewIndexNumber = TrafficManager.OtherLaneFree_AllotCar(2,CarStatus.MyIndexNumber);
									if(NewIndexNumber >=0)
									{
										CarStatus.MyIndexNumber = NewIndexNumber;
										isChangeLane = true;
									}
								}
							 }
						 }
					}
				}
				if(isChangeLane)
				{
					// Called every frame until ChangeCarLane clears isChangeLane.
					ChangeCarLane();
				}
				if(gameObject!=null)
				{
					isDestoryRequired = false;
					if(GameManager.GameManagerRef.GetPlayerCar().transform.position.z - transform.position.z > Constants.BackSideDestroyCarDistance)
					{
						// GetSlotLaneNumber is used so that a car in the middle of a lane change
						// is removed from the lane that holds its slot.
						TrafficManager.RemoveCarFromList(GetSlotLaneNumber(),CarStatus.MyIndexNumber);
						isDestoryRequired = true;
					}
					if(transform.position.z - GameManager.GameManagerRef.GetPlayerCar().transform.position.z > Constants.FrontSideDestroyCarDistance)
					{
						TrafficManager.RemoveCarFromList(GetSlotLaneNumber(),CarStatus.MyIndexNumber);
						isDestoryRequired = true;
					}  
					// A dashed car leaves the list once, at once, but stays for 2 s so its Animator
					// can play.
					if(CarStatus.Am_i_Dashed && !isDashedCarRemoved)
					{ 
						isDashedCarRemoved = true;
						TrafficManager.RemoveCarFromList(GetSlotLaneNumber(),CarStatus.MyIndexNumber);
						rb.isKinematic =true;
						gameObject.GetComponent<Animator>().enabled = true;
						// Delay destroys the car after 2 seconds; until then isDashedCarRemoved
						// keeps this block from running again.
						StartCoroutine(Delay(2));
						
					}
					 
					if(isDestoryRequired)
					{
						// Destroyed only after TrafficManager has been told to drop the slot, so
						// the lane array is not left referring to this car.
						DestroyImmediate(gameObject);
					}
				}
			}
        }

        // Once any collision is reported, every traffic car disables its own BoxCollider.
        if(!isColliderDisabledWhenAnybodyGotCollided)
        {
            if(GameManager.GameManagerRef.isCarCollided)
            {
                isColliderDisabledWhenAnybodyGotCollided = true;
                if(gameObject!=null)
                GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    IEnumerator Delay(float time_)
    {
        yield return new WaitForSeconds(time_);
        // Checked before destroying, because the car may already have been destroyed.
        if(gameObject !=null)
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// While a lane change runs, the car's slot is already in the target lane.
    /// </summary>
    int GetSlotLaneNumber()
    {
        if(isChangeLane)
        {
            return CarStatus.LaneNumber == 2 ? 3 : 2;
        }
        return CarStatus.LaneNumber;
    }

    /// <summary>
    /// Lane indices 0 to 3 map to TrafficManager's four static arrays; any other index returns
    /// null.
    /// </summary>
    public GameObject [] GetMyLaneDataObj(int laneNumber_)
    {
        switch(laneNumber_)
        {
            case 0:
                return TrafficManager.LaneOneCars;
            case 1:
                return TrafficManager.LaneTwoCars;
            case 2:
                return TrafficManager.LaneThreeCars;
            case 3:
                return TrafficManager.LaneFourCars;
        }
        return null;
    }

    /// <summary>
    /// True if any other car in this car's lane is level with it or ahead by no more than
    /// AlarmingMinDistance; cars behind give negative distances and are ignored. The car's own slot
    /// is skipped.
    /// </summary>
    public bool IsAnyBodyInfront()
    {
        MyLaneObj = GetMyLaneDataObj(CarStatus.LaneNumber);

        for(int i=0;i<MyLaneObj.Length;i++)
        {
            if(MyLaneObj[i]!=null)
            {
                if(i!=CarStatus.MyIndexNumber)
                {
                    float TempDistance = MyLaneObj[i].transform.position.z - transform.position.z;
                    if(TempDistance >=0 && TempDistance <= Constants.AlarmingMinDistance)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Looks in the other lane of the 2/3 pair for any car strictly within 5 units along z. For a
    /// car at z 50 the window is 45 to 55, exclusive at both ends.
    /// </summary>
    public bool IsAnyBodyOnSide()
    {
        int checkLane = -1;
        if(CarStatus.LaneNumber == 2)
        {
            checkLane =3; 
        }
        else if(CarStatus.LaneNumber == 3)
        {
            checkLane =2; 
        }
        OtherLaneObj = GetMyLaneDataObj(checkLane);
        float maxPosi = transform.position.z + 5f;
        float minPosi = transform.position.z - 5f;
        for(int i=0;i<OtherLaneObj.Length;i++)
        {
            if(OtherLaneObj[i]!=null)
            {
                if(OtherLaneObj[i].transform.position.z < maxPosi)
                {
                     if(OtherLaneObj[i].transform.position.z > minPosi)
                     {
                         return true;
                     }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Moves the car 1.5 units per second sideways and 1.2 units per second forward until it passes
    /// the target lane's x. It then snaps to that x, records the new lane and ends the change.
    /// </summary>
    void ChangeCarLane()
    {
        Vector3 TempVec = transform.position;
        if(CarStatus.LaneNumber ==2)
        {
            // Lane 2 moves toward increasing x, and lane 3 in the block below moves toward
            // decreasing x.
            if(TempVec.x <= Lane4Transform.x )
            {
                TempVec.x +=  Time.deltaTime *1.5f;
                TempVec.z += Time.deltaTime * 1.2f;
            }
            else
            {
                TempVec.x = Lane4Transform.x;
                // Clearing LaneChangeAllowed stops this car from starting another lane change.
                CarStatus.LaneChangeAllowed = false;
                CarStatus.LaneNumber =3;
                isChangeLane = false;
            }
            transform.position = TempVec;
        }
        else if(CarStatus.LaneNumber == 3)
        {
            if(TempVec.x >= Lane3Transform.x)
            {
                TempVec.x -=  Time.deltaTime *1.5f;
                TempVec.z += Time.deltaTime * 1.2f;
            }
            else
            {
                TempVec.x = Lane3Transform.x;
                CarStatus.LaneChangeAllowed = false;
                CarStatus.LaneNumber =2;
                isChangeLane = false;
            }
             transform.position = TempVec;
        }

    }


    public Status GetCarStatus()
    {
        return CarStatus;
    }
     public float GetCarForce()
    {
        return CarStatus.force;
    }
    /// <summary>
    /// Negated so that a force along transform.forward pushes the car backward.
    /// </summary>
    float GetBreakingForce()
    {
        return -1 * CarStatus.BreakingForce;
    }
    /*************************************************/
   
   
}
