/*
 * Reports player contact, whether by collision or by trigger, to the player script. Without the
 * invincibility perk every hit calls OnObstacleHit. With the perk, CanEffectPlayer picks the
 * outcome: false counts a normal hit and resets invincibility, while true calls the invincibility
 * hit handler instead.
 */
using UnityEngine;

public class ObstacleHit : MonoBehaviour
{
    public bool CanEffectPlayer;
    private void Start()
    {
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(Constants.Player_Tag))
        {
            // Only the perk state is checked here, not whether the invincibility timer is still
            // running.
            if (PreferenceManager.GetPerksState == Constants.Invincibility)
            {
                if (!CanEffectPlayer)
                {
                    ReferenceManager.instance.playerScript.OnObstacleHit();
                    ReferenceManager.instance.playerScript.ResetInvincibilityState();
                }
                else
                {
                    ReferenceManager.instance.playerScript.OnObsatcleHitDuringInvincibility();
                }
            }
            else
            {
                ReferenceManager.instance.playerScript.OnObstacleHit();
            }
        }
    }

    /// <summary>
    /// Uses the same branching as OnCollisionEnter, so trigger colliders and solid colliders behave
    /// alike.
    /// </summary>
    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag.Equals(Constants.Player_Tag))
        {
            if (PreferenceManager.GetPerksState == Constants.Invincibility)
            {
                if (!CanEffectPlayer)
                {
                    ReferenceManager.instance.playerScript.OnObstacleHit();
                    ReferenceManager.instance.playerScript.ResetInvincibilityState();
                }
                else
                {
                    ReferenceManager.instance.playerScript.OnObsatcleHitDuringInvincibility();
                }
            }
            else
            {
                ReferenceManager.instance.playerScript.OnObstacleHit();
            }
        }
    }
}
