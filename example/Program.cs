using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the host's part. Builds the scene, runs frames of 1/30 s and takes typed lines:
/// wait S, key NAME [S], send OBJECT MESSAGE [ARG], show; any other line is typed into the
/// developer console's input, a character a frame, then Enter.
/// </summary>
public static class Program {

	const float frame = 1f / 30f;

	public static void Main(string[] args) {
		if (args.Length > 0) {
			Host.SetPlatform((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0], true));
		}
		Scene.Build();
		Host.Frame(frame);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Do(line.Trim());
		}
		Host.Quit();
		Wait(0.2f);
	}

	public static void Do(string line) {
		string[] words = line.Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait" && words.Length == 2) {
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		} else if (words[0] == "key" && words.Length >= 2) {
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
			Host.Press(key);
			if (words.Length > 2) Wait(float.Parse(words[2], CultureInfo.InvariantCulture)); else Host.Frame(frame);
			Host.Release(key);
		} else if (words[0] == "send" && words.Length >= 3) {
			Send(words[1], words[2], words.Length > 3 ? words[3] : null);
			Host.Frame(frame);
		} else if (words[0] == "show") {
			Show();
		} else {
			Type(line);
		}
	}

	public static void Wait(float seconds) {
		for (float t = 0f; t < seconds - frame / 2f; t += frame) {
			Host.Frame(frame);
		}
	}

	/// <summary>As a touch, an animation event or a native plugin does.</summary>
	static void Send(string objectName, string message, string arg) {
		GameObject target = GameObject.Find(objectName);
		if (target == null) {
			Console.WriteLine("no active object named " + objectName);
			return;
		}
		bool b;
		int i;
		float f;
		if (arg == null) target.SendMessage(message);
		else if (bool.TryParse(arg, out b)) target.SendMessage(message, b);
		else if (int.TryParse(arg, out i)) target.SendMessage(message, i);
		else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) target.SendMessage(message, f);
		else target.SendMessage(message, arg);
	}

	/// <summary>Prints each active label's and slider's object name and value.</summary>
	static void Show() {
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) {
			Console.WriteLine(((UILabel)o).name + ": " + ((UILabel)o).text);
		}
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UISlider))) {
			Console.WriteLine(((UISlider)o).name + ": " + ((UISlider)o).sliderValue);
		}
	}

	/// <summary>Clears the console's input as a user would, then types the line and presses Enter.</summary>
	static void Type(string line) {
		Host.Type(new string('\b', LogController.GetInstance().uiInput.text.Length));
		Host.Frame(frame);
		foreach (char c in line) {
			Host.Type(c.ToString());
			Host.Frame(frame);
		}
		Host.Type("\n");
		Host.Frame(frame);
	}
}
