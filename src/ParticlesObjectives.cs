/*
 * Plays its audio on enable when sound is on and stops it on disable. OnStart hides every entry of
 * Texts and then shows exactly one at random. Deactivate hides them all and disables the object.
 */
using UnityEngine;

public class ParticlesObjectives : MonoBehaviour
{
    public AudioSource mySource;
    public GameObject[] Texts;
    public float Delay = 3.5f;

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
    void OnStart()
    {
        for (int i = 0; i < Texts.Length; i++)
        {
            Texts[i].SetActive(false);
        }
        Texts[Random.Range(0, Texts.Length)].SetActive(true);
    }

    void Deactivate()
    {
        for (int i = 0; i < Texts.Length; i++)
        {
            Texts[i].SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
