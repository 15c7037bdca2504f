/*
 * Shows the fire ruby bar each time the object is enabled: plays its sound if sound is on, turns
 * each full set of fireballs into one heart, writes the remaining count, and then has Update fill
 * both sliders from zero to that count. OnEnable resets the bar and time so every showing starts
 * again from empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireRubyBarHandler : MonoBehaviour {

    public HeartHandler HeartAnimation;

    public Slider RubyBar;
    public Slider RubyBarGlow;
    public Text CounterText;
    public Text HeartText;

    public float speed = 5f;
    public AudioSource mySource;

    public int testValue = 30;
    public bool shouldMoveTheBar;

    float t = 0.0f;

    void Start () {
        mySource = GetComponent<AudioSource> ();
    }


    void OnEnable ()
    {
        if(PreferenceManager.GetSoundState == 1 && !mySource.isPlaying)
            mySource.Play ();
        
        // Only one set is taken per enable, so a total of twice the maximum still grants a single
        // heart and leaves one full set behind.
        if (PreferenceManager.GetTotalFireballs >= Constants.MaximumFireballsPerLife) 
        {
            PreferenceManager.GetTotalFireballs -= Constants.MaximumFireballsPerLife;
            HeartAnimation.HeartCount.text = "+1";
            HeartAnimation.gameObject.SetActive (true);
            ReferenceManager.instance.heartsManager.AddToHearts (1);
        } else 
        {
            HeartText.text = string.Empty;
        }
        CounterText.text = PreferenceManager.GetTotalFireballs + "/" + (Constants.MaximumFireballsPerLife);
        RubyBar.value = 0; 
        RubyBarGlow.value = 0;
        t = 0;
        shouldMoveTheBar = true;
    }


    void OnDisable ()
    {
        mySource.Stop ();
    }

    void Update () 
    {
        if (gameObject.activeInHierarchy && shouldMoveTheBar) 
        {
            // The fill takes speed seconds; with speed 5, the bars are at half the count after 2.5
            // seconds. Lerp clamps its fraction, so the value reaches the count exactly and the
            // check below stops the bar.
            t += Time.deltaTime;
           RubyBar.value = Mathf.Lerp (0,PreferenceManager.GetTotalFireballs, t / speed);
            RubyBarGlow.value = Mathf.Lerp (0, PreferenceManager.GetTotalFireballs, t / speed);
            if (RubyBar.value == PreferenceManager.GetTotalFireballs) {
                shouldMoveTheBar = false;
            }
        }
    }
}
