/*
 * Drains a radial fill image from full to empty over myAnimationDuration seconds while the lose
 * screen's timer runs, restarting from full each time the object is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class RotateObject : MonoBehaviour
{
    public float myAnimationDuration = 10f;
    public Image MyImage;
    private float t = 0f;
    public bool canRotate;
    // Use this for initialization
    void Start()
    {
        MyImage.fillAmount = 1;
    }

    private void OnEnable()
    {
        canRotate = true;
        MyImage.fillAmount = 1f;
        // Resetting t restarts the countdown.
        t = 0f;
    }

    private void OnDisable()
    {
        canRotate = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().isTimeRunning)
        {
            t += Time.deltaTime;
            // Lerp clamps its input, so with a duration of 10 the fill is 0.5 after 5 seconds and
            // stays at 0 past 10.
            MyImage.fillAmount = Mathf.Lerp(1, 0, t / myAnimationDuration);
        }

    }

    IEnumerator Recharge()
    {
        float t = 0;
        MyImage.fillAmount = 1;
        while (t < myAnimationDuration)
        {
            MyImage.fillAmount = Mathf.Lerp(1, 0, t / myAnimationDuration);
            t += Time.deltaTime;
            yield return null;
        }
        MyImage.fillAmount = 1f;
    }

}
