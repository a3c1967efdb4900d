/*
 * Shows or hides a lock image per level from the stored unlock count, and starts loading gameplay
 * for the chosen level through the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;
public class levelSelection : MonoBehaviour {

	public Transform LoadAsynScreen;	
	public GameObject[] LockImages;



	void OnEnable()
	{
		if(GameManager.Instance.GetLevelUnlock()<1)
		{
			GameManager.Instance.SetLevelUnlock();
		}
		for (int i = 0; i < LockImages.Length; i++) 
		{
			// With an unlock count of 2, locks 0 and 1 are hidden and all later ones shown.
			if (i<GameManager.Instance.GetLevelUnlock()) 
			{
				LockImages [i].SetActive (false);
			} 
			else 
			{
				LockImages [i].SetActive (true);
			}

		}
	}

	public void LevelSelect(int LevelNumber)
	{
		GameManager.Instance.CurrentLevelNumber = LevelNumber;
		Next ();
	}

	public void Next()
	{
        AdsScript.ShowCenterBanner();
        LoadAsynScreen.gameObject.SetActive(true);
		LoadAsynScreen.GetComponent<AsynLoadingScreen> ().GamePlay ();		
	}
}
