/*
 * Places the player at the current level's spawn point when the scene wakes. It can pick one of
 * several player transforms by the selected character. It then hands that player to the camera and
 * caches its weapon and player controllers for other scripts. In gameplay scenes it first writes
 * its own LevelNumber into the game manager so replays start from it.
 */
using UnityEngine;

public class PlayerPositionHandler : MonoBehaviour {

    [Header("Use always ONe Extra Index so that Level number ignore index ... becasue we select level as from 1", order = 0)]
    [Header("Becasue we select level as from 1", order = 1)]
    [Space(30f)]
    public Transform PLayer;
    public GameObject[]PlayerSpawnPoint;    
    public int LevelNumber = 1;
    public bool IsPlayerSelection;
    public Transform[] Players;
    public bool EnablePlayer;    
    public bool IsGamPLay;
    [HideInInspector]
    public WeaponController playerweapon;
    public PlayerController playercontroler;
    public FlightView cameraTarget;

    void Awake()
    {
        if(IsGamPLay)
        {
            GameManager.Instance.CurrentLevelNumber = LevelNumber;// this LevelNumber is for replay
        }

        if(IsPlayerSelection)
        {
            // Spawn points are indexed by level number counted from 1, so slot 0 is skipped: level
            // 3 uses PlayerSpawnPoint[3], which needs at least four entries.
            Players[GameManager.Instance.SelectedCharacter].position=PlayerSpawnPoint[GameManager.Instance.CurrentLevelNumber].transform.position;
            Players[GameManager.Instance.SelectedCharacter].rotation= PlayerSpawnPoint[GameManager.Instance.CurrentLevelNumber].transform.rotation;

            if (EnablePlayer)
            {
               Players[GameManager.Instance.SelectedCharacter].gameObject.SetActive(true);
            }
            // Clearing the parent keeps the player's world position and stops it from following
            // its former parent.
            Players[GameManager.Instance.SelectedCharacter].transform.parent = null;
        }
        else
        {
            PLayer.position = PlayerSpawnPoint[GameManager.Instance.CurrentLevelNumber].transform.position;
            PLayer.rotation = PlayerSpawnPoint[GameManager.Instance.CurrentLevelNumber].transform.rotation;
            
            if (EnablePlayer)
            {
                PLayer.gameObject.SetActive(true);
            }                                 
        }
        // These lines use Players[SelectedCharacter] in both branches, so the Players array must
        // be filled even when IsPlayerSelection is off; gameHandler reads playercontroler in its
        // Start, which runs after this Awake.
        cameraTarget.Target = Players[GameManager.Instance.SelectedCharacter].gameObject;
        playerweapon = Players[GameManager.Instance.SelectedCharacter].GetComponent<WeaponController>();
        playercontroler = Players[GameManager.Instance.SelectedCharacter].GetComponent<PlayerController>();
    }   
}
