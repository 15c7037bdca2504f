/*
 * Plays the reward sound effect through the shared audio handler, after first calling
 * OverrideModPitch with fixed values.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardScreen : MonoBehaviour
{
    public Text CoinsPlaceHolder;
    public AudioClip sfx;

    public int RewardValue = 200;

    public void PlaySfx()
    {
        ReferenceManager.instance.audioHandler.OverrideModPitch(0f, 0.01f);
        ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(sfx);
    }
}
