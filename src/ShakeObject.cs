using UnityEngine;

/// <summary>
/// Shakes its object's local position by up to the given amount for the given time. The offsets
/// stay: whoever places the object (the follow cameras, the aim mode's ease back) takes them away.
/// </summary>
public class ShakeObject : MonoBehaviour
{
    float shakeAmount, shakeTime;

    public void ShakeCamera(float amount, float duration)
    {
        shakeAmount = amount;
        shakeTime = duration;
    }

    void LateUpdate()
    {
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            transform.localPosition += new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
        }
    }
}
