using UnityEngine;

/// <summary>
/// Fires the jet's weapons: each launch is a copy of that weapon's projectile at the jet.
/// </summary>
public class WeaponController : MonoBehaviour {
	public GameObject Minigun;
	public GameObject Napalm;
	public GameObject RocketA2;
	public GameObject Rocket;

	public void Launchweapon_minigun()
	{
		Instantiate(Minigun, transform.position, transform.rotation);
	}

	public void Launchweapon_napalm()
	{
		Instantiate(Napalm, transform.position, transform.rotation);
	}

	public void Launchweapon_rocket_A2()
	{
		Instantiate(RocketA2, transform.position, transform.rotation);
	}

	public void Launchweapon_rocket()
	{
		Instantiate(Rocket, transform.position, transform.rotation);
	}
}
