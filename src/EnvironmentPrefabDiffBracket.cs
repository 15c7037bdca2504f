using System.Collections.Generic;

/// <summary>
/// The patch prefabs of one difficulty bracket, listed in EnvironmentSpawnManager.
/// </summary>
[System.Serializable]
public class EnvironmentPrefabDiffBracket
{
    public List<EnvironmentPatch> environList;
}
