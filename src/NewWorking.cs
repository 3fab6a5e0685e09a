/// <summary>
/// Holds one static bool, levels, which is false until some code sets it.
/// </summary>
public class NewWorking {
	public static bool levels;
}
