/*
 * Removes its whole object when DestroyBlocksObject is called.
 */
using UnityEngine;

public class DestroyBlocks : MonoBehaviour
{
    public void DestroyBlocksObject()
    {
        Destroy(gameObject);
    }
}
