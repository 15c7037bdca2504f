/*
 * Exposes a bool event. The listener added in Start shakes the follow camera's child camera only
 * when the event passes true.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObstacleEvent : UnityEvent<bool>
{

}
public class ShakeCameraOnOstacleHit : MonoBehaviour
{
    public ObstacleEvent OnGroundHit = new ObstacleEvent();

    void Start()
    {
        OnGroundHit.AddListener(canShakeCamera => { if (canShakeCamera) { ReferenceManager.instance.playerCameraFolllow._ChildCamera.Shake(0.15f, 0.25f, 0.75f); } });
    }
}
