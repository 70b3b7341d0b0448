/*
 * Holds game-state flags as static bools that any code can read or set, all starting false.
 */
using UnityEngine;

public static class GlobalData
{
    public static bool isToStartMainGame;
    public static bool isInGamePlay;
    public static bool isInGameOver;
    public static bool isInPause;
    public static bool isInTutorial;
    public static bool isDay;
    public static bool isHalloween;
}
