/*
 * Shares a stop flag and a minutes/seconds display; mee points at the instance once Start runs.
 */
using UnityEngine;

public class camfollow : MonoBehaviour
{
    public static camfollow mee = null;

    public bool stopthiscamera;

    public static int displayMinutes;
    public static int displaySeconds;

    void Start ()
    {
        mee = this;
    }
}
