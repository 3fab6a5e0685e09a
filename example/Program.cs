// The start: plays the engine's part for the game's scripts. Builds each scene in code, loads
// P-Consent, then runs one typed command a line from standard input, with a frame after each.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the game: Main builds the scenes and reads one typed command per
/// line, Run carries out each command and then advances one frame, and the private helpers find
/// objects by name and print the scene.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// A value for --plist is the word after it. When the option is last or absent,
		// MAIN_PLIST_URL is used, and failing that the built-in default. For args {"--plist"}
		// alone, option is 0 and 0 + 1 < 1 fails, so the variable decides.
		int option = Array.IndexOf(args, "--plist");
		Scenes.MainPlistUrl = option >= 0 && option + 1 < args.Length ? args[option + 1]
			: Environment.GetEnvironmentVariable("MAIN_PLIST_URL") ?? Scenes.MainPlistUrl;
		Scenes.Register();
		Player.Load("P-Consent");
		string line;
		// Reads until standard input ends or a quit line makes Run return false.
		while ((line = Console.ReadLine()) != null && Run(line)) { }
	}

	/// <summary>Runs one command, then one frame; false for quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank or all-space line runs nothing, not even a frame.
		if (words.Length == 0) return true;
		Console.WriteLine("> " + string.Join(" ", words));
		string rest = string.Join(" ", words.Skip(1));
		int next;
		GameObject target;
		switch (words[0])
		{
		case "quit":
			return false;
		case "scene":
			SceneManager.LoadScene(rest);
			break;
		case "wait":
			// The word after wait is parsed with the invariant culture, so "0.5" reads as a half
			// whatever the locale.
			Player.Run(Number(words[1]));
			break;
		case "send":
			target = Target(words, out next);
			// Of the words after the object's name, the first is the message and any more are
			// joined into one string argument. For "send HUD changeSpeed", next is 2 and there are
			// three words, so the message goes without a value.
			if (target && words.Length > next + 1) target.SendMessage(words[next], string.Join(" ", words.Skip(next + 1)));
			else if (target && words.Length > next) target.SendMessage(words[next]);
			break;
		case "set":
			target = Target(words, out next);
			// A Slider is tried before a Scrollbar, and the number comes from the word right after
			// the object's name.
			if (target && target.GetComponent<Slider>() != null) target.GetComponent<Slider>().value = Number(words[next]);
			else if (target && target.GetComponent<Scrollbar>() != null) target.GetComponent<Scrollbar>().value = Number(words[next]);
			break;
		case "enter":
		case "stay":
		case "exit":
			// Capitalises the command into the message name, so "stay" becomes "OnTriggerStay".
			Trigger("OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1), rest);
			break;
		case "key":
			Player.PressKey(Enum.Parse<KeyCode>(words[1]));
			break;
		case "press":
			Player.PressButton(rest);
			break;
		case "install":
			Player.Install(words[1]);
			break;
		case "fill":
			// Sets one fill flag for all three ad stubs; any word other than "on" turns fill off.
			MobileAds.fill = Advertisement.fill = AppLovin.fill = words[1] == "on";
			break;
		case "pref":
			string value = string.Join(" ", words.Skip(2));
			// A number is stored as an int unless the key already holds a string, so "pref Name 5"
			// keeps Name a string if it was one. Any non-integer value is stored as a string.
			if (int.TryParse(value, out int number) && !(Player.Prefs.TryGetValue(words[1], out object old) && old is string)) PlayerPrefs.SetInt(words[1], number);
			else PlayerPrefs.SetString(words[1], value);
			break;
		case "prefs":
			foreach (var pref in Player.Prefs.OrderBy(p => p.Key)) Console.WriteLine(pref.Key + " = " + pref.Value);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command " + words[0]);
			break;
		}
		// Every command that reaches here, unknown ones included, is followed by one frame.
		Player.Frame();
		return true;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>The active object named by the longest run of words after the command.</summary>
	static GameObject Target(string[] words, out int next)
	{
		// Tries the longest name first and drops a word each pass. For "send Main Camera Foo",
		// "Main Camera Foo" is not found, then "Main Camera" is, which leaves next at 3 so "Foo"
		// is the message. With no match, next ends at 1 and null is returned.
		for (next = words.Length; next > 1; next--)
		{
			GameObject found = GameObject.Find(string.Join(" ", words.Skip(1).Take(next - 1)));
			if (found) return found;
		}
		Console.WriteLine("no active object " + string.Join(" ", words.Skip(1)));
		return null;
	}

	/// <summary>The train's collider meets the collider of the named object.</summary>
	static void Trigger(string message, string name)
	{
		// Takes the first GamePlay found as the train; its object receives the message with the
		// other object's collider as the argument.
		GamePlay train = UnityEngine.Object.FindObjectsOfType<GamePlay>().FirstOrDefault();
		GameObject other = GameObject.Find(name);
		Collider collider = other ? other.GetComponent<Collider>() : null;
		// A missing object, one without a Collider, or a disabled collider all count as no
		// trigger.
		if (train == null || collider == null || !collider.enabled) Console.WriteLine("no trigger " + name);
		else train.gameObject.SendMessage(message, collider);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		// Starts from root transforms only; their children print under them through the recursive
		// overload.
		foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Show(root, 0);
		foreach (string drawn in Player.Drawn) Console.WriteLine("gui " + drawn);
	}

	static void Show(Transform t, int depth)
	{
		GameObject g = t.gameObject;
		// An inactive object is skipped together with all its children.
		if (!g.activeSelf) return;
		string s = new string(' ', depth * 2) + g.name;
		// A zero position or zero angles are not printed.
		if (t.position != default(Vector3)) s += " at " + t.position;
		if (t.eulerAngles != default(Vector3)) s += " turned " + t.eulerAngles;
		Text text = g.GetComponent<Text>();
		if (text != null) s += " \"" + text.text + "\"";
		Slider slider = g.GetComponent<Slider>();
		if (slider != null) s += " value " + slider.value + " of " + slider.maxValue;
		Scrollbar scrollbar = g.GetComponent<Scrollbar>();
		if (scrollbar != null) s += " value " + scrollbar.value;
		Button button = g.GetComponent<Button>();
		if (button != null && !button.interactable) s += " not interactable";
		Image image = g.GetComponent<Image>();
		// An override sprite, when set, is reported instead of the base sprite.
		Sprite sprite = image == null ? null : image.overrideSprite ?? image.sprite;
		if (sprite != null) s += " image " + sprite.texture.width + "x" + sprite.texture.height;
		AudioSource audio = g.GetComponent<AudioSource>();
		if (audio != null) s += " volume " + audio.volume;
		Animator animator = g.GetComponent<Animator>();
		if (animator != null) s += " animator " + (animator.enabled ? "on" : "off") + string.Concat(animator.bools.Select(b => " " + b.Key + "=" + b.Value));
		Camera camera = g.GetComponent<Camera>();
		if (camera != null) s += " camera " + (camera.enabled ? "on" : "off") + (camera.aspect != 0 ? " aspect " + camera.aspect : "");
		SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
		if (renderer != null) s += " sprite " + (renderer.enabled ? "shown" : "hidden");
		Collider collider = g.GetComponent<Collider>();
		if (collider != null && !collider.enabled) s += " collider off";
		RollerCoasterAuto auto = g.GetComponent<RollerCoasterAuto>();
		if (auto != null) s += " running " + auto.enabled;
		Console.WriteLine(s);
		// Each level of depth indents two more spaces.
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
	}
}
