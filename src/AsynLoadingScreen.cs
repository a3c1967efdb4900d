/*
 * Shows a loading panel and loads a scene asynchronously, either a named scene or the active scene
 * again, while a coroutine updates a fill image and a percentage text every frame. Scene
 * activation is held back until loading reaches its 0.9 stage, then released so the new scene
 * swaps in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class AsynLoadingScreen : MonoBehaviour {	
	public Image LoadingImage;
	public Text LoadingPercentageText;

	public string LoadingSceneMainMenu = string.Empty;
	public string GamePlaySceneName=string.Empty;

	AsyncOperation ao;

	public void LoadScene(string LoadingSceneName)
	{		
		this.gameObject.SetActive(true);
		StartCoroutine(AsynchronousLoad(LoadingSceneName,false));
	}

	public void LoadMainMenu()
	{
		StartCoroutine(AsynchronousLoad(LoadingSceneMainMenu,false));
	}

	public void GamePlay()
	{		
		StartCoroutine(AsynchronousLoad(GamePlaySceneName,false));
	}

	public void Reload()
	{
		StartCoroutine(AsynchronousLoad(GamePlaySceneName,true));
	}


	IEnumerator AsynchronousLoad (string scene,bool isReload)
	{
		this.gameObject.SetActive (true);

		if (isReload) 
		{
			ao = SceneManager.LoadSceneAsync (SceneManager.GetActiveScene().buildIndex); 
		}
		else
		{
			ao = SceneManager.LoadSceneAsync (scene);
		}		
		ao.allowSceneActivation = false;
		while (! ao.isDone) 
		{

			// While activation is held, Unity stops progress at 0.9, so dividing by 0.9 maps that
			// range to 0–1: a progress of 0.45 gives 0.5 and the text "50%".
			float progress = Mathf.Clamp01(ao.progress / 0.9f);
			LoadingImage.fillAmount= progress;

			LoadingPercentageText.text = Mathf.FloorToInt(progress*100f).ToString() + "%";
			if (ao.progress == 0.9f) {				
				ao.allowSceneActivation = true;
			}
			yield return null;
		}

	}	

	float randomDecrease()
	{
		float fraction = Mathf.MoveTowards (1,0, Time.deltaTime);
		return fraction;
	}
	
}  
