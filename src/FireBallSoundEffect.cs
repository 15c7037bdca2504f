/*
 * PlaySoundEffect plays the shared fireball clip through the audio handler, but only while the
 * game manager reports the game running.
 */
using UnityEngine;

public class FireBallSoundEffect : MonoBehaviour
{
    public AudioSource fireballSource;
    // Start is called before the first frame update
    void Start()
    {
        // Adds a separate AudioSource at half volume, set not to play on awake.
        fireballSource = gameObject.AddComponent<AudioSource>();
        fireballSource.playOnAwake = false;
        fireballSource.volume = 0.5f;
    }

    public void PlaySoundEffect()
    {
        if(GameManager.instance.isGameRunning)
            ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ReferenceManager.instance.audioHandler.FireBallsfx);
    }
}
