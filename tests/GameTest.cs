/*
 * Base for the test classes. The constructor resets saved preferences, sends console output to a
 * writer the tests read, signs out, and then starts the program or reloads the title. The helpers
 * run typed commands and look up scene objects.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the example does, at the title scene, with nothing saved and signed out.</summary>
public abstract class GameTest {
	/// <summary>
	/// Static, so Program.Start runs only for the first test in the process. The assembly setting
	/// that turns off parallel runs keeps tests from overlapping on this flag and on the shared
	/// output.
	/// </summary>
	static bool started;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		if (Social.localUser.authenticated) GameServicesManager.SignOut();
		if (started) Load("Title");
		else { started = true; Program.Start(); }
	}

	protected static void Load(string scene) {
		SceneManager.LoadScene(scene);
		Program.Frame();
	}

	protected static void Run(params string[] commands) {
		foreach (var command in commands) Program.Exec(command);
	}

	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static bool Shown(string name) { return Program.Find(name) != null; }
	protected static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<Text>(name).text; }
}
