using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	readonly GameManager Game = GameManager.Instance;

	public RuleTests()
	{
		PlayerPrefs.DeleteAll();
		Game.CurrentLevelNumber = 0;
		Game.IsPlayerdead = false;
		Time.timeScale = 1;
	}

	[Fact]
	public void UnlockOpensTheNextLevelAndNeverClosesAndCoinsAddUp()
	{
		Game.SetLevelUnlock();
		Assert.Equal(1, Game.GetLevelUnlock());
		Game.CurrentLevelNumber = 2;
		Game.SetLevelUnlock();
		Game.CurrentLevelNumber = 1;
		Game.SetLevelUnlock();
		Assert.Equal(3, Game.GetLevelUnlock());
		Game.SetCoins(200);
		Game.SetCoins(50);
		Assert.Equal(250, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void SoundIsOnUntilTurnedOff()
	{
		Assert.True(Game.IsSondOn());
		PlayerPrefs.SetInt("Sound", 0);
		Assert.False(Game.IsSondOn());
	}

	[Fact]
	public void AutoDisablerCountsTheDelaySetAfterEnabling()
	{
		var panel = new GameObject("Panel");
		panel.SetActive(false);
		var disabler = panel.AddComponent<AutoDisabler>();
		Engine.Frame(5);
		panel.SetActive(true);
		disabler.DelayTime = 1;
		Engine.Frame(0.6f);
		Assert.True(panel.activeSelf);
		Engine.Frame(0.6f);
		Assert.False(panel.activeSelf);
		Object.Destroy(panel);
	}

	[Fact]
	public void DamageStopsAtZeroAndKillsThePlayer()
	{
		var jet = new GameObject("Jet").AddComponent<DamageManager>();
		jet.ApplyDamage(60);
		Assert.False(Game.IsPlayerdead);
		jet.ApplyDamage(60);
		Assert.Equal(0, jet.HP);
		Assert.True(Game.IsPlayerdead);
		Object.Destroy(jet.gameObject);
	}

	[Fact]
	public void SwitchCamerasShowsTheNextOneAndWraps()
	{
		var view = new GameObject("View").AddComponent<FlightView>();
		view.Cameras = new[] { new GameObject("A"), new GameObject("B") };
		view.Cameras[1].SetActive(false);
		view.SwitchCameras();
		Assert.Equal(new[] { false, true }, new[] { view.Cameras[0].activeSelf, view.Cameras[1].activeSelf });
		view.SwitchCameras();
		Assert.Equal(new[] { true, false }, new[] { view.Cameras[0].activeSelf, view.Cameras[1].activeSelf });
		Object.Destroy(view.gameObject);
	}
}
