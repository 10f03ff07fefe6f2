using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: starts at Title and reads one command a line from standard input, a
/// script's public method with its arguments (a click), "toggle NAME", "key escape", "wait N" or
/// "load NAME", then shows what a player would see and hear.
/// </summary>
public static class Program {

	public static void Main() {
		Scenes.start();
		Engine.frame();
		show();

		string line;
		while(!Application.quitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0 || words[0].StartsWith("#")) continue;

			Console.WriteLine("> " + line.Trim());
			if(words[0] == "wait" && words.Length > 1) {
				Engine.run(float.Parse(words[1], CultureInfo.InvariantCulture));
			} else if(words[0] == "key" && words.Length > 1) {
				KeyCode key;
				if(Enum.TryParse(words[1], true, out key)) Engine.pressKey(key);
				else Console.WriteLine("  no key " + words[1]);
				// What the key did, a scene it loaded included, shows after one more frame, as a click's does.
				Engine.frame();
			} else if(words[0] == "toggle" && words.Length > 1 && flip(words[1])) {
				Engine.frame();
			} else if(words[0] == "load" && words.Length > 1) {
				Application.LoadLevel(words[1]);
				Engine.frame();
			} else if(click(words)) {
				Engine.frame();
			} else {
				Console.WriteLine("  unknown: " + words[0]);
			}
			show();
		}
	}

	// Flips the scene's toggle of that name and runs the handler wired to it, ClickToggleNAME.
	static bool flip(string name) {
		GameObject go = Engine.sceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<Toggle>() != null);
		if(go == null) return false;

		go.GetComponent<Toggle>().isOn = !go.GetComponent<Toggle>().isOn;
		return click(new[] { "ClickToggle" + name });
	}

	// Calls the method on the first of the scene's scripts that has it, as a button would: a whole
	// number goes to any parameter, another word to a string one. A returned value is printed.
	static bool click(string[] words) {
		foreach(GameObject go in Engine.sceneObjects) {
			foreach(MonoBehaviour script in go.GetComponents<MonoBehaviour>()) {
				foreach(MethodInfo m in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
					if(m.Name != words[0] || m.DeclaringType.Namespace != null) continue;

					object[] args = arguments(m.GetParameters(), words);
					if(args == null) continue;
					object result = m.Invoke(script, args);
					if(m.ReturnType != typeof(void)) Console.WriteLine("  = " + result);
					return true;
				}
			}
		}
		return false;
	}

	static object[] arguments(ParameterInfo[] ps, string[] words) {
		object[] args = new object[ps.Length];
		for(int i = 0; i < ps.Length; i++) {
			int n;
			if(i + 1 < words.Length && int.TryParse(words[i + 1], out n)) args[i] = Convert.ChangeType(n, ps[i].ParameterType);
			else if(i + 1 < words.Length && ps[i].ParameterType == typeof(string)) args[i] = words[i + 1];
			else if(i + 1 >= words.Length && ps[i].HasDefaultValue) args[i] = ps[i].DefaultValue;
			else return null;
		}
		return args;
	}

	static void show() {
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach(GameObject go in Engine.sceneObjects) {
			if(!go.activeInHierarchy) continue;

			Text text = go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			Toggle toggle = go.GetComponent<Toggle>();
			if(text != null && text.text != "") Console.WriteLine("  " + go.name + ": " + text.text);
			if(toggle != null) Console.WriteLine("  " + go.name + ": " + (toggle.isOn ? "on" : "off"));
			if(go.GetComponent<Button>() != null) Console.WriteLine("  [" + go.name + "]");
			if(image != null && image.enabled) Console.WriteLine("  " + go.name + ": " + Math.Round(image.transform.localScale.x * 100f) + "%");
			if(go.GetComponent<BoxCollider2D>() != null) Console.WriteLine("  " + go.name + " at " + go.transform.position);
		}
		if(AudioSource.played.Count > 0) Console.WriteLine("  sounds: " + string.Join(", ", AudioSource.played.Distinct()));
		if(AdsManager.shown.Count > 0) Console.WriteLine("  ads: " + string.Join(", ", AdsManager.shown));
		if(Application.openedURL != null) Console.WriteLine("  opened " + Application.openedURL);
		if(Application.quitRequested) Console.WriteLine("  quit");
		Application.openedURL = null;
		AudioSource.played.Clear();
		AdsManager.shown.Clear();
	}
}
