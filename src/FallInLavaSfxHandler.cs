/*
 * Plays the fall-in-lava sound through the shared audio handler. A collision triggers it only for
 * the player tag, while any collider entering the trigger plays it.
 */
using UnityEngine;

public class FallInLavaSfxHandler : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(Constants.Player_Tag))
        {
            ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ReferenceManager.instance.audioHandler.FallInLavaSfx);
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ReferenceManager.instance.audioHandler.FallInLavaSfx);
    }
}
