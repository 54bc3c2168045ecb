/// <summary>
/// Kind of stepping tile: buoy0 is swamp, buoy1 is ground.
/// </summary>
public enum BuoyType {
	buoy0,
	buoy1
}
