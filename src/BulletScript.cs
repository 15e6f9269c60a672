/*
 * Carries a damage value on the bullets' particle object as plain data.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public float damage;
}
