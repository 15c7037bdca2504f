/*
 * Drives one tappable obstacle whose reaction depends on obstacleType. SetInTarget marks it and
 * its linked obstacles as GameManager's current target and lights their emission and fresnel, and
 * SetOutOfTarget undoes this. MoveObstacle toggles between a moved state and a reset state through
 * hasMoved, while isMoving blocks toggles during a move tween. onReached clears isMoving only for
 * TwoWay, so a OneWay obstacle moves once and then ignores further calls. Start must run first,
 * because it sets up the material, textures and original position the other methods use.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    [Header("Obstacle Settings")]
    public Constants.ObstacleType obstacleType;

    /// <summary>
    /// The local position that OneWay and TwoWay obstacles tween to. The return trip uses the local
    /// position saved in Start.
    /// </summary>
    public Vector3 positionToReach;
    public float TimeToMove = 0.2f;
    public LeanTweenType tweenType = LeanTweenType.linear;
    [ConditionalHideAttribute("obstacleType", true, (int)Constants.ObstacleType.Animator)]
    public Animator animatorComponent;
    [ConditionalHideAttribute("obstacleType", true, (int)Constants.ObstacleType.Rotator)]
    public float RotateSpeed = 5f;
    [ConditionalHideAttribute("obstacleType", true, (int)Constants.ObstacleType.PathChanger)]
    public float resetAngle;
    [ConditionalHideAttribute("obstacleType", true, (int)Constants.ObstacleType.PathChanger)]
    public float RotateSpeedForAngle = 5f;
    [ConditionalHideAttribute("obstacleType", true, (int)Constants.ObstacleType.PathChanger)]
    public float AngleToChange = -50f;
    public GameObject targetParent;

    public Renderer renderForEye;
    /// <summary>
    /// Both textures are copied from GameManager in Start and swapped into the emission map when
    /// the obstacle enters or leaves target.
    /// </summary>
    Texture defaultRenderTexture;
    Texture activatorTexture;
    [Range(0, 5)]
    public float FresnelSpread;

    public Obstacle nextObstacle;
    public GameObject spawnPointForPlayer;
    public AudioClip onMove;
    public AudioClip onMoveChain;

    /// <summary>
    /// Obstacles in this list follow this one into and out of target, and the tap handler moves
    /// them alongside it. Their own linked lists are not walked.
    /// </summary>
    public List<Obstacle> linkedObstacles = new List<Obstacle>();

    [Header("RunTime")]
    public bool isInTarget;

    /// <summary>
    /// hasMoved selects the direction of the next toggle. isMoving is true while a OneWay or TwoWay
    /// tween runs, and for OneWay it stays true.
    /// </summary>
    Material mat;
    bool hasMoved;
    bool isMoving;
    Vector3 originalPosition;
    public bool CanShakeCamera;

    void Start()
    {
        defaultRenderTexture = GameManager.instance.defaultTextureForObstacles;
        activatorTexture = GameManager.instance.activatorTextureForObstacles;

        renderForEye.material = GameManager.instance.ObstacleMaterial;

        // Reading Renderer.material right after the assignment gives this renderer its own
        // material instance. Texture and fresnel changes therefore light only this obstacle, not
        // every obstacle that shares GameManager's material.
        mat = renderForEye.material;
        mat.SetTexture("_EmissionMap", defaultRenderTexture);
        mat.SetFloat("_FresnelStrength", 0);

        // Captured before any tween runs, so this is the position the reset toggle returns to.
        originalPosition = targetParent.transform.localPosition;

        if (obstacleType == Constants.ObstacleType.Rotator)
        {
            // A rotator starts out already moved and spinning. Its first tap therefore goes to the
            // reset branch and reverses the spin from Vector3.back to Vector3.forward, and each
            // later tap flips it again.
            hasMoved = true;
            LeanTween.rotateAround(targetParent, Vector3.back, 360f, RotateSpeed).setLoopClamp();
        }
    }

    //MOVE THE OBSTACLE
    public void MoveObstacle()
    {
        if (!hasMoved && !isMoving)
        {
            hasMoved = true;

            if (obstacleType == Constants.ObstacleType.OneWay || obstacleType == Constants.ObstacleType.TwoWay)
            {
                isMoving = true;
                LeanTween.moveLocal(targetParent, positionToReach, TimeToMove).setEase(tweenType).setOnComplete(onReached);

                if (obstacleType == Constants.ObstacleType.OneWay)
                {
                    //PLAY SOUND
                    ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);
                    ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(onMoveChain);
                }
                else
                {
                    ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);
                    ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(onMove);

                }
            }
            else if (obstacleType == Constants.ObstacleType.Rotator)
            {
                // Cancelling first stops the running loop, so two rotations never stack on
                // targetParent.
                LeanTween.cancel(targetParent);
                LeanTween.rotateAround(targetParent, Vector3.back, 360f, RotateSpeed).setLoopClamp();
            }
            else if (obstacleType == Constants.ObstacleType.Animator)
            {
                //PLAY SOUND
                animatorComponent.SetBool("GoUp", true);
                animatorComponent.SetBool("GoDown", false);

                ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);
                ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(onMove);
                // Clearing both bools after 0.2 s leaves the Animator idle, so the next toggle
                // sets a fresh GoUp or GoDown.
                Invoke("ResetAnimator", 0.2f);

            }
            else if (obstacleType == Constants.ObstacleType.PathChanger)
            {
                // PathChanger never sets isMoving, so a tap during this rotation at once tweens
                // back toward resetAngle.
                LeanTween.rotateZ(targetParent, AngleToChange, RotateSpeedForAngle);
            }
        }
        else if (hasMoved && !isMoving)
        {
            hasMoved = false;

            if (obstacleType == Constants.ObstacleType.OneWay || obstacleType == Constants.ObstacleType.TwoWay)
            {
                isMoving = true;
                LeanTween.moveLocal(targetParent, originalPosition, TimeToMove).setEase(tweenType).setOnComplete(onReached);

                if (obstacleType == Constants.ObstacleType.OneWay)
                {
                    //PLAY SOUND

                    ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);
                    ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(onMoveChain);
                }
                else
                {
                    ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);
                    ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(onMove);

                }
            }
            else if (obstacleType == Constants.ObstacleType.Rotator)
            {
                LeanTween.cancel(targetParent);
                LeanTween.rotateAround(targetParent, Vector3.forward, 360f, RotateSpeed).setLoopClamp();
            }
            else if (obstacleType == Constants.ObstacleType.Animator)
            {
                animatorComponent.SetBool("GoUp", false);
                animatorComponent.SetBool("GoDown", true);

                ReferenceManager.instance.audioHandler.OverrideModPitch(0.01f, 0.02f);
                ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(onMove);
                Invoke("ResetAnimator", 0.2f);
            }
            else if (obstacleType == Constants.ObstacleType.PathChanger)
            {
                LeanTween.rotateZ(targetParent, resetAngle, RotateSpeedForAngle);
            }
        }
    }

    void onReached()
    {
        
        // Needs a ShakeCameraOnOstacleHit on the same GameObject. CanShakeCamera decides whether
        // its listener shakes the camera.
        GetComponent<ShakeCameraOnOstacleHit>().OnGroundHit.Invoke(CanShakeCamera);
        if (obstacleType == Constants.ObstacleType.TwoWay)
        {
            isMoving = false;
        }
    }

    void ResetAnimator()
    {
        animatorComponent.SetBool("GoUp", false);
        animatorComponent.SetBool("GoDown", false);
    }

    /// <summary>
    /// Only one obstacle is GameManager's target at a time, and the previous one is switched off
    /// first. Calling this on the current target switches it off and straight back on.
    /// </summary>
    public void SetInTarget()
    {
        if (GameManager.instance.currentObstacleInTarget != null)
        {
            GameManager.instance.currentObstacleInTarget.SetOutOfTarget();
        }
        GameManager.instance.currentObstacleInTarget = this;
        isInTarget = true;

        mat.SetTexture("_EmissionMap", activatorTexture);
        mat.SetFloat("_FresnelStrength", 1);

        // Linked obstacles only get the flag and the highlight, and GameManager still points to
        // this obstacle. Their Start must already have run so that mat is set.
        if (linkedObstacles.Count > 0)
        {
            for (int i = 0; i < linkedObstacles.Count; i++)
            {
                linkedObstacles[i].isInTarget = true;

                linkedObstacles[i].mat.SetTexture("_EmissionMap", activatorTexture);
                linkedObstacles[i].mat.SetFloat("_FresnelStrength", 1);
            }

        }
    }

    /// <summary>
    /// Leaves GameManager.currentObstacleInTarget unchanged. SetInTarget overwrites it right after
    /// calling this.
    /// </summary>
    public void SetOutOfTarget()
    {
        isInTarget = false;

        mat.SetTexture("_EmissionMap", defaultRenderTexture);
        mat.SetFloat("_FresnelStrength", 0);

        if (linkedObstacles.Count > 0)
        {
            for (int i = 0; i < linkedObstacles.Count; i++)
            {
                //Set false
                linkedObstacles[i].isInTarget = false;

                linkedObstacles[i].mat.SetTexture("_EmissionMap", defaultRenderTexture);
                linkedObstacles[i].mat.SetFloat("_FresnelStrength", 0);
            }

        }
    }
}
