/// <summary>
/// Static values shared by all scripts; RollerCoasterController reads coasterSpeedFactor times
/// 10000 as kmph.
/// </summary>
public class UserPrefs {
	public static int currentTrain;
	public static int currentLevel;
	public static float coasterSpeedFactor;
}
