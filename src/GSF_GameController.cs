/*
 * Exposes its last awakened instance statically, along with the pickup button reference.
 */
using UnityEngine;

public class GSF_GameController : MonoBehaviour
{
    public static GSF_GameController instance;
    public GameObject pickupbutton;

    void Awake()
    {
        instance = this;
    }
}
