using UnityEngine;

/// <summary>
/// The camera rig: follows Target and shows one of its Cameras at a time.
/// </summary>
public class FlightView : MonoBehaviour {
	public GameObject Target;
	public GameObject[] Cameras;
	private int CurrentCamera;

	void LateUpdate()
	{
		if (Target)
		{
			transform.position = Target.transform.position;
			transform.rotation = Target.transform.rotation;
		}
	}

	public void SwitchCameras()
	{
		CurrentCamera = (CurrentCamera + 1) % Cameras.Length;
		for (int i = 0; i < Cameras.Length; i++)
		{
			Cameras[i].SetActive(i == CurrentCamera);
		}
	}
}
