using UnityEngine;

/// <summary>
/// The plane form's controller, off until PlayerController turns the robot into the plane.
/// </summary>
public class PlaneController : MonoBehaviour
{
    public void EnableRobotButton()
    {
        GetComponent<PlayerController>().robotBtn.SetActive(true);
    }
}
