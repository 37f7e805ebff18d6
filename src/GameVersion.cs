/*
 * Copies the inspector-set version string into a static field on Awake.
 */
using UnityEngine;

public class GameVersion : MonoBehaviour
{
    public string currentVersion;
    public static string CurrentVersion;
    void Awake()
    {
        CurrentVersion = currentVersion;
    }
}
