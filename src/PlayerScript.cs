using UnityEngine;

/// <summary>
/// The player. While the run is on and canRun, it runs along the track (toward -x, or +x while
/// isRunningBackward) at maxSpeed, scoring each whole meter and counting each whole second. An
/// obstacle hit ends the run once.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public Renderer playerBody;
    public Transform playeBodyMesh;
    public Animator animator;
    public InvincibilityTimer invincibilityTimer;
    public GameObject HeadStartParticles;
    public float maxSpeed = 5f;

    [Header("RunTime")]
    public bool canRun;
    public bool isRunningBackward;

    Rigidbody body;
    float normalSpeed;
    float lastPositionX;
    float distanceRun;
    float secondTimer;
    int secondsRun;
    bool isHit;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
        // The scene's speed is the normal one; the speed perks change maxSpeed from it.
        normalSpeed = maxSpeed;
    }

    void OnEnable()
    {
        UIManager.OnResetClicked += OnReset;
    }

    void OnDisable()
    {
        UIManager.OnResetClicked -= OnReset;
    }

    /// <summary>
    /// isContinued is set just after this player is spawned, so it is read here, not in Awake.
    /// </summary>
    void Start()
    {
        HeadStartParticles.SetActive(PreferenceManager.GetPerksState == Constants.HeadStart);
        if (GameManager.instance.isContinued)
        {
            // No start camera comes on a continued run, and the run's seconds keep counting.
            animator.SetTrigger("Run");
            StartRunning();
        }
        else
        {
            GameManager.instance.GamePlayTimeForCurrentSession = 0;
        }
    }

    void FixedUpdate()
    {
        if (GameManager.instance.isGameRunning && canRun)
        {
            body.velocity = (isRunningBackward ? Vector3.right : Vector3.left) * maxSpeed;
            distanceRun += Mathf.Abs(transform.position.x - lastPositionX);
            for (; distanceRun >= 1f; distanceRun -= 1f)
            {
                ReferenceManager.instance.uiManager.OnScore(true);
            }
            secondTimer += Time.deltaTime;
            if (secondTimer >= 1f)
            {
                secondTimer -= 1f;
                secondsRun++;
                GameManager.instance.GamePlayTimeForCurrentSession++;
            }
        }
        else
        {
            body.velocity = Vector3.zero;
        }
        lastPositionX = transform.position.x;
    }

    public void StartRunning()
    {
        GameManager.instance.isGameRunning = true;
        // Meters count from here, not from where the head-start flight or a respawn put the player.
        lastPositionX = transform.position.x;
        if (PreferenceManager.GetPerksState == Constants.Invincibility)
        {
            invincibilityTimer.gameObject.SetActive(true);
        }
    }

    public void ResetGameSpeed()
    {
        maxSpeed = normalSpeed;
        if (PreferenceManager.GetPerksState == Constants.MoveFaster)
        {
            GameManager.instance.MoveFaster();
        }
        else if (PreferenceManager.GetPerksState == Constants.MoveSlower)
        {
            GameManager.instance.MoveSlower();
        }
    }

    public void OnObstacleHit()
    {
        if (isHit)
        {
            return;
        }
        isHit = true;
        body.velocity = Vector3.zero;
        GameManager.instance.isGameRunning = false;

        PlayerCameraFollow cameraFollow = ReferenceManager.instance.playerCameraFolllow;
        cameraFollow.isPlayerHit = true;
        cameraFollow.SetPlayerDeathAnimationOver();
        ReferenceManager.instance.utilityRefrences.CameraCurrentPosition = cameraFollow.transform.position;

        PreferenceManager.GetTotalDeaths += 1;
        PreferenceManager.GetTotalTimeSpend += secondsRun;
        if (PreferenceManager.GetVibrationState == 1)
        {
            Handheld.Vibrate();
        }

        int perk = PreferenceManager.GetPerksState;
        if (perk == Constants.DoubleCoins)
        {
            GameManager.instance.DoubleYourCoins();
        }
        // The one-run perks that no other class resets, and the head start's current perk.
        if (perk == Constants.CoinsMegnet || perk == Constants.MoveFaster || perk == Constants.MoveSlower || perk == Constants.CoinsX)
        {
            GameManager.instance.ResetPerks();
        }
        PreferenceManager.GetCurrentPerk = -1;
        ReferenceManager.instance.uiManager.OnScore(false);
    }

    public void ResetInvincibilityState()
    {
        invincibilityTimer.gameObject.SetActive(false);
        GameManager.instance.ResetPerks();
    }

    public void OnObsatcleHitDuringInvincibility()
    {
        ReferenceManager.instance.playerCameraFolllow._ChildCamera.Shake(0.15f, 0.25f, 0.75f);
    }

    public void ResetPlayerProperties()
    {
        ResetInvincibilityState();
        maxSpeed = normalSpeed;
    }

    public void ChangePlayerRotation()
    {
        transform.Rotate(Vector3.up, 180f);
        isRunningBackward = !isRunningBackward;
    }

    public void OnReset()
    {
        Destroy(gameObject);
    }
}
