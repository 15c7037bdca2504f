/*
 * Shows the top-player banner whenever LoginManager raises its top-player event, and listens only
 * while enabled. If the stored last top player was this user and someone else now holds the spot,
 * or a pending dethroned flag is set, it first shows the local player's own name and score and
 * plays the Dethroned animation after a delay. ChangeNameNow then swaps in the new top player and
 * can queue the cross-promo panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerOfTheDayUI : MonoBehaviour
{
    public Text playerName, PlayerScore;
    public Image flag;
    public GameObject parent;
    public float delayForAnimation = 2f;
    public Animator anim;
    public GameObject PoDLocalObject;

    /// <summary>
    /// Run Time Vars
    /// </summary>
    [Header("RunTime")]
    public bool isMeBeingReplacedActive;
    public bool ShowCallCrossPromo;


    private void OnEnable()
    {
        LoginManager.OnTopPlayerRecieved += OnTopPlayer;
    }
    private void OnDisable()
    {
        LoginManager.OnTopPlayerRecieved -= OnTopPlayer;
        // Hiding the banner here means each enable starts hidden until the next event shows it.
        parent.SetActive(false);
    }

    public void OnTopPlayer()
    {
        // Because && binds tighter than ||, the pending flag alone is enough to take this branch.
        if (PreferenceManager.GetLastTopPlayer != string.Empty && PreferenceManager.GetLastTopPlayer.Equals(GameManager.instance.myPlayFabId) && !GameManager.instance.topPlayer.PlayFabId.Equals(GameManager.instance.myPlayFabId) || PreferenceManager.GetIfThrownAnimDue == 1)
        {
            // The flag is cleared first so the animation plays once per pending request.
            PreferenceManager.GetIfThrownAnimDue = 0;

            isMeBeingReplacedActive = true;
            Invoke("PlayAnimation", delayForAnimation);
            parent.SetActive(true);
            playerName.text = ArabicSupport.ArabicFixer.Fix(PreferenceManager.GetPlayerName, false, false);
            PlayerScore.text = PreferenceManager.GetScore.ToString();
        }
        else
        {
            parent.SetActive(true);
            playerName.text = GameManager.instance.topPlayer.PlayerName;
            playerName.text = ArabicSupport.ArabicFixer.Fix(playerName.text, true, false);

            PlayerScore.text = GameManager.instance.topPlayer.scoreValue.ToString();
        }

        // Runs for both branches; a country code of "PK" loads the sprite at Flags/pk.
        flag.sprite = Resources.Load<Sprite>("Flags/" + GameManager.instance.topPlayer.countryCode.ToLower());
    }

    void triggerAnimationPlay()
    {
        Invoke("PlayAnimation", delayForAnimation);
    }

    void PlayAnimation()
    {
        anim.Play("Dethroned");
    }

    public void ChangeNameNow()
    {
        playerName.text = GameManager.instance.topPlayer.PlayerName;
        playerName.text = ArabicSupport.ArabicFixer.Fix(playerName.text, false, false);
        PlayerScore.text = GameManager.instance.topPlayer.scoreValue.ToString();

        if (ShowCallCrossPromo)
        {
            Invoke("spawnPromo", 2f);
        }
    }

    void spawnPromo()
    {
        ShowCallCrossPromo = false;
        isMeBeingReplacedActive = false;
        ReferenceManager.instance.uiManager.spawnCrossAdPanel();
    }

}
