/// <summary>
/// One car's stats, levels, colour and prices. A struct, so CarProperties fills its arrays in place
/// and copies entries by value.
/// </summary>
public struct CarPropertyValues {

	public string Name;
	public int CarID;
	public int SpeedMaxBase;
	public float AcclerationBase;
	public float HandlingBase;
	public float BrakingBase;

	public int SpeedMaxLevel;
	public int AccelerationLevel;
	public int HandlingLevel;
	public int BrakingLevel;
	public int ColorID;
	public int Cost;

	public int SpeedUpgradeCost;
	public int AccelerationUpgradeCost;
	public int HandlingUpgradeCost;
	public int BrakingUpgradeCost;
}
