/*
 * Builds an endless track from patch prefabs grouped by difficulty bracket. On UIManager's
 * OnStartClicked it clears any earlier run, spawns InitialSpawnCount patches and starts the first
 * patch's trigger. Each ProgressSpawning call hands the running trigger to the next patch and,
 * once enough patches are behind, swaps the oldest for new ones. Every spawn rolls a bracket from
 * the cumulative DifficultyChance weights, which may then shift toward later brackets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnvironmentSpawnManager : MonoBehaviour
{
    /// <summary>
    /// There is one entry per difficulty bracket. Bracket numbers start at 1, so bracket n reads
    /// index n - 1.
    /// </summary>
    public List<EnvironmentPrefabDiffBracket> EnvironmnetPatchPrefabs;
    public float PatchLength = 48f;
    public int InitialSpawnCount = 2;

    [Header("Runtime")]
    public EnvironmentPatch lastSpawnedPatch;
    public int currentPatchCount;
    private List<EnvironmentPatch> patches = new List<EnvironmentPatch>();
    private bool hasAlreadySpawned;

    [Header("Difficulty Control")]
    public float difficultyShiftChance;
    public float difficultyShiftAmount;
    public int enviromentsCompleted;
    private int envirosPassed;
    public List<DifficultyChanceType> DifficultyChance;
    private List<DifficultyChanceType> DifSavedForReset = new List<DifficultyChanceType>();

    private void OnEnable()
    {
        UIManager.OnStartClicked += SpawnOnInitialize;
    }

    private void OnDisable()
    {
        UIManager.OnStartClicked -= SpawnOnInitialize;
    }
    /// <summary>
    /// Restores four brackets with all weight on the first, each capped at 100. It runs only on a
    /// restart, so the first run uses DifficultyChance as set in the Inspector.
    /// </summary>
    void ResetDifficulty()
    {
        DifficultyChance.Clear();
        for (int i = 0; i < 4; i++)
        {
            DifficultyChanceType dif;
            if (i == 0)
            {
                dif = new DifficultyChanceType { chance = 100f, cap = 100f, isActive = true, hasReachedCap = false };
            }
            else
            {
                dif = new DifficultyChanceType { chance = 0f, cap = 100f, isActive = false, hasReachedCap = false };
            }

            DifficultyChance.Add(dif);
        }
    }

    void SpawnOnInitialize()
    {
        if (hasAlreadySpawned)
        {
            ResetDifficulty();
            for (int i = 0; i < patches.Count; i++)
            {
                Destroy(patches[i].gameObject);
            }
            patches.Clear();
            currentPatchCount = 0;
        }
        hasAlreadySpawned = true;
        SpawnLoop(InitialSpawnCount);
        patches[0].myProxyTrigger.isRunning = true;
    }
    void SpawnLoop(int loopCount)
    {
        int lastindex;
        if (lastSpawnedPatch == null)
        {
            lastindex = -1;
        }
        else
        {
            lastindex = lastSpawnedPatch.spawnerArrayIndex;
        }
        for (int i = 0; i < loopCount; i++)
        {
            int diffType = GetDifficultyBracket();
            ShiftDiffChances();
            int prefabIndex = Random.Range(0, EnvironmnetPatchPrefabs[diffType - 1].environList.Count);
            // Rerolls while the pick repeats the previous patch in the same bracket, unless that
            // bracket has no other patch. With no previous patch, lastindex is -1, which
            // Random.Range never returns, so lastSpawnedPatch is not read.
            while (prefabIndex == lastindex && diffType == (int)lastSpawnedPatch.myDiffRating && EnvironmnetPatchPrefabs[diffType - 1].environList.Count > 1)
            {
                prefabIndex = Random.Range(0, EnvironmnetPatchPrefabs[diffType - 1].environList.Count);
            }
            lastindex = prefabIndex;
            lastSpawnedPatch = Instantiate(EnvironmnetPatchPrefabs[diffType - 1].environList[prefabIndex]);
            lastSpawnedPatch.OnSpawn();
            lastSpawnedPatch.spawnerArrayIndex = prefabIndex;
            patches.Add(lastSpawnedPatch);
            currentPatchCount += 1;
        }
    }

    /// <summary>
    /// Counts how many running totals of the chances the roll exceeds. With chances 70, 30, 0, 0
    /// and a roll of 85, only the total 70 is exceeded, which gives bracket 2. The clamp keeps the
    /// result inside the list when the chances sum to less than the roll.
    /// </summary>
    int GetDifficultyBracket()
    {

        int rand = Random.Range(1, 10000);
        // Integer division, so roll is a whole number from 0 to 99.
        float roll = rand / 100;
        int bracket = 1;
        float cumulativeChance = 0;
        for (int i = 0; i < DifficultyChance.Count; i++)
        {
            cumulativeChance += DifficultyChance[i].chance;
            if (roll > cumulativeChance)
            {
                bracket += 1;
            }
        }
        if (bracket > DifficultyChance.Count)
        {
            bracket = DifficultyChance.Count;
        }
        return bracket;

    }

    /// <summary>
    /// With a difficultyShiftChance percent chance, this moves difficultyShiftAmount of weight per
    /// bracket. A bracket at its cap stays marked capped until a reset, activates the first
    /// inactive bracket from itself onward, and from then on only loses weight. Active uncapped
    /// brackets gain weight. A bracket that reaches zero is clamped to zero and turned off. With
    /// amount 10 and chances 100, 0, the first bracket drops to 90 and the newly activated second
    /// rises to 10 in the same pass.
    /// </summary>
    void ShiftDiffChances()
    {
        int rand = Random.Range(1, 10000);
        float roll = rand / 100;
        if (roll < difficultyShiftChance)
        {
            for (int i = 0; i < DifficultyChance.Count; i++)
            {
                if (DifficultyChance[i].chance >= DifficultyChance[i].cap)
                {
                    DifficultyChance[i].hasReachedCap = true;

                    bool onlyOneBracket = false;

                    for (int e = i; e < DifficultyChance.Count; e++)
                    {
                        if (!DifficultyChance[e].isActive && !onlyOneBracket)
                        {
                            DifficultyChance[e].isActive = true;
                            onlyOneBracket = true;
                        }
                    }

                }
                if (DifficultyChance[i].hasReachedCap)
                {
                    DifficultyChance[i].chance -= difficultyShiftAmount;
                }
                else if (!DifficultyChance[i].hasReachedCap && DifficultyChance[i].isActive)
                {
                    DifficultyChance[i].chance += difficultyShiftAmount;
                }

                if (DifficultyChance[i].chance <= 0)
                {
                    DifficultyChance[i].chance = 0;
                    DifficultyChance[i].isActive = false;
                }
            }
        }
    }
    /// <summary>
    /// despawnCount is InitialSpawnCount / 2 by integer division. With 4 patches it is 2. After the
    /// second pass the first two patches are destroyed and removed, and envirosPassed drops from 2
    /// to 0 so it still indexes the running patch. Two new patches are then appended.
    /// </summary>
    public void ProgressSpawning()
    {
        patches[envirosPassed].myProxyTrigger.isRunning = false;
        enviromentsCompleted += 1;
        envirosPassed += 1;
        patches[envirosPassed].myProxyTrigger.isRunning = true;
        int despawnCount = InitialSpawnCount / 2;

        if (envirosPassed >= despawnCount)
        {
            for (int i = 0; i < despawnCount; i++)
            {
                Destroy(patches[i].gameObject);
            }
            for (int e = 0; e < despawnCount; e++)
            {
                patches.RemoveAt(0);
            }
            envirosPassed -= despawnCount;

            SpawnLoop(despawnCount);
        }
    }
}
