/*
 * Declares only a static Cash counter, which the race tests read.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public static int Cash;
}
