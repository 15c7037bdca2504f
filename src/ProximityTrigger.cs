/*
 * Every checkFreqency seconds while the game runs, measures the distance from this object to the
 * player. It fires onTriggeredEvent once when the player comes closer than detectionDistance, or,
 * with isInverse, moves farther away than it. After firing it sets isRunning false and stops
 * polling. A failed check restarts the timer from 0.
 */
using UnityEngine;
using UnityEngine.Events;

public class ProximityTrigger : MonoBehaviour
{
    public UnityEvent onTriggeredEvent;
    public float detectionDistance;
    public float checkFreqency;
    public bool isInverse;
    public bool isStartingPatch;
    private float timer;
    public bool isRunning = true;


    void OnEnable()
    {
        if (isStartingPatch)
        {
            if (PreferenceManager.GetPerksState == Constants.HeadStart)
            {
                // A starting patch under the head start perk begins with 0.5 s already counted, so
                // its first check comes 0.5 s sooner.
                timer = 0.5f;
            }
            else
            {
                timer = 0f;
            }
        }
    }
    void Update()
    {
        if (isRunning && GameManager.instance.isGameRunning)
        {
            timer += Time.deltaTime;
            // The comparison is strict, so with checkFreqency 0 a check runs on every frame once
            // any time has passed.
            if (timer > checkFreqency)
            {
                float distance = Vector3.Distance(transform.position, ReferenceManager.instance.playerScript.transform.position);
                if (isInverse == true)
                {
                    if (distance > detectionDistance)
                    {
                        isRunning = false;
                        onTriggeredEvent.Invoke();
                    }
                    else
                    {
                        timer = 0f;
                    }
                }
                else
                {
                    if (distance < detectionDistance)
                    {
                        isRunning = false;
                        onTriggeredEvent.Invoke();
                    }
                    else
                    {
                        timer = 0f;
                    }
                }
            }
        }
    }
}
