using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh launch: the engine stand-in reset, the example's scenes registered, the
/// cross-promotion server up, and what the game prints kept in log.
/// </summary>
public abstract class GameTest
{
	static readonly string plist = Scenes.MainPlistUrl;
	static Process server;
	protected StringWriter log = new StringWriter();

	protected GameTest()
	{
		Player.Reset();
		Scenes.MainPlistUrl = plist;
		Scenes.Register();
		Serve();
		Console.SetOut(log);
	}

	protected static string Stub(string file)
	{
		return Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/crosspromo", file));
	}

	static void Serve()
	{
		if (server != null || Reachable()) return;
		server = Process.Start(new ProcessStartInfo("python3", "-m http.server 8765 --bind 127.0.0.1 --directory " + Stub(""))
			{ RedirectStandardOutput = true, RedirectStandardError = true });
		server.BeginOutputReadLine();
		server.BeginErrorReadLine();
		AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
		for (int i = 0; i < 50 && !Reachable(); i++) Thread.Sleep(100);
	}

	static bool Reachable()
	{
		try
		{
			using (new TcpClient("127.0.0.1", 8765)) return true;
		}
		catch (SocketException)
		{
			return false;
		}
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static bool Shown(string name) { return GameObject.Find(name); }
	protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	protected static Gameplay_Script_Handler Handler { get { return Find("Gameplay_Script").GetComponent<Gameplay_Script_Handler>(); } }

	/// <summary>Through the splash to the menu.</summary>
	protected static void ToMenu()
	{
		Player.Load("P-Splash");
		Player.Run(3.2f);
	}

	/// <summary>Into a level past its loading overlay, with OK pressed and the buttons shown.</summary>
	protected static void Play(int level)
	{
		ToMenu();
		PlayerPrefs.SetInt("Selected_level", level);
		Do("scene GamePlay", "wait 5.5", "send Gameplay_Script Ok_dailoug_pressed", "wait 0.1");
	}
}
