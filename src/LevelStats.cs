/*
 * Holds the level's instruction text as plain data for other scripts.
 */
using UnityEngine;

public class LevelStats : MonoBehaviour
{
    public string levelInstructions;
}
