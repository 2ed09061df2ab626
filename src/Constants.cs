/*
 * Holds compile-time values for the game: integer codes for modes, directions, screens and
 * environments, plus distance limits, reward bases, upgrade step sizes, unlock costs and ad
 * intervals.
 */
using UnityEngine;

public static class Constants {

	public const int MaxCarsPerLane = 2;
	public const int MaxCarDensityAllLanes = 5;
	public const int InitalDisplaySpeed = 0;
	/// <summary>
	/// Game-mode codes start at 1 while the environment codes below start at 0, so a value such as
	/// 1 means OneWay_Mode or DesertSide_Mode depending on which group the reader expects.
	/// </summary>
	public const int OneWay_Mode = 1;
	public const int TwoWay_Mode = 2;
	public const int Timer_Mode = 3;
	public const int UP_Direction = 1;
	public const int Down_Direction = 2;
	public const float AlarmingMinDistance = 10f;
	public const float BackSideDestroyCarDistance = 15f;
	public const float FrontSideDestroyCarDistance = 150f;
	public const float MPH_Divider=0.25f;
	public const float LaneChangeDistanceDifference_Ai_Player=25f;
	/// <summary>
	/// Screen codes run from 0 through 6 without gaps.
	/// </summary>
	public const int SplashScreen=0;
	public const int GarageScreen=1;
	public const int ModeSelectionScreen=2;
	public const int EnvSelectionScreen=3;
	public const int LoadingScreen=4;
	public const int GameplayScreen=5;
	public const int ResultScreen=6;

	public const int BaseDistanceReward=100;
	public const int BaseOvertakeReward=60;
	public const int BaseHighSpeedReward=50;
	public const int BaseWrongLaneReward=100;
	public const int TopSpeedUpgradeStageValue=1;
	public const float AccelerationUpgradeStageValue=2f;
	public const float HandlingUpgradeStageValue=0.1f;
	public const float BrakingUpgradeStageValue=1f;
	public const int DesertEnvCost=40000;
	public const int CityNightEnvCost=80000;
	public const int CountrySide_Mode=0;
	public const int DesertSide_Mode=1;
	public const int Night_Mode=2;
	public const int FirstAdGameplayInterval=3;
	public const int ConsecutiveAdGameplayInterval=4;
}
