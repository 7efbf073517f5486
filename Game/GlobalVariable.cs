/*
 * Holds game state in static fields shared across scripts, cleared when an instance's Start runs.
 */
using UnityEngine;

public class GlobalVariable : MonoBehaviour
{
    public static int gameCategory;
    public static int carCounter;
    public static int clearLevel;
    public static int carType;
    public static int roadIndex;
    public static int boasterIndex;
    public static int pathIndex = 2;
    public static  ParticleSystem partObj ;
    public static bool moveToPlayer;
    public static bool isBoast;
    public static bool isLevelFailed;
    public static bool showAd;
    public static GameObject cameraParticle;

    /// <summary>
    /// Zeroes counters and flags; clearLevel, pathIndex, showAd and the particle and camera
    /// references keep their values.
    /// </summary>
    public static void resetValue()
    {
        gameCategory = 0;
        carCounter = 0;
        carType = 0;
        roadIndex = 0;
        boasterIndex = 0;
        moveToPlayer = false;
        isBoast = false;
        isLevelFailed = false;
    }

    void Start()
    {
        // showAd is cleared only here, not by resetValue.
        showAd = false;
        resetValue();
    }
}
