using UnityEngine;

public class Power_mechanics : MonoBehaviour
{
    public static Power_mechanics instance;
    public GameObject mission;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Called once the help dialog closes: switches on the mission's objects.
    /// </summary>
    public void StartMission()
    {
        mission.SetActive(true);
    }
}
