/*
 * Each physics step moves this transform smoothSpeed of the way toward target plus offset, then
 * turns it to face target; with 0.125, an eighth of the gap closes per step.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    
    public Transform target;

    
    public Vector3 offset;
    public float smoothSpeed = 0.125f;

    private void FixedUpdate()
    {
        Vector3 desiredPos = target.position + offset;
        Vector3 smoothedPos = Vector3.Lerp(transform.position, desiredPos, smoothSpeed);
        transform.position = smoothedPos;
        transform.LookAt(target);
    }
}
