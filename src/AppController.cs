/// <summary>
/// Holds one static bool, _isDialog, which is false until some code sets it.
/// </summary>
public class AppController {
	public static bool _isDialog;
}
