/*
 * Makes this GameObject's Button play the audio handler's ButtonClickSfx through
 * PlaySingleSoundEffect on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickSoundEffect : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(delegate () {
            ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ReferenceManager.instance.audioHandler.ButtonClickSfx);
        });
    }

}
