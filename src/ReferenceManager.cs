/*
 * Keeps one persistent instance that other code reaches through ReferenceManager.instance, and on
 * UIManager events creates the player, cameras and optional clone from prefabs held by a
 * UtilityRefrences object found in the scene. OnReset re-reads that object's managers, so it runs
 * in Awake and on each reset event.
 */
using UnityEngine;

/// <summary>
/// Reference manager. This is the main manager of the game which holds refrences of other manager of thegame
/// </summary>
public class ReferenceManager : MonoBehaviour
{
    [Header("Static Refrences")]

    public PlayerScript playerScript;

    public PlayerCloneManager playerClone;

    public PlayerCameraFollow playerCameraFolllow;

    public StartCameraScript startCamera;

    public EnvironmentSpawnManager environmentSpawnManager;

    public UIManager uiManager;

    public ObstaclePool obstaclePool;

    public AdsManager adManager;

	public IAPManager iapManager;

    public CurrencyManager currencyManager;

    public HeartsManager heartsManager;

    public AudioHandler audioHandler;

    public GameCentreManager gameCenter;

    public GameObject canvasPrefab;

    public MissionsScript missionsScript;

    public UtilityRefrences utilityRefrences;

    public static ReferenceManager instance;

    public LoginManager loginManager;

	public RemoteSettingManager remoteSettingsManager;

    /// <summary>
    /// Static, so the canvas prefab is created only once per run, even if this component is created
    /// again.
    /// </summary>
    private static bool IsSpawningdone;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // The scene loaded again: the manager kept from the first load stays the only one.
            Destroy(gameObject);
            return;
        }
        // Applies to the whole GameObject, keeping the singleton alive across scene loads.
        DontDestroyOnLoad(this);

        if (!IsSpawningdone)
        {
            IsSpawningdone = true;
            Instantiate(canvasPrefab);
        }

        OnReset();
    }

	void OnEnable()
	{
        // These subscriptions are removed in OnDisable, so the static events keep no handler of a
        // disabled or destroyed instance.
        UIManager.OnStartClicked += OnGameStartCalled;
        UIManager.OnResetClicked += OnReset;
        UIManager.OnContinueGame += OnContinue;
	} 

    void OnDisable()
	{
        UIManager.OnStartClicked -= OnGameStartCalled;
        UIManager.OnResetClicked -= OnReset;
        UIManager.OnContinueGame -= OnContinue;
	}

    void OnGameStartCalled()
    {
        playerScript = Instantiate(utilityRefrences.playerPrefab);

        playerCameraFolllow = Instantiate(utilityRefrences.playerCameraPrefab);

		startCamera = Instantiate(utilityRefrences.startCameraScript);

        GameManager.instance.isContinued = false;

        // check if a perk is taken
        if(PreferenceManager.GetPerksState == Constants.HeadStart)
		{
            // The body is disabled only when the perks state equals Constants.HeadStart; any other
            // value enables it.
            playerScript.playerBody.enabled = false;
		} else 
        {
            playerScript.playerBody.enabled = true;
        }

        if (GameManager.instance.keepClone)
        {
            playerClone = Instantiate(utilityRefrences.playerClone);
        }
    }

    void OnReset()
    {
        // FindObjectOfType returns null when no active UtilityRefrences exists, and the next line
        // then throws, so every scene this runs in needs one.
        utilityRefrences = FindObjectOfType<UtilityRefrences>();

        environmentSpawnManager = utilityRefrences.environmentSpawnManager;

        adManager = utilityRefrences.AdsManager;

        gameCenter = utilityRefrences.GameCentreManager;

		iapManager = utilityRefrences.IAPManager;

		remoteSettingsManager = utilityRefrences.RemoteSettingsManager;
    }

    void OnContinue()
    {

        // The old player is reset before its reference is replaced by the new instance.
        playerScript.OnReset();

        playerScript = Instantiate(utilityRefrences.playerPrefab);

        GameManager.instance.isContinued = true;

        if (GameManager.instance.keepClone)
        {
            playerClone = Instantiate(utilityRefrences.playerClone);
        }

		playerCameraFolllow = Instantiate(utilityRefrences.playerCameraPrefab);

        // The camera goes back to the position saved in UtilityRefrences, and the new player is
        // placed at the spawn point of the obstacle in target, which must not be null here.
        playerCameraFolllow.transform.position = instance.utilityRefrences.CameraCurrentPosition;

        playerScript.gameObject.transform.position = GameManager.instance.currentObstacleInTarget.spawnPointForPlayer.transform.position;

        if(GameManager.instance.currentObstacleInTarget.nextObstacle)
        {
            GameManager.instance.currentObstacleInTarget.nextObstacle.SetInTarget();
        }
        
    }
}
