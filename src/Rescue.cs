using UnityEngine;

public class Rescue : MonoBehaviour
{
    // True while the robot carries someone.
    public bool pick;
}
