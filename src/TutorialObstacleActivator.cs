/*
 * Reacts when a collider tagged as the player enters this trigger. It plays the activation sound
 * if sound is on and opens the tutorial if the tutorial state is 1. It then schedules the linked
 * obstacle's in-target state and flags GameManager that a tutorial obstacle is active.
 */
using UnityEngine;
using UnityEngine.UI;


public class TutorialObstacleActivator : MonoBehaviour
{
    public TutorialObstacle myObstacle;
    AudioSource obsSource;
    AudioHandler audioHandler;


    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag.Equals(Constants.Player_Tag))
        {
            if (PreferenceManager.GetSoundState == 1)
            {
                PlaySoundEffectOnActivation(myObstacle);
            }

            if (PreferenceManager.GetTutorialState == 1)
            {
                ReferenceManager.instance.uiManager.InvokeTutorial();
            }
            myObstacle.InvokeSetInTarget();
            GameManager.instance.isTutorialObstacle = true;
        }
    }
    /// <summary>
    /// The AudioSource is added and given the rotator clip only on the first entry. Later entries
    /// replay it through the cached obsSource.
    /// </summary>
    void PlaySoundEffectOnActivation(TutorialObstacle obstacle)
    {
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
            obsSource.Play();
        }
    }

}
