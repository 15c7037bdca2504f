/*
 * While the player camera follow reports the player hit and its death animation not over, Update
 * turns this camera toward playerBodyMesh and eases its field of view toward FOV_Value, both
 * scaled by PlayerDeathCameraSpeed. Shake runs a coroutine that jitters the camera's local
 * position inside a circle of the given amplitude, fading out over the last part of the duration,
 * then restores the start position. shakeOrigin is set only while a shake runs, so a new shake can
 * first undo an interrupted one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraZoominOnDeath : MonoBehaviour
{

    public float shakeAmount = 3f;
    public float shakeSpeed = 20f;
    public PlayerCameraFollow CameraFollow;
    public float CameraShakeIntensity;

    public float FOV_Value = 40f;
    public Transform playerBodyMesh;
    public bool isCameraShaking;
    Vector3 newPos;
    Camera thisCamera;
    // The origin of the shake that is running, none between shakes.
    Vector3? shakeOrigin;

    public bool canMove;

    void Start()
    {
        thisCamera = this.gameObject.GetComponent<Camera>();
        // Replaces any inspector value with the player's body mesh at start.
        playerBodyMesh = ReferenceManager.instance.playerScript.playeBodyMesh;
    }
    private void OnEnable()
    {
        canMove = true;
    }
    void Update()
    {
        if (ReferenceManager.instance.playerCameraFolllow.isPlayerHit && 
            !ReferenceManager.instance.playerCameraFolllow.isPlayerDeathAnimationOver)
        {

            var target = playerBodyMesh.position - transform.position;
            float step = ReferenceManager.instance.playerCameraFolllow.PlayerDeathCameraSpeed * Time.deltaTime;

            // Turns by at most step radians per frame; the change in vector length is capped at
            // 10.
            Vector3 targetDir = Vector3.RotateTowards(transform.forward, target, step, 10f);

            transform.rotation = Quaternion.LookRotation(targetDir);
            // Using speed times frame time as the lerp factor closes that fraction of the
            // remaining gap each frame, so the field of view nears FOV_Value without a fixed end
            // time.
            GetComponent<Camera>().fieldOfView = Mathf.Lerp
                (GetComponent<Camera>().fieldOfView, FOV_Value,
                ReferenceManager.instance.playerCameraFolllow.PlayerDeathCameraSpeed * Time.deltaTime);
        }

    }


    public void ResetCamera()
    {
        transform.localPosition = Vector3.zero;
        isCameraShaking = true;
        canMove = true;
    }

    public void Shake(float amplitude, float duration, float dampStartPercentage = 0.75f)
    {
        // No shake starts while the follow object is inactive.
        if (CameraFollow.gameObject.activeInHierarchy)
        {
            // Also stops any other coroutine on this component. A shake cut short by this one puts
            // the camera back at its origin first.
            StopAllCoroutines();
            if (shakeOrigin.HasValue)
            {
                thisCamera.transform.localPosition = shakeOrigin.Value;
            }
            StartCoroutine(ShakeCamera(amplitude, duration, dampStartPercentage));
        }

    }
    IEnumerator ShakeCamera(float amplitude, float duration, float dampStartPercentage)
    {
        dampStartPercentage = Mathf.Clamp(dampStartPercentage, 0, 1);

        float elapsedTime = 0;
        float damp = 1;

        var cameraOrigin = thisCamera.transform.localPosition;
        shakeOrigin = cameraOrigin;
        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;

            var percentComplete = elapsedTime / duration;

            if (percentComplete >= dampStartPercentage)
            {
                // Guards the final frame, where elapsed time can pass duration; damp then keeps
                // its last value.
                if (percentComplete <= 1f)
                {
                    // Damp stays 1 until dampStartPercentage, then falls linearly to 0 at the end.
                    // With duration 1 and 0.75, the shake is full strength until 0.75 s and at 0.9 s is 0.4.
                    damp = Mathf.InverseLerp(1f, dampStartPercentage, percentComplete);
                }
            }

            var offsetValues = Random.insideUnitCircle;
            offsetValues *= (amplitude * damp);
            // The random offset replaces x and y outright rather than adding to the origin's; only
            // z comes from the origin.
            thisCamera.transform.localPosition = new Vector3(offsetValues.x, offsetValues.y, cameraOrigin.z);
         
            yield return null;
        }

       thisCamera.transform.localPosition = cameraOrigin;
       shakeOrigin = null;
    }
}
