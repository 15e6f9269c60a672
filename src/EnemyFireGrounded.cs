/*
 * Subtracts each hit from health and destroys the object at zero or below.
 */
using UnityEngine;

public class EnemyFireGrounded : MonoBehaviour
{
    public int health = 100;

    public void ReduceEnemyHealth(int amount)
    {
        health -= amount;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
