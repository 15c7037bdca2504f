using UnityEngine;

/// <summary>
/// Opens this game's store page so the player can rate it.
/// </summary>
public class RateUS
{
    public static void AskForRateUs()
    {
        Application.OpenURL("market://details?id=" + Constants.PackageName);
    }
}
