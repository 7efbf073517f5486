/*
 * Declares only static road values that race resets set and tests check.
 */
using UnityEngine;

public class MyRoadGenerator : MonoBehaviour
{
    public static float RoadPosZ;
    public static int count;
    public static bool isStart;
    public static int i;
}
