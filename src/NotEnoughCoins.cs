/*
 * On enable it plays its AudioSource, unless already playing, when isNotEnoughCoins is set and the
 * stored sound state is 1. On disable it restores the local position saved in Awake, so any
 * movement made while shown is undone.
 */
using UnityEngine;

public class NotEnoughCoins : MonoBehaviour 
{
    public bool isNotEnoughCoins = false;
    Vector3 initialPos;

    void Awake()
    {
        initialPos = this.transform.localPosition;
    }

    void OnEnable()
    {
        if (isNotEnoughCoins && PreferenceManager.GetSoundState == 1)
        {
            AudioSource source = GetComponent<AudioSource>();
            if (!source.isPlaying)
            {
                source.Play();
            }
        }
    }

    void OnDisable()
    {
        this.gameObject.transform.localPosition = initialPos;
    }
}
