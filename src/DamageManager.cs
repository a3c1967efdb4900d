using UnityEngine;

/// <summary>
/// The jet's health. At 0 the player is dead.
/// </summary>
public class DamageManager : MonoBehaviour {
	public int HP = 100;

	public void ApplyDamage(int Damage)
	{
		HP -= Damage;
		if (HP <= 0)
		{
			HP = 0;
			GameManager.Instance.IsPlayerdead = true;
		}
	}
}
