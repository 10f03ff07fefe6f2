using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: starts at Title and reads one command a line from standard input, a
/// script's public method with whole-number arguments (a click), "key escape", "wait N" or
/// "load NAME", then shows what a player would see.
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

	// Calls the method on the first of the scene's scripts that has it, as a button would.
	static bool click(string[] words) {
		foreach(GameObject go in Engine.sceneObjects) {
			foreach(MonoBehaviour script in go.GetComponents<MonoBehaviour>()) {
				foreach(MethodInfo m in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
					if(m.Name != words[0] || m.DeclaringType.Namespace != null) continue;

					ParameterInfo[] ps = m.GetParameters();
					object[] args = new object[ps.Length];
					for(int i = 0; i < ps.Length; i++) {
						int n;
						if(i + 1 < words.Length && int.TryParse(words[i + 1], out n)) args[i] = Convert.ChangeType(n, ps[i].ParameterType);
						else if(ps[i].HasDefaultValue) args[i] = ps[i].DefaultValue;
						else return false;
					}
					m.Invoke(script, args);
					return true;
				}
			}
		}
		return false;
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
			if(go.GetComponent<Hero>() != null || go.GetComponent<EnemyBoss>() != null) Console.WriteLine("  " + go.name + " at " + go.transform.position);
		}
		if(Application.openedURL != null) Console.WriteLine("  opened " + Application.openedURL);
		if(Application.quitRequested) Console.WriteLine("  quit");
		Application.openedURL = null;
	}
}
