/*
 * A scene-persistent object holds player progress and settings, keeping each value both in a field
 * and in PlayerPrefs. Awake publishes the static reference, may wipe all saved data, and loads
 * default car properties. InitializeVariables then either writes defaults on first launch or reads
 * saved values back into fields and CarProperties. Per-car upgrade values are int arrays stored
 * through PlayerPrefsX and indexed by car ID. Their getters and savers read the array back from
 * storage on every call, so storage stays the source of truth. Settings setters update the field
 * and PlayerPrefs together.
 */
using UnityEngine;
using UnityEngine.UI;

public class Singleton : MonoBehaviour
{
    public static Singleton SingletonRef;
    [HideInInspector]
    public int GameModeSelected = Constants.OneWay_Mode;
    int SelectedPlayerCar;
    public bool isClearDataOnStart;
    public bool isPlayButtonPressed;
    [HideInInspector]
    public int isGameFirstTimePlaying; 
    [HideInInspector]
    public int EnviornmentSelected;
    [HideInInspector]
    public int ResultTotalReward;
    /// <summary>
    /// On first launch this value becomes the stored starting balance; later launches replace it
    /// with the saved balance.
    /// </summary>
    public int TotalCoinBalance = 2500;
    public int CurrentScene = Constants.GameplayScreen;
    int GameControls;
    int GameSound = 1;
    public bool isAdShownInFirstSession;
    public int NumberOfSessionsPlayed;
    public int NumberOfGameplayPlayedTillNow;
    int isRateUsDone;
    /// <summary>
    /// Sized by NumberOfCars; the first-launch loops fill it up to CarValues.Length, so CarValues
    /// must not have more entries than this.
    /// </summary>
    int[] TempValue = new int[CarProperties.NumberOfCars];


    void Awake()
    {
        // Kept across scene loads so that later scenes reach the same instance through
        // SingletonRef.
        DontDestroyOnLoad(gameObject);
        GameModeSelected = Constants.TwoWay_Mode;
        SingletonRef = this;

        if (isClearDataOnStart)
        {
            // DeleteAll also clears the first-launch flag, so the defaults below are written
            // again.
            ClearData();
        }
        CarProperties.SetInitalCarPropertyValues();
        // This must run before the flag is set below. On first launch the flag is still 0, so
        // defaults get written; if the order were reversed, the saved arrays would never be
        // created and later reads would find nothing.
        InitializeVariables();

        if (PlayerPrefs.GetInt("isGameLaunchedFirstTime") == 0)
        {
            PlayerPrefs.SetInt("isGameLaunchedFirstTime", 1);
        }
    }


    void Start()
    {
    }

    public void InitializeVariables()
    {
        // With no flag stored, GetInt returns 0, which counts as a first launch.
        if (PlayerPrefs.GetInt("isGameLaunchedFirstTime") == 0)
        {
            // Fields such as SelectedPlayerCar, GameControls and GameSound already hold 0, 0 and 1
            // from their initializers, matching what is written here.
            PlayerPrefs.SetInt("SelectedPlayerCarIndex", 0);
            PlayerPrefs.SetInt("PlayerCoinBalance", TotalCoinBalance);
            PlayerPrefs.SetInt("PlayerFirstTime", 0);
            PlayerPrefs.SetInt("GameControls", 0);
            PlayerPrefs.SetInt("GameSound", 1);
            PlayerPrefs.SetInt("BestScoreOneWay", 0);
            PlayerPrefs.SetInt("RateUs", 0);
            PlayerPrefs.SetInt("BestScoreTwoWay", 0);
            PlayerPrefs.SetInt("BestScoreTimerWay", 0);
            PlayerPrefs.SetInt("DesertEnvUnLocked", 0);
            PlayerPrefs.SetInt("NightEnvUnLocked", 0);
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                TempValue[i] = CarProperties.CarValues[i].SpeedMaxLevel;
            }
            // Each property is stored as its own array, where element i belongs to car i.
            PlayerPrefsX.SetIntArray("SpeedMaxLevel", TempValue);
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                TempValue[i] = CarProperties.CarValues[i].AccelerationLevel;
            }
            PlayerPrefsX.SetIntArray("AccelerationLevel", TempValue);
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                TempValue[i] = CarProperties.CarValues[i].HandlingLevel;
            }
            PlayerPrefsX.SetIntArray("HandlingLevel", TempValue);
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                TempValue[i] = CarProperties.CarValues[i].BrakingLevel;
            }
            PlayerPrefsX.SetIntArray("BrakingLevel", TempValue);
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                TempValue[i] = CarProperties.CarValues[i].ColorID;
            }
            PlayerPrefsX.SetIntArray("ColorID", TempValue);
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                TempValue[i] = CarProperties.CarValues[i].Cost;
            }
            PlayerPrefsX.SetIntArray("Cost", TempValue);

        }

        else
        {
            SelectedPlayerCar = PlayerPrefs.GetInt("SelectedPlayerCarIndex");
            TotalCoinBalance = PlayerPrefs.GetInt("PlayerCoinBalance");
            isGameFirstTimePlaying = PlayerPrefs.GetInt("PlayerFirstTime");
            GameControls = PlayerPrefs.GetInt("GameControls");
            GameSound = PlayerPrefs.GetInt("GameSound");
            isRateUsDone = PlayerPrefs.GetInt("RateUs");
            // Each loop reads as many elements as CarValues has, so each stored array must be at
            // least that long.
            TempValue = PlayerPrefsX.GetIntArray("SpeedMaxLevel");
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                CarProperties.CarValues[i].SpeedMaxLevel = TempValue[i];
            }
            TempValue = PlayerPrefsX.GetIntArray("AccelerationLevel");
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                CarProperties.CarValues[i].AccelerationLevel = TempValue[i];
            }
            TempValue = PlayerPrefsX.GetIntArray("HandlingLevel");
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                CarProperties.CarValues[i].HandlingLevel = TempValue[i];
            }
            TempValue  = PlayerPrefsX.GetIntArray("BrakingLevel");
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                CarProperties.CarValues[i].BrakingLevel = TempValue[i];
            }
            TempValue = PlayerPrefsX.GetIntArray("ColorID");
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                CarProperties.CarValues[i].ColorID = TempValue[i];
            }
            TempValue = PlayerPrefsX.GetIntArray("Cost");
            for (int i = 0; i < CarProperties.CarValues.Length; i++)
            {
                CarProperties.CarValues[i].Cost = TempValue[i];
            }

        }
    }




    //********************************************************************//
    #region SET GET Selected PLAYER Data 
    public void SetSelectedPlayerIndex(int SelectedCarIndex_)
    {
        PlayerPrefs.SetInt("SelectedPlayerCarIndex", SelectedCarIndex_);
        SelectedPlayerCar = SelectedCarIndex_;
    }

    public int GetSelectedPlayerIndex()
    {
        return SelectedPlayerCar;
    }

    public void SetPlayerFirstTime(int Status_)
    {
        PlayerPrefs.SetInt("PlayerFirstTime", Status_);
        isGameFirstTimePlaying = Status_;
    }
    public int GetPlayerFirstTime()
    {
        return isGameFirstTimePlaying;
    }



    #endregion
    //********************************************************************//
    #region SET GET PLAYER CAR MEMORY SAVE

    public void SpeedMaxLevel_MemorySave(int CarID_, int Value_)
    {
        TempValue = PlayerPrefsX.GetIntArray("SpeedMaxLevel");
        TempValue[CarID_] = Value_;
        PlayerPrefsX.SetIntArray("SpeedMaxLevel", TempValue);

    }
    public void AccelerationLevel_MemorySave(int CarID_, int Value_)
    {
        TempValue = PlayerPrefsX.GetIntArray("AccelerationLevel");
        TempValue[CarID_] = Value_;
        PlayerPrefsX.SetIntArray("AccelerationLevel", TempValue);
    }
    public void HandlingLevel_MemorySave(int CarID_, int Value_)
    {
        TempValue = PlayerPrefsX.GetIntArray("HandlingLevel");
        TempValue[CarID_] = Value_;
        PlayerPrefsX.SetIntArray("HandlingLevel", TempValue);
    }
    public void BrakingLevel_MemorySave(int CarID_, int Value_)
    {
        TempValue = PlayerPrefsX.GetIntArray("BrakingLevel");
        TempValue[CarID_] = Value_;
        PlayerPrefsX.SetIntArray("BrakingLevel", TempValue);
    }
    public void ColorID_MemorySave(int CarID_, int Value_)
    {
        TempValue = PlayerPrefsX.GetIntArray("ColorID");
        TempValue[CarID_] = Value_;
        PlayerPrefsX.SetIntArray("ColorID", TempValue);
    }
    public void Cost_MemorySave(int CarID_, int Value_)
    {
        TempValue = PlayerPrefsX.GetIntArray("Cost");
        TempValue[CarID_] = Value_;
        PlayerPrefsX.SetIntArray("Cost", TempValue);
    }
    /// <summary>
    /// These getters read from PlayerPrefs, not from CarProperties, so they return the last saved
    /// value.
    /// </summary>
    public int GetSpeedMaxLevel(int CarID_)
    {
        TempValue = PlayerPrefsX.GetIntArray("SpeedMaxLevel");
        return TempValue[CarID_];
    }
    public int GetAccelerationLevel(int CarID_)
    {
        TempValue = PlayerPrefsX.GetIntArray("AccelerationLevel");
        return TempValue[CarID_];
    }
    public int GetHandlingLevel(int CarID_)
    {
        TempValue = PlayerPrefsX.GetIntArray("HandlingLevel");
        return TempValue[CarID_];
    }
    public int GetBrakingLevel(int CarID_)
    {
        TempValue = PlayerPrefsX.GetIntArray("BrakingLevel");
        return TempValue[CarID_];
    }
    public int GetColorID(int CarID_)
    {
        TempValue = PlayerPrefsX.GetIntArray("ColorID");
        return TempValue[CarID_];
    }
    public int GetCost(int CarID_)
    {
        TempValue = PlayerPrefsX.GetIntArray("Cost");
        return TempValue[CarID_];
    }
    public int GetTotalCoinBalance()
    {
        return TotalCoinBalance;
    }
    /// <summary>
    /// Takes the new total balance, not an amount to add, and stores it right away.
    /// </summary>
    public void UpdateTotalCoinBalance(int TotalBalance_)
    {
        PlayerPrefs.SetInt("PlayerCoinBalance", TotalBalance_);
        TotalCoinBalance = TotalBalance_;
    }
    #endregion
    //********************************************************************//
    public static void ClearData()
    {
        PlayerPrefs.DeleteAll();
    }
    public void ChangeRateUsStatus()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        isRateUsDone = 1;
    }
    public int GetRateUsStatus()
    {
        return isRateUsDone;
    }

    /// <summary>
    /// Returns 1 once SetDesertEnvUnlocked has run, otherwise 0, since a missing key reads as 0.
    /// </summary>
    public int isDesertEnvUnlocked()
    {
        return PlayerPrefs.GetInt("DesertEnvUnLocked");
    }
    public void SetDesertEnvUnlocked()
    {
        PlayerPrefs.SetInt("DesertEnvUnLocked",1);
    }
    public int isNightEnvUnlocked()
    {
        return PlayerPrefs.GetInt("NightEnvUnLocked");
    }
    public void SetNightEnvUnlocked()
    {
        PlayerPrefs.SetInt("NightEnvUnLocked", 1);
    }

    public void SwitchControls(int Controls_)
    {
        GameControls = Controls_;
        PlayerPrefs.SetInt("GameControls", Controls_);
    }

    public int GetGameControls()
    {
        return GameControls;
    }
    public void SwitchGameSound(int SoundStatus_)
    {
        GameSound = SoundStatus_;
        PlayerPrefs.SetInt("GameSound",SoundStatus_);
    }
    public int GetGameSound()
    {
        return GameSound;
    }
    /// <summary>
    /// Passing true turns off this object's AudioListener; false turns it back on.
    /// </summary>
    public void MuteGameSound(bool isMute_)
    {
        if (isMute_)
        {
            transform.gameObject.GetComponent<AudioListener>().enabled = false;
        }
        else
        {
            transform.gameObject.GetComponent<AudioListener>().enabled = true;
        }
    }
    /// <summary>
    /// Turns the AudioSource on this object on or off.
    /// </summary>
    public void EnableMainMusic(bool isEnable_)
    {
        if(isEnable_)
        {
                transform.gameObject.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
                transform.gameObject.GetComponent<AudioSource>().enabled = false;
        }

    }

    /// <summary>
    /// Stores the given score as it is; this method does not compare it with the previous best.
    /// </summary>
    public void SetBestOneWayScore(float Score_)
    {
        PlayerPrefs.SetFloat("BestScoreOneWay", Score_);
    }
    public float GetBestOneWayScore()
    {
       return PlayerPrefs.GetFloat("BestScoreOneWay");
    }

    public void SetBestTwoWayScore(float Score_)
    {
        PlayerPrefs.SetFloat("BestScoreTwoWay", Score_);
    }
    public float GetBestTwoWayScore()
    {
        return PlayerPrefs.GetFloat("BestScoreTwoWay");
    }

    public void SetBestTimerScore(float Score_)
    {
        PlayerPrefs.SetFloat("BestScoreTimerWay", Score_);
    }
    public float GetBestTimerScore()
    {
        return PlayerPrefs.GetFloat("BestScoreTimerWay");
    }
}
