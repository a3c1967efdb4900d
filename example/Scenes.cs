/*
 * Builds the two scenes the stub engine loads. Register puts MainMenu at build index 0 and
 * GamePlay at 1, and each layout method creates GameObjects and fills the inspector fields of the
 * game's components before the engine wakes them. Make and Label are the shared helpers, and
 * inactive panels and screens wait for game code to show them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The menu and gameplay scenes, laid out as the Unity editor would hold them.
/// </summary>
public static class Scenes {

	public static void Register()
	{
		// Clear keeps a repeated Register from adding duplicates, and the order of the Adds fixes
		// the build indices that LoadScene(0) and LoadScene(1) use.
		SceneManager.BuildList.Clear();
		SceneManager.BuildList.Add(("MainMenu", MainMenu));
		SceneManager.BuildList.Add(("GamePlay", GamePlay));
	}

	public static void MainMenu()
	{
		var menu = new GameObject("LevelMenu").AddComponent<levelSelection>();
		// Five locks, one per level; the tests expect only the first to be hidden on a new
		// install.
		menu.LockImages = new GameObject[5];
		for (int i = 0; i < menu.LockImages.Length; i++)
		{
			menu.LockImages[i] = new GameObject("Lock" + (i + 1));
		}
		menu.LoadAsynScreen = LoadingScreen().transform;
	}

	public static void GamePlay()
	{
		var handler = new GameObject("GameHandler").AddComponent<gameHandler>();
		handler.TimeText = Label("Time", null);
		handler.LevelInfo1Text = Label("Kills", null);
		handler.PlayerHealthText = Label("Health", null);
		handler.SCoreText = Label("Score", null);
		handler.InfoTextPanel = new GameObject("InfoTextPanel");
		handler.InfoTextPanel.AddComponent<AutoDisabler>().DelayTime = 3;
		// InfoBox must stay the panel's first child, because the tests reach the message through
		// GetChild(0). The panel hides itself after 3 s of game time following each enabling.
		Label("Infomsgtxt", Make("InfoBox", handler.InfoTextPanel.transform, true).transform);
		handler.LevelComplete = Make("LevelComplete", null, false);
		handler.LevelFail = Make("LevelFail", null, false);
		handler.PausePanel = Make("PausePanel", null, false);
		handler.ToturialPanel = Make("ToturialPanel", null, false);
		handler.DialougePanel = Make("DialougePanel", null, false);
		handler.LoadingScreen = LoadingScreen().gameObject;
		// The tests read this as 01:00 on the timer.
		handler.Totalime = 60;
		handler.GameCompleteDelay = 2;
		handler.GameFailDelay = 1;
		handler.UseListnerForOnLevelCompLete = handler.UseListnerForOnLevelFailed = handler.UseListnerForOnLevelPause = true;

		// The inactive Prefabs parent keeps the weapon prefabs, though active themselves, out of
		// activeInHierarchy, so the engine neither updates nor finds them.
		var prefabs = Make("Prefabs", null, false).transform;
		var hangar = new GameObject("Hangar").transform;
		var jets = new Transform[2];
		for (int i = 0; i < jets.Length; i++)
		{
			var jet = Make("Jet" + (i + 1), hangar, false);
			jet.AddComponent<PlayerController>();
			jet.AddComponent<DamageManager>();
			var weapons = jet.AddComponent<WeaponController>();
			weapons.Minigun = Make("Minigun", prefabs, true);
			weapons.Napalm = Make("Napalm", prefabs, true);
			weapons.RocketA2 = Make("RocketA2", prefabs, true);
			weapons.Rocket = Make("Rocket", prefabs, true);
			jets[i] = jet.transform;
		}
		var spawns = new GameObject[6];
		for (int i = 0; i < spawns.Length; i++)
		{
			spawns[i] = new GameObject("SpawnPoint" + i);
			// Spawn point i sits at (100·i, 500, 0), and the level number picks one, so level 3
			// starts at (300, 500, 0).
			spawns[i].transform.position = new Vector3(100 * i, 500, 0);
		}

		var placer = new GameObject("PlayerPositionHandler").AddComponent<PlayerPositionHandler>();
		placer.IsPlayerSelection = placer.EnablePlayer = true;
		placer.PLayer = jets[0];
		placer.Players = jets;
		placer.PlayerSpawnPoint = spawns;
		placer.cameraTarget = new GameObject("FlightView").AddComponent<FlightView>();
		placer.cameraTarget.Cameras = new[] { Make("Camera1", placer.cameraTarget.transform, true), Make("Camera2", placer.cameraTarget.transform, false) };
		handler.playerposHandler = placer;
	}

	static AsynLoadingScreen LoadingScreen()
	{
		var screen = Make("LoadingScreen", null, false).AddComponent<AsynLoadingScreen>();
		screen.LoadingImage = Make("LoadingBar", screen.transform, true).AddComponent<Image>();
		screen.LoadingPercentageText = Label("LoadingPercentage", screen.transform);
		screen.LoadingSceneMainMenu = "MainMenu";
		screen.GamePlaySceneName = "GamePlay";
		return screen;
	}

	static GameObject Make(string name, Transform parent, bool active)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, Transform parent)
	{
		return Make(name, parent, true).AddComponent<Text>();
	}
}
