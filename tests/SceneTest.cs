/*
 * Base for the scene tests, with helpers that step the engine in 0.1 s frames and reach into the
 * level's objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new install, with the scenes of example/ in the build list.
/// </summary>
public abstract class SceneTest {
	protected readonly GameManager Game = GameManager.Instance;

	/// <summary>
	/// xUnit builds a new instance per test, so the constructor resets the static PlayerPrefs,
	/// GameManager, timeScale and volume that every test shares.
	/// </summary>
	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		Game.CurrentLevelNumber = Game.SelectedCharacter = Game.EnemyDied = Game.TotalEnemyToKill = Game.Score = 0;
		Game.IsPlayerdead = Game.GameStoped = false;
		Time.timeScale = AudioListener.volume = 1;
		Scenes.Register();
	}

	protected static void Wait(float seconds)
	{
		// Subtracting 0.5 rounds to the nearest whole frame despite float error: Wait(0.1) runs 1
		// frame, and Wait(3.5) runs 35.
		for (int i = 0; i < seconds * 10 - 0.5f; i++) Engine.Frame(0.1f);
	}

	protected static T Find<T>() where T : Object
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	protected gameHandler Play(int level)
	{
		Game.CurrentLevelNumber = level;
		// LoadScene loads at once, and the one frame after it runs Start and the first Update.
		SceneManager.LoadScene(1);
		Wait(0.1f);
		return Find<gameHandler>();
	}

	protected static string Info(gameHandler handler)
	{
		return handler.InfoTextPanel.transform.GetChild(0).Find("Infomsgtxt").GetComponent<UnityEngine.UI.Text>().text;
	}

	protected static DamageManager Jet(gameHandler handler)
	{
		return handler.playerposHandler.playercontroler.GetComponent<DamageManager>();
	}
}

public class GameManagerTests : SceneTest {
	[Fact]
	public void UnlockNeverClosesALevelAndCoinsAddUp()
	{
		Game.CurrentLevelNumber = 2;
		Game.SetLevelUnlock();
		Game.CurrentLevelNumber = 1;
		Game.SetLevelUnlock();
		Assert.Equal(3, Game.GetLevelUnlock());
		Game.SetCoins(200);
		Game.SetCoins(50);
		Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
	}
}
