/*
 * Places a spawned level segment and asks for the next one. OnSpawn parents the segment under the
 * environment spawn manager, positions it and activates it, and ProxyTrigger hands control back to
 * the manager's ProgressSpawning.
 */
using UnityEngine;

public class EnvironmentPatch : MonoBehaviour
{
    public Constants.EnvironmentDifficultyRating myDiffRating;
    public ProximityTrigger myProxyTrigger;
    public int spawnerArrayIndex;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnSpawn()
    {
        transform.parent = ReferenceManager.instance.environmentSpawnManager.gameObject.transform;
        // With currentPatchCount 3 and PatchLength 20, the patch lands at x = -60.
        transform.position = new Vector3(ReferenceManager.instance.environmentSpawnManager.currentPatchCount * ReferenceManager.instance.environmentSpawnManager.PatchLength * (-1), 0, 0);
        gameObject.SetActive(true);
    }

    public void OnReset()
    {
    }

    public void ProxyTrigger()
    {
        ReferenceManager.instance.environmentSpawnManager.ProgressSpawning();
    }
}
