/*
 * Runs one level: on Start it resets the game manager's kill and death state, sets the kill target
 * for the level and shows the goal text. Each frame it refreshes the timer, kills, health and
 * score texts and checks for a win or a loss. A win, loss or timeout sets a one-shot flag, shows a
 * message and, after a delay, opens the complete or fail panel, which also shows ads and fires the
 * inspector events. Buttons switch panels, time scale and volume, hand scene loads to the loading
 * screen, or forward weapon launches to the player's weapon controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class gameHandler : MonoBehaviour {        
    [Header("<<<<<<----Unity Events---->>>>>>")]
    [Space(5)]    
	public UnityEvent OnLevelCompLete;
	/// <summary>
	/// Each Use flag only makes Start call the matching method that writes a log line; none of them
	/// adds a listener to its event.
	/// </summary>
	public bool UseListnerForOnLevelCompLete;
	public UnityEvent OnLevelFailed;
	public bool UseListnerForOnLevelFailed;
	public UnityEvent OnLevelPause;
	public bool UseListnerForOnLevelPause;	

	[Space(15)]
    [Header("<<<<<---Time Controle Parameter--->>>>>")]
    [Space(5)]        
	private int Minutes;
	private int Seconds;
	public Text TimeText;	    
    public Text LevelInfo1Text;
    public Text PlayerHealthText;	
    public Text SCoreText;
	
    public GameObject InfoTextPanel;
    private Text InfoText;
    
	/// <summary>
	/// Counted down in seconds by GameTimer once isGameStarted is set; at zero or below the level
	/// fails.
	/// </summary>
	public float Totalime;
	private float CurrentTime;

	public GameObject[] GamePLayControles;
	public GameObject LevelFail;
	public GameObject LevelComplete;
	public GameObject LoadingScreen;
	public GameObject PausePanel;
    public GameObject ToturialPanel;
    public int GameWinCoins = 200;
    public PlayerPositionHandler playerposHandler;
    private DamageManager DM;
    public GameObject DialougePanel;
    public Text LevelCompletCoinText;
    public Text LevelCompletDeerText;
    private Text DialogueText;
	 

	public float GameCompleteDelay;
	public float GameFailDelay;
	public float GamePauseDelay;
	public bool isGameStarted;
	/// <summary>
	/// Set once the level is won, lost or timed out, so only the first of these outcomes schedules
	/// its delayed panel.
	/// </summary>
	private bool isComleted;
    private bool GameOver;
    private FlightView View;

    void Start()
    {
        if (UseListnerForOnLevelCompLete)
        {
            OnCompleteListner();
        }
        if (UseListnerForOnLevelFailed)
        {
            OnFailedListner();
        }
        if (UseListnerForOnLevelPause)
        {
            OnPausedListner();
        }

        // Volume is set to full here and then muted later in Start if the game manager reports
        // sound off, so the order of these lines matters.
        AudioListener.volume = 1.0f;
        Time.timeScale = 1;      
        
        GameManager.Instance.EnemyDied = 0;
        GameManager.Instance.IsPlayerdead = false;    
        
        TotalEnemyPerLevel();
        // Reads the player controller set in PlayerPositionHandler's Awake, which runs before this
        // Start.
        DM = playerposHandler.playercontroler.GetComponent<DamageManager>();
        if (!GameManager.Instance.IsSondOn())
        {
            AudioListener.volume = 0;
        }

        View = (FlightView)FindObjectOfType(typeof(FlightView));

        AdsScript.RemoveCenterBanner();
        AdsScript.ShowSmartBanner();
    }

    public void StartGame()
    {
        isGameStarted = true; 
    }

    private void TotalEnemyPerLevel()
    {
        // Levels 1 to 5 get 1, 3, 5, 7 or 10 kills; any other level number leaves TotalEnemyToKill
        // as it was.
        switch (GameManager.Instance.CurrentLevelNumber)
        {
            case 1:
                GameManager.Instance.TotalEnemyToKill = 1;
                break;
            case 2:
                GameManager.Instance.TotalEnemyToKill = 3;
                break;
            case 3:
                GameManager.Instance.TotalEnemyToKill = 5;
                break;
            case 4:
                GameManager.Instance.TotalEnemyToKill = 7;
                break;
            case 5:
                GameManager.Instance.TotalEnemyToKill = 10;
                break;
        }

        InfoTextPanel.SetActive(true);
        // Expects a child named Infomsgtxt under the panel's first child.
        InfoText = InfoTextPanel.transform.GetChild(0).transform.Find("Infomsgtxt").GetComponent<Text>();
        InfoText.text = "Shoot Down "+ GameManager.Instance.TotalEnemyToKill + " Enemy Fighter Jets";
    }

    void Update()
    {
        if (isGameStarted)
        {
		    GameTimer();
	    }
        LevelInfo1Text.text=GameManager.Instance.EnemyDied + " / " + GameManager.Instance.TotalEnemyToKill;
        PlayerHealthText.text =DM.HP.ToString()+"%";     

        SCoreText.text = GameManager.Instance.Score.ToString();        

        // The nonzero check keeps a level with no target from counting as won at zero kills; the
        // win is checked before death, so if both hold on the same frame the win is taken.
        if (GameManager.Instance.TotalEnemyToKill != 0 && GameManager.Instance.EnemyDied>= GameManager.Instance.TotalEnemyToKill && !isComleted)
        {            
            CallLevelCompleteDelay();
            isComleted = true;
        }

         if ( GameManager.Instance.IsPlayerdead && !isComleted)
        {            
            CallLevelFailDelay();
            isComleted = true;                                              
        }        
    }
    public void showDialougePanel()
    {
          if(!DialougePanel.gameObject.activeInHierarchy)
          {
              DialougePanel.SetActive(true);
          }
         
          // Time is stopped by timescal one second later rather than at once.
          Invoke("timescal",1f); 
          GameManager.Instance.GameStoped = true;        
    }
    public void HideDialougePanel()
    {
        if (DialougePanel.gameObject.activeInHierarchy)
        {
            DialougePanel.SetActive(false);
        }
    }

    public void ShowLevelComplete()
    {
        LevelComplete.SetActive(true);
        if (LevelFail.activeInHierarchy)
        LevelFail.SetActive(false);
   
        GameManager.Instance.SetLevelUnlock();
        GameManager.Instance.SetCoins(GameWinCoins);
        AudioListener.volume = 0.0f;       
        
        isGameStarted = false;
        OnLevelCompLete.Invoke();
        Destroy( playerposHandler.playercontroler.gameObject);
        // Clears any other pending ShowLevelComplete call so the panel is not opened a second
        // time.
        CancelInvoke("ShowLevelComplete");
        showinterstatial();
    }

    public void SHowLevelFail()
    {
        LevelFail.SetActive(true);
        if (LevelComplete.activeInHierarchy)
            LevelComplete.SetActive(false);
        
        OnLevelFailed.Invoke();
        isGameStarted = false;

        AdsScript.ShowAdOnLevelFail();
    }

    public void Resume()
    {
        PausePanel.SetActive(false);
        Time.timeScale = 1;
        AudioListener.volume = 1.0f;
        AdsScript.ShowSmartBanner();
    }

    public void Pause()
    {        
        PausePanel.SetActive(true);
        AudioListener.volume = 0;        
        // With timeScale 0, Time.deltaTime is zero so the countdown stops, and Invoke delays wait
        // until Resume restores a scale of 1.
        Time.timeScale = 0;
        OnLevelPause.Invoke();
        showinterstatial();
    }

    public void CompleteRatePanelManage()
    {
        ShowLevelComplete();
        CancelInvoke("CompleteRatePanelManage");                  
    }

    public void showToturialPanel()
    {
        if(!ToturialPanel.activeInHierarchy)
        {
            ToturialPanel.SetActive(true);
        }

        Time.timeScale = 0;      
    }

    void CallLevelCompleteDelay()
    {
        InfoTextPanel.SetActive(true);
        InfoText.text = "You Destroyed Enemy jets.Congrates you are good fighter pilot";
        // The info panel's AutoDisabler gets a delay half a second shorter than the panel delay:
        // with GameCompleteDelay 3 it gets 2.5.
        InfoTextPanel.GetComponent<AutoDisabler>().DelayTime = GameCompleteDelay - 0.5f;
        Invoke("ShowLevelComplete", GameCompleteDelay);
        
    }

    void CallLevelFailDelay()
    {
        InfoTextPanel.SetActive(true);
        InfoText.text = "You Get Down by Enemy";
        Invoke("SHowLevelFail", GameFailDelay);
    }

    void ShowGamePauseAd()
    {
    }

    void GamePLayControlesOff()
    {
        for (int i = 0; i < GamePLayControles.Length; i++)
        {
            GamePLayControles[i].SetActive(false);
        }
    }

    void GamePLayControlesOn()
    {
        for (int i = 0; i < GamePLayControles.Length; i++)
        {
            GamePLayControles[i].SetActive(true);
        }
    }

	void timescal()
	{
		Time.timeScale = 0;
	}

	public void Replay()
	{
		LoadingScreen.SetActive (true);
		LoadingScreen.GetComponent<AsynLoadingScreen>().Reload ();
	}

	public void Home()
	{
		LoadingScreen.SetActive (true);
		LoadingScreen.GetComponent<AsynLoadingScreen> ().LoadMainMenu ();
	}

	public void Next()
	{
		LoadingScreen.SetActive (true);
		// Next reloads the active scene rather than loading another one, and the level number is
		// raised only after the load has been started.
		LoadingScreen.GetComponent<AsynLoadingScreen> ().Reload ();
		GameManager.Instance.CurrentLevelNumber++;
	}

	public void OnCompleteListner()
	{
		Debug.Log (" OnCompleteListner is called");
	}
	public void OnFailedListner()
	{
		Debug.Log (" OnFailedListner is called");
	}
	public void OnPausedListner()
	{
		Debug.Log (" OnPausedListner is called");
	}
	void GameTimer()
	{		
		// Example: 125 seconds left shows 02:05, from 125 / 60 floored to 2 and 125 % 60 floored
		// to 5.
		if (Totalime > 0) 
		{
			Totalime-= Time.deltaTime;
			Minutes = GetLeftMinutes ();
			Seconds = GetLeftSeconds ();
			TimeText.text = string.Format ("{0:D2}:{1:D2}", Minutes, Seconds);
		} 
		else 
		{
			TimeText.text = string.Format ("{0:D2}:{1:D2}","00","00");
			if (!isComleted)
			{               
                // The timeout waits GameFailDelay before CallLevelFailDelay, which waits
                // GameFailDelay again before the fail panel, so the panel shows after twice the
                // delay.
                Invoke("CallLevelFailDelay", GameFailDelay);
                isComleted = true;													
			}
		}
	}

	int GetLeftMinutes()
	{
		return Mathf.FloorToInt (Totalime / 60);
	}
	int GetLeftSeconds()
	{
		return  Mathf.FloorToInt (Totalime % 60);
	}

    void showinterstatial()
    {
        AdsScript.ShowAdOnLevelCompleteOrPause();
    }

    public void Launchweapon_minigun()
    {
        playerposHandler.playerweapon.Launchweapon_minigun();
    }

    public void Launchweapon_napalm()
    {

        playerposHandler.playerweapon.Launchweapon_napalm();
    }

    public void Launchweapon_rocket_A2()
    {
        
        playerposHandler.playerweapon.Launchweapon_rocket_A2();
    }

    public void Launchweapon_rocket()
    {       
        playerposHandler.playerweapon.Launchweapon_rocket();
    }

    public void ChangeCamera()
    {
        // Looks up the FlightView again if the cached one is missing or destroyed.
        if(!View||View== null)
        {
            View = (FlightView)FindObjectOfType(typeof(FlightView));
        }

        View.SwitchCameras();
    }
}
