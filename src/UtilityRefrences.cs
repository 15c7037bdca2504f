using UnityEngine;

/// <summary>
/// Scene references that ReferenceManager picks up on each reset: the scene's managers and the
/// prefabs spawned for a run.
/// </summary>
public class UtilityRefrences : MonoBehaviour
{
    [Header("Managers")]
    public EnvironmentSpawnManager environmentSpawnManager;
    public AdsManager AdsManager;
    public GameCentreManager GameCentreManager;
    public IAPManager IAPManager;
    public RemoteSettingManager RemoteSettingsManager;

    [Header("Prefabs")]
    public PlayerScript playerPrefab;
    public PlayerCameraFollow playerCameraPrefab;
    public StartCameraScript startCameraScript;
    public PlayerCloneManager playerClone;

    [Header("Scene")]
    public TutorialObstacle tutorialObstacle;
    public GameObject WinParticles;

    [Header("RunTime")]
    // Where the follow camera was when the player died; a continued run puts its camera here.
    public Vector3 CameraCurrentPosition;
}
