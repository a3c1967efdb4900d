using UnityEngine;

/// <summary>
/// Hides its object once it has been active DelayTime seconds of game time since it was last enabled.
/// </summary>
public class AutoDisabler : MonoBehaviour {
	public float DelayTime;
	private float ActiveTime;

	void OnEnable()
	{
		ActiveTime = 0;
	}

	void Update()
	{
		ActiveTime += Time.deltaTime;
		if (ActiveTime >= DelayTime)
		{
			gameObject.SetActive(false);
		}
	}
}
