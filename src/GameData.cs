/*
 * Static kill count shared across scripts; reset returns it to zero.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static int kills;

    public static void reset()
    {
        kills = 0;
    }
}
