/*
 * A serializable data holder for a chance, its cap and two state flags.
 */
using UnityEngine;

[System.Serializable]
public class DifficultyChanceType
{
    public float chance;
    public float cap;
    public bool hasReachedCap;
    public bool isActive;
}
