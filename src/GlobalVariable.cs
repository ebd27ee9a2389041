using UnityEngine;

/// <summary>
/// Values the scripts share across scenes.
/// </summary>
public static class GlobalVariable
{
    public static int currentLevel;
    public static int totCoin;
    public static float carSpeed;
    public static bool isBrake;
    public static bool levelComp;
    public static bool levelFailed;
    public static bool isHandBrake;
    public static GameObject fellowCam;
}
