using UnityEngine;

/// <summary>
/// On the "Tutorial" panel. While the panel is up, InputHandler ignores taps; a tap on the panel
/// closes it and lets the player run on.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public bool isTutorialShown;

    void OnEnable()
    {
        isTutorialShown = true;
    }

    void OnDisable()
    {
        isTutorialShown = false;
    }

    public void OnTutorialTapped()
    {
        ReferenceManager.instance.uiManager.DisableTutorial();
    }
}
