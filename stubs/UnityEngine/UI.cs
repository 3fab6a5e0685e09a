// Stand-in for the Unity engine's UI and scene management (not the engine's code), with only the
// members the game's scripts call; onValueChanged is how the host wires a control to its handler.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
		public Sprite sprite, overrideSprite;
	}

	public class Slider : Behaviour
	{
		float current, max = 1;
		public Action<float> onValueChanged;

		/// <summary>Kept between 0 and maxValue; a change calls onValueChanged.</summary>
		public float value
		{
			get { return current; }
			set
			{
				float v = Math.Clamp(value, 0, max);
				if (v == current) return;
				current = v;
				if (onValueChanged != null) onValueChanged(v);
			}
		}

		public float maxValue
		{
			get { return max; }
			set
			{
				max = value;
				this.value = current;
			}
		}
	}

	public class Scrollbar : Behaviour
	{
		float current;
		public Action<float> onValueChanged;

		public float value
		{
			get { return current; }
			set
			{
				float v = Math.Clamp(value, 0, 1);
				if (v == current) return;
				current = v;
				if (onValueChanged != null) onValueChanged(v);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>A load happens at the start of the next frame, as in the engine.</summary>
	public class SceneManager
	{
		public static void LoadScene(string sceneName) { Player.Queue(sceneName, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation operation = new AsyncOperation();
			Player.Queue(sceneName, operation);
			return operation;
		}
	}
}
