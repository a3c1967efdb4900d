using UnityEngine;

/// <summary>
/// The game's state for the whole run: it outlives scene loads. Settings, open levels and coins are
/// kept in PlayerPrefs.
/// </summary>
public class GameManager {
	public static readonly GameManager Instance = new GameManager();

	public int CurrentLevelNumber;
	public int SelectedCharacter;
	public int EnemyDied;
	public int TotalEnemyToKill;
	public int Score;
	public bool IsPlayerdead;
	public bool GameStoped;

	public bool IsSondOn()
	{
		return PlayerPrefs.GetInt("Sound", 1) == 1;
	}

	public int GetLevelUnlock()
	{
		return PlayerPrefs.GetInt("LevelUnlock");
	}

	/// <summary>
	/// Opens the level after the current one; a level already open stays open.
	/// </summary>
	public void SetLevelUnlock()
	{
		if (CurrentLevelNumber + 1 > GetLevelUnlock())
		{
			PlayerPrefs.SetInt("LevelUnlock", CurrentLevelNumber + 1);
		}
	}

	public void SetCoins(int Coins)
	{
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + Coins);
	}
}
