/*
 * Holds static per-car tables for six cars: names, base stats, starting upgrade levels, purchase
 * costs and per-stat upgrade prices, all filled by SetInitalCarPropertyValues. The getters turn a
 * car index into a live stat as base value plus upgrade level times a stage constant from
 * Constants, and the attribute bars read these getters. SetInitalCarPropertyValues has to run
 * before any getter. Every method indexes the arrays with a 0-based car index, so values outside 0
 * to 5 throw IndexOutOfRangeException.
 */
using UnityEngine;

public class CarProperties : MonoBehaviour {

	public static int NumberOfCars = 6;
	/// <summary>
	/// Current values, including the upgrade levels that the rest of the game changes.
	/// </summary>
	public static CarPropertyValues[] CarValues = new CarPropertyValues[NumberOfCars];
	/// <summary>
	/// Read by the getters for base stats; after SetInitalCarPropertyValues it refers to the same
	/// array as CarValues.
	/// </summary>
	public static CarPropertyValues[] BaseCarValues = new CarPropertyValues[NumberOfCars];
	
	
	// Use this for initialization
	public static void SetInitalCarPropertyValues () {
		// Fills every slot by array position. The CarID stored in each entry is one higher than
		// its index (index 0 holds CarID 1), and the getters use the index, not CarID.
		int index = 0;
		CarValues [index].Name = "BLADE";
		CarValues [index].CarID = 1;
		CarValues [index].SpeedMaxBase = 105;
		CarValues [index].AcclerationBase = 110;
		CarValues [index].HandlingBase = 14;
		CarValues [index].BrakingBase = 15;
		
		CarValues [index].SpeedMaxLevel = 0;
		CarValues [index].AccelerationLevel = 0;
		CarValues [index].HandlingLevel = 0;
		CarValues [index].BrakingLevel = 0;
		CarValues[index].ColorID = -1;
		// This first entry is the only one with Cost -1; the other five have positive prices.
		CarValues[index].Cost = -1;
		
		CarValues[index].SpeedUpgradeCost = 1000;
		CarValues[index].AccelerationUpgradeCost = 1500;
		CarValues[index].HandlingUpgradeCost = 1500;
		CarValues[index].BrakingUpgradeCost = 1200;

		index = 1;
		CarValues [index].Name = "ROYALE";
		CarValues [index].CarID = 2;
		CarValues [index].SpeedMaxBase = 115;
		CarValues [index].AcclerationBase = 115;
		CarValues [index].HandlingBase = 15;
		CarValues [index].BrakingBase = 20;
		
		// Unlike indexes 0 and 3, this car starts at level 1 in every stat, so its bars start one
		// level step longer.
		CarValues [index].SpeedMaxLevel = 1;
		CarValues [index].AccelerationLevel = 1;
		CarValues [index].HandlingLevel = 1;
		CarValues [index].BrakingLevel = 1;
		CarValues[index].ColorID = -1;
		CarValues[index].Cost = 25000;
		
		CarValues[index].SpeedUpgradeCost = 1500;
		CarValues[index].AccelerationUpgradeCost = 2250;
		CarValues[index].HandlingUpgradeCost = 2250;
		CarValues[index].BrakingUpgradeCost = 1800;

		index = 2;
		CarValues [index].Name = "MINI GT";
		CarValues [index].CarID = 3;
		CarValues [index].SpeedMaxBase = 125;
		CarValues [index].AcclerationBase = 120;
		CarValues [index].HandlingBase = 16;
		CarValues [index].BrakingBase = 30;
		
		CarValues [index].SpeedMaxLevel = 1;
		CarValues [index].AccelerationLevel = 1;
		CarValues [index].HandlingLevel = 1;
		CarValues [index].BrakingLevel = 1;
		CarValues[index].ColorID = -1;
		CarValues[index].Cost = 40000;
		
		CarValues[index].SpeedUpgradeCost = 2200;
		CarValues[index].AccelerationUpgradeCost = 3300;
		CarValues[index].HandlingUpgradeCost = 3300;
		CarValues[index].BrakingUpgradeCost = 2650;

		index = 3;
		CarValues [index].Name = "DRAGON";
		CarValues [index].CarID = 4;
		CarValues [index].SpeedMaxBase = 135;
		CarValues [index].AcclerationBase = 130;
		CarValues [index].HandlingBase = 17;
		CarValues [index].BrakingBase = 35;
		
		CarValues [index].SpeedMaxLevel = 0;
		CarValues [index].AccelerationLevel = 0;
		CarValues [index].HandlingLevel = 0;
		CarValues [index].BrakingLevel = 0;
		CarValues[index].ColorID = -1;
		CarValues[index].Cost = 75000;
		
		CarValues[index].SpeedUpgradeCost = 4000;
		CarValues[index].AccelerationUpgradeCost = 6000;
		CarValues[index].HandlingUpgradeCost = 6000;
		CarValues[index].BrakingUpgradeCost = 4800;

		index = 4;
		CarValues [index].Name = "BEAST";
		CarValues [index].CarID = 5;
		CarValues [index].SpeedMaxBase = 140;
		CarValues [index].AcclerationBase = 140;
		CarValues [index].HandlingBase = 18;
		CarValues [index].BrakingBase = 38;
		
		CarValues [index].SpeedMaxLevel = 1;
		CarValues [index].AccelerationLevel = 1;
		CarValues [index].HandlingLevel = 1;
		CarValues [index].BrakingLevel = 1;
		CarValues[index].ColorID = -1;
		CarValues[index].Cost = 100000;
		
		CarValues[index].SpeedUpgradeCost = 7000;
		CarValues[index].AccelerationUpgradeCost = 10500;
		CarValues[index].HandlingUpgradeCost = 11000;
		CarValues[index].BrakingUpgradeCost = 8400;

		index = 5;
		CarValues [index].Name = "SHARK";
		CarValues [index].CarID = 6;
		CarValues [index].SpeedMaxBase = 150;
		CarValues [index].AcclerationBase = 150;
		CarValues [index].HandlingBase = 18;
		CarValues [index].BrakingBase = 38;
		
		CarValues [index].SpeedMaxLevel = 1;
		CarValues [index].AccelerationLevel = 1;
		CarValues [index].HandlingLevel = 1;
		CarValues [index].BrakingLevel = 1;
		CarValues[index].ColorID = -1;
		CarValues[index].Cost = 150000;
		
		CarValues[index].SpeedUpgradeCost = 10000;
		CarValues[index].AccelerationUpgradeCost = 15000;
		CarValues[index].HandlingUpgradeCost = 15000;
		CarValues[index].BrakingUpgradeCost = 11500;
		
		// Copies each entry position by position into BaseCarValues.
		for(int i = 0; i < CarValues.Length ;i++){
			
			BaseCarValues[i] = CarValues[i];
		}
		// This assignment then makes BaseCarValues refer to the CarValues array itself, so from
		// here on base and current values are read from the same entries.
		BaseCarValues = CarValues;
	}
	/// <summary>
	/// Logs the current levels, color and cost of one entry to the Unity console.
	/// </summary>
	public static void DisplayGetCarValue(int index_){

		Debug.Log(" SpeedMaxLevel :" + CarValues[index_].SpeedMaxLevel);
		Debug.Log(" AccelerationLevel :" + CarValues[index_].AccelerationLevel);
		Debug.Log(" HandlingLevel :" + CarValues[index_].HandlingLevel);
		Debug.Log(" BrakingLevel :" + CarValues[index_].BrakingLevel);
		Debug.Log(" ColorID :" + CarValues[index_].ColorID);
		Debug.Log(" Cost :" + CarValues[index_].Cost);

	}

	public static void DisplayBaseCarValues(int index_){

	}

	/// <summary>
	/// For index 0 at level 0 this returns 105 whatever the stage constant is; each level adds
	/// Constants.TopSpeedUpgradeStageValue.
	/// </summary>
	public static int GetSpeedMaxAttribute(int CarID_){
		return BaseCarValues[CarID_].SpeedMaxBase + CarValues[CarID_].SpeedMaxLevel * Constants.TopSpeedUpgradeStageValue;
	}
	public static float GetAcclerationAttribute(int CarID_){
		// Uses the same base-plus-level pattern, returned as float for the bar maths that divide
		// it.
		return BaseCarValues[CarID_].AcclerationBase + Constants.AccelerationUpgradeStageValue * CarValues[CarID_].AccelerationLevel; 
	}
	public static float GetHandlingAttribute(int CarID_){
		return BaseCarValues[CarID_].HandlingBase + Constants.HandlingUpgradeStageValue * CarValues[CarID_].HandlingLevel;
	}
	public static float GetBrakingAttribute(int CarID_){
		return BaseCarValues[CarID_].BrakingBase + Constants.BrakingUpgradeStageValue * CarValues[CarID_].BrakingLevel;
	}

}
