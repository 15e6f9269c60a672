using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// While on, turns the camera from the touch pad's axes, its pitch held between minimumY and
/// maximumY.
/// </summary>
public class SmoothMouseLook : MonoBehaviour
{
    public float sensitivity = 2f;
    public float minimumY = -20f, maximumY = 80f;
    float rotationX, rotationY;

    void Update()
    {
        rotationX += CrossPlatformInputManager.GetAxis("Mouse X") * sensitivity;
        rotationY = Mathf.Clamp(rotationY + CrossPlatformInputManager.GetAxis("Mouse Y") * sensitivity, minimumY, maximumY);
        transform.rotation = Quaternion.Euler(-rotationY, rotationX, 0);
    }

    /// <summary>
    /// Sets the angles back to the camera's heading, level.
    /// </summary>
    public void ResetCam()
    {
        rotationX = transform.eulerAngles.y;
        rotationY = 0;
    }
}
