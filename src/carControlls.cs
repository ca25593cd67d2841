/*
 * Holds a race's score, distance and close overtakes; mee is set in Start.
 */
using UnityEngine;

public class carControlls : MonoBehaviour
{
    public static carControlls mee = null;

    public int levelScore;
    public float LevelDistance;
    public int CloseOverTakes;

    void Start ()
    {
        mee = this;
    }
}
