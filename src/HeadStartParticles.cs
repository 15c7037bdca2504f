/*
 * Plays its audio source on enable when the sound state is 1 and the source is not already
 * playing, and stops it on disable.
 */
using UnityEngine;

public class HeadStartParticles : MonoBehaviour
{
    public AudioSource mySource;
    void OnEnable()
    {
        if (PreferenceManager.GetSoundState == 1 && !mySource.isPlaying)
        {
            mySource.Play();
        }
    }

    private void OnDisable()
    {
        mySource.Stop();
    }
}
