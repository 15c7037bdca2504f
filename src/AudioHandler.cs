/*
 * Plays background music on MusicAudioSource and sound effects on sfxAudioSource; most play
 * methods do nothing unless PreferenceManager.GetSoundState is 1. When sfxAudioSource is busy, a
 * PlaySingleSoundEffect call adds a temporary AudioSource to this GameObject and records it with
 * its optional callback. Update polls every frame. Finished extra sources fire their callback and
 * are destroyed, and when sfxAudioSource stops, its pending onSfxDone fires once. ModPitch gives
 * each of these effects a random pitch shift, and a range set by OverrideModPitch lasts for one
 * ModPitch call only. A sound-settings change either restarts BgMusic or stops the music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AudioHandler : MonoBehaviour
{
   
    public AudioSource MusicAudioSource;
    public AudioSource sfxAudioSource;
    public AudioClip BgMusic, BgGamePlayMusic, EmaraMusic, BgGameLostMusic;
    public AudioClip ButtonClickSfx, EmptyTapSfx;
    public AudioClip OneWayObstacleSfx, TwoObstacleSfx,AnimatorObstacleSfx,RotatorObstacleSfx;
    public AudioClip FireBallsfx;
    public AudioClip FallInLavaSfx;
    public AudioClip FlipPosition;
    public float count;
  
    public float Timer = 3f;
    public float minRandomPitchVal;
    public float maxRandomPitchVal;

    /// <summary>
    /// True while extraSfxAndEvents may hold sources for Update to check; reset once the list is
    /// empty.
    /// </summary>
    bool hasExtraSfxCached;
    /// <summary>
    /// True while sfxAudioSource has a sound whose end Update has not yet handled.
    /// </summary>
    bool hasSfxCached;
    UnityEvent onSfxDone = new UnityEvent();
    /// <summary>
    /// Each temporary source is paired with its callback, or with null for none; Update destroys a
    /// source and drops its pair once it stops.
    /// </summary>
    List<KeyValuePair<AudioSource, UnityEvent>> extraSfxAndEvents = new List<KeyValuePair<AudioSource, UnityEvent>>();
    float savedMinPitch, savedMaxPitch;
    bool pitchModOverridden;

    private void Start ()
    {
        // Replaces any inspector value with the first AudioSource found on this GameObject.
        MusicAudioSource = GetComponent<AudioSource>();

       }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled handler stops reacting to settings
        // changes.
        SettingsScript.OnSoundSettingsChanged += CheckIfMusicPlaying;
    }

    private void OnDisable()
    {
        SettingsScript.OnSoundSettingsChanged -= CheckIfMusicPlaying;
    }


    /// <summary>
    /// With sound on, switches to BgMusic and restarts it, whatever clip was playing before.
    /// </summary>
    void CheckIfMusicPlaying()
    {
        if (PreferenceManager.GetSoundState == 1)
        {
            PlayMusic(BgMusic);
        }
        else
        {
            MusicAudioSource.Stop();
        }
    }

    public void PlayMusic(AudioClip clip)
    {
        if(PreferenceManager.GetSoundState == 1)
        {
            MusicAudioSource.clip = clip;
            MusicAudioSource.Play();
        }
    }

    public void StopSound()
    {
        MusicAudioSource.Stop();
    }

    public void PlaySound()
    {
        MusicAudioSource.Play();
    }


    public void OverrideModPitch(float min, float max)
    {
        // An override not yet used by ModPitch already holds the saved range.
        if (!pitchModOverridden)
        {
            savedMinPitch = minRandomPitchVal;
            savedMaxPitch = maxRandomPitchVal;
        }

        // Example: with a saved range of 0.05–0.1, calling OverrideModPitch(0.2, 0.3) and then
        // OverrideModPitch(0.4, 0.5) still leaves 0.05–0.1 saved; the next ModPitch uses 0.4–0.5
        // and then puts 0.05–0.1 back.
        minRandomPitchVal = min;
        maxRandomPitchVal = max;

        pitchModOverridden = true;
    }

    void ModPitch(AudioSource s)
    {
      
        // Resets to 1 first so offsets never pile up on a reused source.
        s.pitch = 1.0f;
        // Pitch is 1 shifted up or down by pitchOffset. For example, range 0.05–0.1 gives 0.9–0.95
        // or 1.05–1.1.
        var pitchOffset = UnityEngine.Random.Range(minRandomPitchVal, maxRandomPitchVal);
        // The integer Range excludes its upper bound, giving 1–999: 501–999 (499 values) raise the
        // pitch and 1–500 (500 values) lower it.
        var coin = UnityEngine.Random.Range(1, 1000);
        if (coin > 500)
        {
            s.pitch += pitchOffset;
        }
        else
        {
            s.pitch -= pitchOffset;
        }
  

        // The override is used up here, so only this call sees it.
        if(pitchModOverridden)
        {
            minRandomPitchVal = savedMinPitch;
            maxRandomPitchVal = savedMaxPitch;

            pitchModOverridden = false;
        }

     }

    /// <summary>
    /// Plays on the given source only if it is idle, with no pitch change, and nothing is recorded
    /// for Update.
    /// </summary>
    public void PlaySoundEffect(AudioSource source,AudioClip clip)
    {
      
        if(PreferenceManager.GetSoundState == 1)
        {
            if (!source.isPlaying)
            {

           

                source.clip = clip;
                source.PlayOneShot(clip);
            }
        }
    }

    public void PlaySingleSoundEffect(AudioClip clip)
    {
        if (PreferenceManager.GetSoundState == 1)
        {
            if (!sfxAudioSource.isPlaying)
            {
                ModPitch(sfxAudioSource);
                sfxAudioSource.clip = clip;
              
                sfxAudioSource.PlayOneShot(clip);
                // A fresh empty event replaces any earlier callback, so Update fires nothing stale
                // when this sound ends.
                onSfxDone = new UnityEvent();
                hasSfxCached = true;
            }
            else
            {
                // With the shared source busy, a new AudioSource component with default settings
                // plays this clip in parallel until Update finds it stopped.
                var s = gameObject.AddComponent<AudioSource>();
                ModPitch(s);
                s.clip = clip;
              
                s.PlayOneShot(clip);


                var pair = new KeyValuePair<AudioSource, UnityEvent>(s, null);
                extraSfxAndEvents.Add(pair);

                hasExtraSfxCached = true;
            }
        }
    }

    public void PlaySingleSoundEffect(AudioClip clip, UnityEvent onDone)
    {
        if (PreferenceManager.GetSoundState == 1)
        {
            if (!sfxAudioSource.isPlaying)
            {
                ModPitch(sfxAudioSource);
                sfxAudioSource.clip = clip;
                
                sfxAudioSource.PlayOneShot(clip);
                onSfxDone = onDone;
                hasSfxCached = true;
            }
            else
            {
                var s = gameObject.AddComponent<AudioSource>();
                ModPitch(s);
                s.clip = clip;
               
                s.PlayOneShot(clip);

                var pair = new KeyValuePair<AudioSource, UnityEvent>(s, onDone);
                extraSfxAndEvents.Add(pair);

                hasExtraSfxCached = true;
            }
        }
    }


    /// <summary>
    /// Like the callback overload, but it loops via Play, so the sound and its callback wait until
    /// StopSfxLoop turns looping off and stops the source.
    /// </summary>
    public void PlaySingleSoundEffectLoop(AudioClip clip, UnityEvent onDone)
    {
        if (PreferenceManager.GetSoundState == 1)
        {
            if (!sfxAudioSource.isPlaying)
            {
                ModPitch(sfxAudioSource);
                sfxAudioSource.loop = true;
                sfxAudioSource.clip = clip;
                sfxAudioSource.Play();
                onSfxDone = onDone;
                hasSfxCached = true;
            }
            else
            {
                var s = gameObject.AddComponent<AudioSource>();
                ModPitch(s);
                s.loop = true;
                s.clip = clip;
                s.Play();

                var pair = new KeyValuePair<AudioSource, UnityEvent>(s, onDone);
                extraSfxAndEvents.Add(pair);

                hasExtraSfxCached = true;
            }
        }
    }


    /// <summary>
    /// Stops only the shared source when it loops; extra looping sources are stopped only when it
    /// does not. The next Update then handles the stopped sources and fires their callbacks.
    /// </summary>
    public void StopSfxLoop()
    {
        if (sfxAudioSource.loop)
        {
            sfxAudioSource.loop = false;
            sfxAudioSource.Stop();
        }
        else
        {
            for (int i = 0; i < extraSfxAndEvents.Count; ++i)
            {
                if (extraSfxAndEvents[i].Key.loop)
                {
                    extraSfxAndEvents[i].Key.loop = false;
                    extraSfxAndEvents[i].Key.Stop();
                }
            }
        }

    }

    private void Update()
    {
        if (hasExtraSfxCached)
        {
            // Walks backward so RemoveAt does not shift an unvisited entry into the current index.
            for (int i = extraSfxAndEvents.Count - 1; i >= 0; --i)
            {
                if (!extraSfxAndEvents[i].Key.isPlaying)
                {
                    if (extraSfxAndEvents[i].Value != null)
                        extraSfxAndEvents[i].Value.Invoke();

                    Destroy(extraSfxAndEvents[i].Key);

                    extraSfxAndEvents.RemoveAt(i);
                }
            }

            if (extraSfxAndEvents.Count == 0)
            {
                extraSfxAndEvents = new List<KeyValuePair<AudioSource, UnityEvent>>();
                hasExtraSfxCached = false;
            }
        }

        if (hasSfxCached)
        {
            if (!sfxAudioSource.isPlaying)
            {
                // Cleared before the callback, which may start the next sound effect on this source.
                hasSfxCached = false;
                UnityEvent done = onSfxDone;
               
                    if (done != null)
                    {
                        done.Invoke();

                        // Clears the caller's own UnityEvent, so an event reused across plays must
                        // be refilled, unless the callback has just handed it on to the next sound
                        // effect. Events of extra sources are not cleared.
                        if (!hasSfxCached || onSfxDone != done)
                        {
                            done.RemoveAllListeners();
                        }
                    }
            }
        }
    }
  
} 
