/*
 * Runs the game from the console: registers the scene layouts, loads build index 0, then handles
 * one command per input line until input ends, printing every active object and the shared game
 * state after each. A failing command prints only its message, so the loop goes on.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host: does the Unity player's part for the scenes in Scenes.cs. It reads one command a line
/// and prints the scene after each.
/// </summary>
public static class Program {
	const float FrameTime = 0.1f;
	const int KillScore = 100;

	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line);
			try
			{
				Run(words[0], words.Length > 1 ? words[1] : null);
			}
			catch (Exception e)
			{
				// Reflection wraps whatever an invoked method throws in a
				// TargetInvocationException, so the inner message is the one printed.
				Console.WriteLine(words[0] + " failed: " + (e.InnerException ?? e).Message);
			}
			Show();
		}
	}

	static void Run(string command, string arg)
	{
		var game = GameManager.Instance;
		if (command == "wait")
		{
			// Frames are 0.1 s each, so wait 1 runs 10 of them.
			for (int i = 0; i < Math.Round(float.Parse(arg) / FrameTime); i++)
			{
				Engine.Frame(FrameTime);
				var screen = (AsynLoadingScreen)Object.FindObjectOfType(typeof(AsynLoadingScreen));
				if (screen) Console.WriteLine("  loading " + screen.LoadingPercentageText.text);
			}
			return;
		}
		if (command == "kill")
		{
			game.EnemyDied++;
			game.Score += KillScore;
			return;
		}
		var placer = (PlayerPositionHandler)Object.FindObjectOfType(typeof(PlayerPositionHandler));
		// With no active placer, hit falls through to the method search below.
		if (command == "hit" && placer)
		{
			placer.playercontroler.GetComponent<DamageManager>().ApplyDamage(int.Parse(arg));
			return;
		}
		// As a UI button does: the public method of that name on a component in the scene.
		foreach (var go in Engine.Objects.ToArray())
			foreach (var c in go.GetComponents<MonoBehaviour>())
			{
				// Searching a ToArray snapshot lets a called method create or destroy objects.
				// DeclaredOnly leaves out inherited members such as Invoke, so only a component
				// class's own methods match.
				var method = c.GetType().GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method == null) continue;
				var parameters = method.GetParameters();
				// An int parameter parses the argument, and a parameter of any other type is
				// passed the raw string; int.Parse throws when the argument is missing, and Main
				// reports it.
				method.Invoke(c, parameters.Length == 0 ? null : new object[] { parameters[0].ParameterType == typeof(int) ? int.Parse(arg) : arg });
				return;
			}
		Console.WriteLine("No " + command + " in this scene");
	}

	static void Show()
	{
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
		foreach (var go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			var text = go.GetComponent<Text>();
			var image = go.GetComponent<Image>();
			var position = go.transform.position;
			Console.WriteLine("  " + go.name + (text ? ": " + text.text : "") + (image ? ": " + image.fillAmount * 100 + "%" : "")
				+ (position.Equals(default(Vector3)) ? "" : " at " + position));
		}
		var game = GameManager.Instance;
		Console.WriteLine("Level " + game.CurrentLevelNumber + ", levels open " + game.GetLevelUnlock() + ", coins " + PlayerPrefs.GetInt("Coins")
			+ ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
	}
}
