/*
 * Schedules its GameObject for destruction DeathDelay seconds after each enable.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public float DeathDelay = 2f;

    private void OnEnable()
    {
        Destroy(gameObject, DeathDelay);
    }
}
