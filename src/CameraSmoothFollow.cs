using UnityEngine;

/// <summary>
/// Eases the camera towards offset behind its target and keeps it looking at the target.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0, 3, -8);
    public float smoothing = 5f;

    void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, target.position + target.rotation * offset, smoothing * Time.deltaTime);
        transform.LookAt(target.position);
    }
}
