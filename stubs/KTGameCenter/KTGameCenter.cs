// Stand-in for the KTGameCenter achievements plug-in, not its code: keeps the highest percentage
// submitted for each achievement and prints it when it rises.
using System.Collections.Generic;
using UnityEngine;

public class KTGameCenter
{
	static KTGameCenter center = new KTGameCenter();
	public Dictionary<string, int> achievements = new Dictionary<string, int>();

	public static KTGameCenter SharedCenter() { return center; }

	public void SubmitAchievement(int percent, string identifier, bool showsCompletionBanner)
	{
		if (achievements.TryGetValue(identifier, out int best) && best >= percent) return;
		achievements[identifier] = percent;
		Debug.Log("Achievement " + identifier + ": " + percent + "%");
	}
}
