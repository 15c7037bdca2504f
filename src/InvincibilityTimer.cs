/*
 * Counts down an invincibility period of five seconds, showing the rounded seconds left and
 * playing a sound if sound is on. When the time runs out, it stops the sound, clears the saved
 * perk and the perk purchase flag, and calls the player's obstacle hit handler once.
 */
using UnityEngine;

public class InvincibilityTimer : MonoBehaviour {

    public TextMesh myText;
    public float TotalTime = 5f;
    bool StartTimer;
    public bool isTimerRunning;
    public AudioSource mySource;

    void Start () {
        mySource = GetComponent<AudioSource> ();

	}

    void OnEnable ()
    {
        if(PreferenceManager.GetSoundState == 1 && !mySource.isPlaying)
            mySource.Play ();
        
        
        // The time is reset on each enable, so each activation gets the full five seconds.
        TotalTime = 5f;
        myText.text = Mathf.Round (TotalTime).ToString ();

        StartTimer = true;
    }


    void Update () {
        if (StartTimer) {
            if (TotalTime > 0) {
                isTimerRunning = true;
                TotalTime -= Time.deltaTime;
                myText.text = Mathf.Round (TotalTime).ToString ();
            } else {

                if(PreferenceManager.GetSoundState == 1)
                    mySource.Stop ();
                isTimerRunning = false;
                PreferenceManager.GetPerksState = -1;
                PreferenceManager.CanPurchasePerk = 0;
                ReferenceManager.instance.playerScript.OnObstacleHit ();
                // Clearing the flag makes the expiry steps run only once per activation.
                StartTimer = false;
            }
        }
    }

}
