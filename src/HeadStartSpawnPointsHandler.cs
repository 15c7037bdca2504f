/*
 * Holds the spawn points that StartCameraScript picks from at random for a head start.
 */
using UnityEngine;

public class HeadStartSpawnPointsHandler : MonoBehaviour
{
    public Transform[] SpawnPoints;
}
