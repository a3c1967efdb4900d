/*
 * Plays the GamePlay scene on the stub engine and checks the level handler: placing the chosen
 * jet, the HUD and timer, sound, win and fail screens with their delays, pause, weapons, cameras,
 * and the dialogue and tutorial panels. Timings are checked as windows of 0.1 s frames on either
 * side of each delay.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : SceneTest {
	[Fact]
	public void SelectedJetStandsAtTheLevelsSpawnPointAsTheCamerasTarget()
	{
		Game.SelectedCharacter = 1;
		var placer = Play(3).playerposHandler;
		var jet = placer.Players[1];
		Assert.Equal(placer.PlayerSpawnPoint[3].transform.position, jet.position);
		Assert.True(jet.gameObject.activeSelf);
		Assert.Null(jet.parent);
		Assert.Same(jet.gameObject, placer.cameraTarget.Target);
		Assert.Equal(jet.position, placer.cameraTarget.transform.position);
	}

	[Fact]
	public void WithoutSelectionPLayerIsPlacedAndIsGamPLaySetsTheLevel()
	{
		// The swapped layout adjusts the placer after Scenes.GamePlay but before Awake, since Load
		// lays out the whole scene before waking it. Its LevelNumber of 4 overrides the 2 passed
		// to Play.
		SceneManager.BuildList[1] = ("GamePlay", () =>
		{
			Scenes.GamePlay();
			var layout = Find<PlayerPositionHandler>();
			layout.IsPlayerSelection = false;
			layout.IsGamPLay = true;
			layout.LevelNumber = 4;
		});
		var placer = Play(2).playerposHandler;
		Assert.Equal(4, Game.CurrentLevelNumber);
		Assert.Equal(placer.PlayerSpawnPoint[4].transform.position, placer.PLayer.position);
		Assert.True(placer.PLayer.gameObject.activeSelf);
	}

	[Fact]
	public void LevelStartSetsTheTargetAndTheHudAndTheTimerRunsAfterStartGame()
	{
		var handler = Play(2);
		Assert.Equal("Shoot Down 3 Enemy Fighter Jets", Info(handler));
		Assert.Equal(1f, AudioListener.volume);
		Game.EnemyDied = 1;
		Game.Score = 100;
		Jet(handler).ApplyDamage(30);
		// 125.7 s, less one frame, still holds two whole minutes and five seconds, hence 02:05.
		// Before StartGame the timer text stays null, and 100 HP less 30 damage reads 70%.
		handler.Totalime = 125.7f;
		Wait(1);
		Assert.Equal(new[] { "1 / 3", "70%", "100", null }, new[] { handler.LevelInfo1Text.text, handler.PlayerHealthText.text, handler.SCoreText.text, handler.TimeText.text });
		handler.StartGame();
		Wait(0.1f);
		Assert.Equal("02:05", handler.TimeText.text);
	}

	[Fact]
	public void SoundOffMutesTheLevel()
	{
		PlayerPrefs.SetInt("Sound", 0);
		Play(1);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void ReachingTheTargetShowsTheMessageThenTheWinScreen()
	{
		var handler = Play(2);
		var fired = false;
		handler.OnLevelCompLete.AddListener(() => fired = true);
		// The 3.5 s lets the opening target message outlast the panel's 3 s AutoDisabler delay
		// first.
		Wait(3.5f);
		Game.EnemyDied = 3;
		Wait(0.1f);
		Assert.Equal("You Destroyed Enemy jets.Congrates you are good fighter pilot", Info(handler));
		Wait(1.3f);
		Assert.True(handler.InfoTextPanel.activeSelf);
		Wait(0.4f);
		Assert.False(handler.InfoTextPanel.activeSelf);
		Assert.False(handler.LevelComplete.activeSelf);
		Wait(0.5f);
		Assert.True(handler.LevelComplete.activeSelf && fired);
		// Winning level 2 opens level 3 and pays 200 coins.
		Assert.Equal(new[] { 3, 200 }, new[] { Game.GetLevelUnlock(), PlayerPrefs.GetInt("Coins") });
		Assert.Equal(0f, AudioListener.volume);
		// The jet's controller must be gone; both destroyed and unset make this false.
		Assert.False(handler.playerposHandler.playercontroler);
	}

	[Fact]
	public void DeathShowsTheFailScreenAfterTheDelay()
	{
		var handler = Play(1);
		// 150 damage clamps HP at 0 and marks the player dead. The fail screen is expected between
		// 0.9 and 1.2 s, around the 1 s GameFailDelay.
		Jet(handler).ApplyDamage(150);
		Wait(0.1f);
		Assert.Equal("0%", handler.PlayerHealthText.text);
		Assert.Equal("You Get Down by Enemy", Info(handler));
		Wait(0.8f);
		Assert.False(handler.LevelFail.activeSelf);
		Wait(0.3f);
		Assert.True(handler.LevelFail.activeSelf);
	}

	[Fact]
	public void AKillAndADeathInTheSameFrameKeepTheWin()
	{
		var handler = Play(1);
		Game.EnemyDied = 1;
		Game.IsPlayerdead = true;
		Wait(3);
		// On level 1 one kill meets the target, so the win must take precedence when both flags
		// are set before the same frame.
		Assert.True(handler.LevelComplete.activeSelf);
		Assert.False(handler.LevelFail.activeSelf);
	}

	[Fact]
	public void TimeRunningOutShowsTheFailScreenAfterTwiceTheDelay()
	{
		var handler = Play(1);
		handler.Totalime = 0.05f;
		handler.StartGame();
		// A 0.05 s timer runs out in the first frame. The fail screen must come between 1.8 and
		// 2.2 s, twice the 1 s GameFailDelay.
		Wait(1.8f);
		Assert.False(handler.LevelFail.activeSelf);
		Wait(0.4f);
		Assert.Equal("00:00", handler.TimeText.text);
		Assert.True(handler.LevelFail.activeSelf);
	}

	[Fact]
	public void PauseHoldsAPendingWinScreenUntilResume()
	{
		var handler = Play(1);
		Game.EnemyDied = 1;
		Wait(0.1f);
		handler.Pause();
		Assert.Equal(new[] { 0f, 0f }, new[] { Time.timeScale, AudioListener.volume });
		// With timeScale at 0, frames add no game time, so nothing scheduled by Invoke comes due
		// during these 5 s.
		Wait(5);
		Assert.True(handler.PausePanel.activeSelf);
		Assert.False(handler.LevelComplete.activeSelf);
		handler.Resume();
		Assert.False(handler.PausePanel.activeSelf);
		Assert.Equal(new[] { 1f, 1f }, new[] { Time.timeScale, AudioListener.volume });
		Wait(2.5f);
		Assert.True(handler.LevelComplete.activeSelf);
	}

	[Fact]
	public void EachWeaponButtonFiresItsOwnProjectileFromTheJet()
	{
		var handler = Play(1);
		var jet = handler.playerposHandler.playercontroler.transform;
		var weapons = jet.GetComponent<WeaponController>();
		handler.Launchweapon_minigun();
		handler.Launchweapon_napalm();
		handler.Launchweapon_rocket_A2();
		handler.Launchweapon_rocket();
		foreach (var prefab in new[] { weapons.Minigun, weapons.Napalm, weapons.RocketA2, weapons.Rocket })
		{
			// Single also checks that each weapon spawned exactly one clone.
			Assert.Equal(jet.position, Assert.Single(Engine.Objects, o => o.name == prefab.name + "(Clone)").transform.position);
		}
	}

	[Fact]
	public void ChangeCameraMovesToTheNextCameraAlsoWhenTheViewWasLost()
	{
		var handler = Play(1);
		var cameras = handler.playerposHandler.cameraTarget.Cameras;
		handler.ChangeCamera();
		Assert.Equal(new[] { false, true }, cameras.Select(c => c.activeSelf));
		// Clearing the private View field checks that ChangeCamera still cycles back to the first
		// camera.
		typeof(gameHandler).GetField("View", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(handler, null);
		handler.ChangeCamera();
		Assert.Equal(new[] { true, false }, cameras.Select(c => c.activeSelf));
	}

	[Fact]
	public void DialoguePanelStopsTimeASecondLaterAndTutorialStopsTheTimer()
	{
		var handler = Play(1);
		handler.showDialougePanel();
		Assert.True(handler.DialougePanel.activeSelf && Game.GameStoped);
		// Time must stop between 0.8 and 1.1 s after the panel opens.
		Wait(0.8f);
		Assert.Equal(1f, Time.timeScale);
		Wait(0.3f);
		Assert.Equal(0f, Time.timeScale);
		handler.HideDialougePanel();
		Assert.False(handler.DialougePanel.activeSelf);

		handler = Play(1);
		handler.StartGame();
		handler.showToturialPanel();
		// With the tutorial open, the started 60 s timer must not move during 1 s.
		Wait(1);
		Assert.True(handler.ToturialPanel.activeSelf);
		Assert.Equal("01:00", handler.TimeText.text);
	}
}
