/*
 * Drives a tutorial obstacle's look and motion. MoveObstacle tweens targetParent to
 * positionToReach for the one-way and two-way types and plays a matching sound. InvokeSetInTarget
 * lights the eye material with the activator texture and full Fresnel after 0.4 seconds, and
 * SetOutOfTarget turns it back off. Start caches the material and the starting local position so
 * that OnReset, raised by UIManager, can restore both.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialObstacle : MonoBehaviour
{
    [Header("Obstacle Settings")]
    public Constants.ObstacleType obstacleType;
    [ConditionalHide("obstacleType", true, (int)Constants.ObstacleType.Rotator)]
    public float RotateSpeed = 5f;
    public Vector3 positionToReach;
    public float TimeToMove = 0.2f;
    public LeanTweenType tweenType = LeanTweenType.linear;
    [ConditionalHide("obstacleType", true, (int)Constants.ObstacleType.Animator)]
    public Animator animatorComponent;
    public GameObject targetParent;
    public Renderer renderForEye;
    public Texture defaultRenderTexture;
    public Texture activatorTexture;
    [Range(0.0f, 5.0f)]
    public float FresnelSpread;
    public GameObject spawnPointForPlayer;
    public AudioClip onMove;
    public AudioClip onMoveChain;

    [Header("RunTime")]
    public bool isInTarget;
    public bool isMoved;
    Material mat;
    bool hasMoved;
    bool isMoving;
    Vector3 originalPosition;

    void Start()
    {
        // Renderer.material gives this renderer its own material instance, so texture changes here
        // do not alter other objects sharing the asset.
        mat = renderForEye.material;
        originalPosition = targetParent.transform.localPosition;
    }

    private void OnEnable()
    {
        UIManager.OnResetClicked += OnReset;
    }

    private void OnDisable()
    {
        UIManager.OnResetClicked -= OnReset;
    }

    void OnReset()
    {
        // A move or a SetInTarget still pending would undo the reset.
        LeanTween.cancel(targetParent);
        CancelInvoke("SetInTarget");
        isInTarget = false;
        targetParent.transform.localPosition = originalPosition;
        // The eye's shader must have _EmissionMap and _FresnelStrength. The default texture with
        // strength 0 is the unlit state.
        mat.SetTexture("_EmissionMap", defaultRenderTexture);
        mat.SetFloat("_FresnelStrength", 0);
    }
    public void MoveObstacle()
    {
        // Other types, such as Rotator or Animator, do not move here.
        if (obstacleType == Constants.ObstacleType.OneWay || obstacleType == Constants.ObstacleType.TwoWay)
        {
            isMoving = true;
            LeanTween.moveLocal(targetParent, positionToReach, TimeToMove).setEase(tweenType).setOnComplete(onReached);

            if (obstacleType == Constants.ObstacleType.OneWay)
            {
                // Both branches apply the same pitch variation; only the clip differs, with OneWay
                // using the chain sound.
                ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);
                ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(onMoveChain);
            }
            else
            {
                ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);
                ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(onMove);
            }

        }
    }
    void onReached()
    {
        if (obstacleType == Constants.ObstacleType.TwoWay)
        {
            isMoving = false;
        }
    }

    public void InvokeSetInTarget()
    {
        // Invoke calls by name, so renaming SetInTarget would silently stop this delayed call and
        // the CancelInvoke in OnReset.
        Invoke("SetInTarget", 0.4f);
    }
    public void SetInTarget()
    {
        isInTarget = true;
        mat.SetTexture("_EmissionMap", activatorTexture);
        mat.SetFloat("_FresnelStrength", 1);
    }

    public void SetOutOfTarget()
    {
        isInTarget = false;
        mat.SetTexture("_EmissionMap", defaultRenderTexture);
        mat.SetFloat("_FresnelStrength", 0);
    }

    void TweenObstacle()
    {



    }

}
