/*
 * Keeps the gameplay camera trailing the player. On enable it finds the player, stores the
 * camera-to-player offset and resets the start, hit and death flags. Each LateUpdate then lerps
 * toward the player's position plus that offset, widened along X while the player runs backward,
 * until isPlayerHit is set. Other methods clamp or reset the position, set a fixed rotation,
 * recapture the offset, and end the start animation by letting the player run and disabling the
 * Animator.
 */
using UnityEngine;

public class PlayerCameraFollow : MonoBehaviour
{
    public CameraZoominOnDeath _ChildCamera;

    public float transitionSpeed;
    Transform currentView;

    [Header("Camera Position Stats")]
    public float MinimumHorizontalX;
    public float MaximumHorizontalX;
    public float MinimumVerticalY;
    public float MaximumVerticalY;
    public float MinimumVerticalZ;
    public float MaximumVerticalZ;

    [Header("Camera Rotation Stats")]
    public float RotationX;
    public float RotationY;
    public float Rotationz;

    //Animation Settings
    [Header("Animation Settings")]

    public Vector3 targetPosition;
    public float animationSpeed;

    public Transform PlayerTransform;

    public float Smoothness;
    public float Distance;
    public float PlayerDeathCameraSpeed;
    private Vector3 offset;
    private Vector3 backwardOffset;
    public float OffsetForBackMotion = 1.5f;

    private Vector3 targetPos;
    private Animator cameraAnimator;

    public Vector3 cameraDeafualtPosition;

    Vector3 playerVelocity;

    public bool isPlayerHit;
    public bool playStartAnimation;
    public bool isPlayerDeathAnimationOver;

    public bool followPlayer;
    private bool isCameraViewReady;

    Vector3 finalOffset;
    Vector3 desiredPosition;

    void OnEnable()
    {
        SetReferenceToPlayerTransform();
        cameraAnimator = GetComponent<Animator>();
        // The offset is taken from wherever the camera sits at enable time, so the camera must
        // already be in its starting pose when it is activated. SetOffset recaptures the offset
        // later.
        offset = transform.position - ReferenceManager.instance.playerScript.gameObject.transform.position;
        GetPlayerVelocity();
        playStartAnimation = true;
        isPlayerHit = false;
        isPlayerDeathAnimationOver = false;
    }

    public void SetPlayerDeathAnimationOver()
    {
        // isPlayerDeathAnimationOver turns true 5 seconds after this call, through Invoke.
        Invoke("SetPlayerDeathAnimationBool", 5f);
    }

    void SetPlayerDeathAnimationBool()
    {
        isPlayerDeathAnimationOver = true;
    }

    void LateUpdate()
    {
        if (!isPlayerHit)
        {
            if (ReferenceManager.instance.playerScript.isRunningBackward)
            {
                // X gets offset.x + OffsetForBackMotion on top of the full offset. With offset
                // (-4, 3, 0) and 1.5, finalOffset becomes (-6.5, 3, 0).
                finalOffset = offset + new Vector3(offset.x + OffsetForBackMotion, 0, 0);
                desiredPosition = PlayerTransform.position + finalOffset;
            }
            else
            {
                desiredPosition = PlayerTransform.position + offset;
            }
            // Each frame moves a Smoothness * deltaTime fraction of the remaining gap. With
            // Smoothness 5 at 60 fps that is about 8 percent per frame. Because LateUpdate runs
            // after Update, the camera uses the player's position from this frame.
            transform.position = Vector3.Lerp(transform.position, desiredPosition, Smoothness * Time.deltaTime);
        }
    }

    void SetCameraViewReady()
    {
        isCameraViewReady = true;
    }

    public void SetOffset()
    {
        offset = transform.position - PlayerTransform.position;
    }

    void SetReferenceToPlayerTransform()
    {
        PlayerTransform = ReferenceManager.instance.playerScript.transform;
    }

    void GetPlayerVelocity()
    {
        playerVelocity = ReferenceManager.instance.playerScript.GetComponent<Rigidbody>().velocity;
    }

    public void SetCameraPosition()
    {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, MinimumHorizontalX, MaximumHorizontalX),
            Mathf.Clamp(transform.position.y, MinimumVerticalY, MaximumVerticalY),
        Mathf.Clamp(transform.position.z, MinimumVerticalZ, MaximumVerticalZ));
    }

    public void SetCameraRotation()
    {
        transform.rotation = Quaternion.Euler(RotationX, RotationY, Rotationz);
    }

    float GetDistance()
    {
        // Also stores the result in the public Distance field.
        return Distance = Vector3.Distance(transform.position, PlayerTransform.position);
    }

    public void EndCameraStartAnimation()
    {
        playStartAnimation = false;
        ReferenceManager.instance.playerScript.canRun = true;
        cameraAnimator.enabled = false;
    }

    public void ResetCamera()
    {
        transform.position = cameraDeafualtPosition;
    }
}
