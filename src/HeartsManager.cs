/*
 * Stores the life count in PreferenceManager and raises the static OnHeartsUpdated event with the
 * new total after each add or remove. CurrentHearts mirrors the saved value only as of the last
 * change made through this class.
 */
using UnityEngine;

public class HeartsManager : MonoBehaviour
{
    public delegate void HeartAction(int n);
    public static event HeartAction OnHeartsUpdated;

    public int CurrentHearts;

    public void AddToHearts(int amount)
    {
        PreferenceManager.GetTotalLifes += amount;
        CurrentHearts = PreferenceManager.GetTotalLifes;
        if (OnHeartsUpdated != null)
        {
            OnHeartsUpdated(CurrentHearts);
        }
    }

    public void RemoveHeart(int amount)
    {
        PreferenceManager.GetTotalLifes -= amount;
        CurrentHearts = PreferenceManager.GetTotalLifes;
        if (OnHeartsUpdated != null)
        {
            OnHeartsUpdated(CurrentHearts);
        }
    }

    public int GetCurrentHeart()
    {
        return PreferenceManager.GetTotalLifes;
    }


}
