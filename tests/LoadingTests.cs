/*
 * Loads scenes from the menu through the asynchronous loading screen and from the gameplay
 * buttons, checking the bar's text, the lock images and which scene ends up active.
 */
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : SceneTest {
	[Fact]
	public void BarClimbsTo100AndTheNamedSceneBecomesActive()
	{
		LoadFromMenu(screen => screen.LoadScene("GamePlay"), "GamePlay");
		LoadFromMenu(screen => screen.GamePlay(), "GamePlay");
		LoadFromMenu(screen => screen.LoadMainMenu(), "MainMenu");
	}

	void LoadFromMenu(Action<AsynLoadingScreen> load, string scene)
	{
		SceneManager.LoadScene(0);
		var menu = Find<levelSelection>();
		var screen = menu.LoadAsynScreen.GetComponent<AsynLoadingScreen>();
		load(screen);
		var shown = new[] { screen.LoadingPercentageText.text }.ToList();
		// The loop ends once the scene switch destroys the menu.
		for (int i = 0; i < 10 && menu; i++)
		{
			UnityEngine.Engine.Frame(0.1f);
			shown.Add(screen.LoadingPercentageText.text);
		}
		// Progress climbs 0.25 a frame up to 0.9, and 0.25/0.9, 0.5/0.9, 0.75/0.9 and 0.9/0.9 give
		// the 27, 55, 83 and 100% shown. The fifth frame loads the scene and leaves the last text
		// as it was, so there are six readings.
		Assert.Equal(new[] { "0%", "27%", "55%", "83%", "100%", "100%" }, shown);
		Assert.Equal(1f, screen.LoadingImage.fillAmount);
		Assert.False(menu);
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LockImagesHideTheOpenLevelsAndLevelSelectLoadsGamePlay()
	{
		SceneManager.LoadScene(0);
		var menu = Find<levelSelection>();
		Assert.Equal(new[] { false, true, true, true, true }, menu.LockImages.Select(l => l.activeSelf));
		Game.CurrentLevelNumber = 2;
		Game.SetLevelUnlock();
		// Turning the menu off and on sends OnEnable again, after which three locks are open.
		menu.gameObject.SetActive(false);
		menu.gameObject.SetActive(true);
		Assert.Equal(new[] { false, false, false, true, true }, menu.LockImages.Select(l => l.activeSelf));
		menu.LevelSelect(3);
		Wait(1);
		Assert.Equal(3, Game.CurrentLevelNumber);
		Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ReplayHomeAndNextLoadThroughTheLoadingScreen()
	{
		var handler = Play(2);
		handler.Replay();
		Assert.True(handler.LoadingScreen.activeSelf);
		Wait(1);
		Assert.False(handler);
		Assert.Equal(3, Game.TotalEnemyToKill);
		Find<gameHandler>().Next();
		Wait(1);
		Assert.Equal(5, Game.TotalEnemyToKill);
		Find<gameHandler>().Home();
		Wait(1);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}
}
