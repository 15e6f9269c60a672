using UnityEngine;

/// <summary>
/// Holds the round's state: the level chosen in the menu, the player, the rescue objectives and
/// whether the player drives the vehicle.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public int CurrentLevel;
    public int CurrentPlayer = 1;
    public int Objectives;
    public int noOfkills;
    public bool Jet;

    void Awake()
    {
        Instance = this;
        // UIManager1 raises ActiveLevel before it reloads GamePlay.
        CurrentLevel = PlayerPrefs.GetInt("ActiveLevel");
    }

    public void GameLoose(int reason)
    {
        FindObjectOfType<UIManager1>().GameOverUI(false);
    }
}
