/*
 * Loading scene's script: on Start, asks for the level named in levelName.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public static bool loadNow;
    public static string levelName;

    void Start ()
    {
        loadNow = true;
        Application.LoadLevel(levelName);
    }
}
