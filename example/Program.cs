/*
 * Drives the game from text. Start sets the invariant culture, registers the scene builders, asks
 * for build index 0 and runs one frame so that scene loads. Main then passes each input line to
 * Exec, echoing it first when input is piped so a transcript pairs each command with its output.
 * Exec turns click, set and key into a call, a value or a key press and then runs one frame; wait
 * runs a number of frames; show and unknown commands advance no time.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's part: starts at the title scene, runs the frames and carries out typed commands.</summary>
public static class Program {

	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Exec(line);
		}
	}

	public static void Start() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		SceneManager.LoadScene(0);
		Frame();
	}

	public static void Frame() {
		// Every frame is a fixed sixtieth of a second, so wait 2 runs 120 frames and adds 2 s of
		// game time.
		Engine.Step(1f / 60);
	}

	public static void Exec(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line, or one starting with #, does nothing and runs no frame.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		if (words[0] == "click" && words.Length >= 3) Click(words[1], words[2], words.Skip(3).ToArray());
		else if (words[0] == "set" && words.Length == 3) Set(words[1], words[2]);
		else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key)) Input.PressKey(key);
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			// The frame count is rounded: wait 0.5 runs 30 frames, and wait 0.001 runs none.
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
			return;
		} else if (words[0] == "show" && words.Length == 1) {
			Show();
			return;
		} else {
			Console.WriteLine("unknown command: " + line.Trim());
			return;
		}
		// This frame lets the effect show, and a key pressed by the key command is seen only
		// during it.
		Frame();
	}

	/// <summary>An active object by its name or the end of its path.</summary>
	public static GameObject Find(string name) {
		// The leading slash makes whole path segments match: Button finds Canvas/Button but not
		// Canvas/PlayButton. The first active match in creation order wins.
		return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && ("/" + Path(g)).EndsWith("/" + name));
	}

	static void Click(string objectName, string methodName, string[] args) {
		var g = Find(objectName);
		// Takes the first component, in component order, that has a public method with this name
		// and this argument count.
		var (c, method) = g == null ? default : g.GetComponents()
			.SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == methodName && m.GetParameters().Length == args.Length).Select(m => (c, m)))
			.FirstOrDefault();
		if (g == null) Console.WriteLine("no object " + objectName);
		else if (method == null) Console.WriteLine("no method " + methodName + " with " + args.Length + " arguments on " + objectName);
		else {
			try {
				var types = method.GetParameters().Select(p => p.ParameterType).ToArray();
				// Enum arguments are parsed by name, and the rest are converted with the invariant
				// culture, so 1.5 becomes a float.
				method.Invoke(c, args.Select((a, i) => types[i].IsEnum ? Enum.Parse(types[i], a) : Convert.ChangeType(a, types[i], CultureInfo.InvariantCulture)).ToArray());
			} catch (Exception e) {
				// Unwraps the invocation wrapper so the script's own exception message is shown.
				Console.WriteLine("[error] " + methodName + ": " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Set(string objectName, string value) {
		var g = Find(objectName);
		// A slider is tried first; a value that does not parse as a number falls through to the
		// toggle check and then to the message.
		if (g?.GetComponent<Slider>() != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) g.GetComponent<Slider>().value = number;
		else if (g?.GetComponent<Toggle>() != null && bool.TryParse(value, out bool on)) g.GetComponent<Toggle>().isOn = on;
		else Console.WriteLine("no slider or toggle " + objectName + " to set to " + value);
	}

	static void Show() {
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (var g in Engine.Objects) {
			var parts = g.GetComponents().Select(Describe).Where(s => s != "");
			Console.WriteLine("  " + Path(g) + (g.activeSelf ? "" : " (inactive)") + (parts.Any() ? ": " + string.Join("; ", parts) : ""));
		}
	}

	static string Describe(Component c) {
		switch (c) {
			case Transform t:
				return string.Join("; ", new[] { ("position", t.position), ("rotation", t.eulerAngles) }
					.Where(p => !p.Item2.Equals(new Vector3())).Select(p => p.Item1 + " " + p.Item2));
			case Text t: return "text \"" + t.text.Replace("\r\n", " ") + "\"" + (t.color.a < 1 ? ", alpha " + t.color.a.ToString("0.##") : "");
			case Button b: return "interactable " + b.interactable;
			case Slider s: return "value " + s.value;
			case Toggle t: return "isOn " + t.isOn;
			case Animation a: return a.isPlaying ? "animation " + a.playing + " playing" : "animation stopped";
			case Canvas canvas: return "camera " + (canvas.worldCamera == null ? "none" : canvas.worldCamera.name);
			case AudioSource s: return "mute " + s.mute + ", volume " + s.volume;
			case MonoBehaviour m: return m.GetType().Name;
			default: return "";
		}
	}

	static string Path(GameObject g) {
		return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
	}
}
