using UnityEngine;

/// <summary>
/// Keeps the camera at offset behind its target, facing the way the target faces.
/// </summary>
public class FollowCamera : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0, 2, -5);

    void LateUpdate()
    {
        transform.position = target.position + target.rotation * offset;
        transform.rotation = target.rotation;
    }
}
