/*
 * When the player enters this trigger, makes myObstacle the current target. If the sound state is
 * 1, it also plays the rotator sound from an AudioSource on the obstacle. The first activation
 * adds that source and caches it, and later activations reuse it.
 */
using UnityEngine;

public class ObstacleActivator : MonoBehaviour
{
    public Obstacle myObstacle;

    AudioSource obsSource;
    AudioHandler audioHandler;

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag.Equals(Constants.Player_Tag))
        {
            if (PreferenceManager.GetSoundState == 1 && myObstacle != null)
            {
                PlaySoundEffectOnActivation(myObstacle);
            }

            if (myObstacle != null)
            {
                myObstacle.SetInTarget();
            }
        }
    }

    private void PlaySoundEffectOnActivation(Obstacle obstacle)
    {
        // The sound plays from the obstacle, not from this activator. The clip is assigned only
        // when the source is created here.
        if (obstacle.gameObject.GetComponent<AudioSource>() == null)
        {
            obsSource = obstacle.gameObject.AddComponent<AudioSource>();
            obsSource.playOnAwake = false;

            audioHandler = ReferenceManager.instance.audioHandler;
            obsSource.clip = audioHandler.RotatorObstacleSfx;
            obsSource.Play();
        }
        else
        {
            if (obsSource == null)
            {
                obsSource = obstacle.gameObject.GetComponent<AudioSource>();
            }
            obsSource.Play();
        }
    }
}
