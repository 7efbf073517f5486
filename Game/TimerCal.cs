/*
 * Declares only static totalTime, set by level choice and race resets.
 */
using UnityEngine;

public class TimerCal : MonoBehaviour
{
    public static float totalTime;
}
