using UnityEngine;

/// <summary>
/// The chosen vehicle: the saved "VehicleIndex" that GameController and SetCarMeterial read.
/// </summary>
public static class Playerselection
{
    public static int PlayerIndex
    {
        get { return PlayerPrefs.GetInt("VehicleIndex", 0); }
    }
}
