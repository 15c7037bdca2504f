/*
 * One tile in the perks shop. On enable it clears the panel's message and shows itself unlocked
 * only when its MyIndex equals the stored perks state, so only the tile matching that state shows
 * as owned. A click forwards the selection to PerksPanelHandler and then does one of three things:
 * it makes an owned perk current, offers the buy button for a locked perk, or arms a random
 * purchase for the random tile. While PreferenceManager.CanPurchasePerk is nonzero, a click only
 * shows a one-at-a-time message and a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkItem : MonoBehaviour
{
    #region PublicVariable

    public PerksPanelHandler PerksPanel;
    public Image DisplayBg;
    public Sprite LockedSprite;
    public Sprite UnlockedSprite;
    public Sprite CurrentActiveSprite;
    public Image ItemSelection;
    public Image Item;
    public Sprite ItemUnlocked;
    public Sprite ItemLocked;
    public int MyIndex;
    public int MyPrice;
    public bool isUnlocked;
    public bool isRandom;
    #endregion

    #region PrivateVariables
    AudioSource mySource;
    #endregion
    #region UnityScripts

    void Start()
    {
        mySource = GetComponent<AudioSource>();
        // Added in Start, so the listener is registered once for the component's lifetime rather
        // than on every enable.
        GetComponent<Button>().onClick.AddListener(OnSelection);
    }

    void OnEnable()
    {
        PerksPanel.DisplayText.text = string.Empty;
        SetState();
    }
    #endregion

    #region CustomScripts

    void SetState()
    {
        if (MyIndex == PreferenceManager.GetPerksState)
        {
            SetThisUnlocked();
        }
        else
        {
            Item.sprite = ItemLocked;
            DisplayBg.sprite = LockedSprite;
            isUnlocked = false;
            ItemSelection.enabled = false;
        }
    }

    public void OnSelection()
    {
        // PerksPanelHandler sets this value to 1 after any purchase, so the branch below,
        // including the buy button, is reachable only while it is 0.
        if (PreferenceManager.CanPurchasePerk == 0)
        {
            PerksPanel.OnSelection(MyIndex);
            PerksPanel.DirectBuyButtonText.text = MyPrice.ToString();
            PerksPanel.DirectBuyButton.SetActive(false);
            if (!isRandom)
            {
                if (isUnlocked)
                {
                    SetThisAsCurrent();
                }
                else
                {
                    PerksPanel.DirectBuyButton.SetActive(true);
                    ItemSelection.enabled = true;
                }
                PerksPanel.CanPurchaseRandom = false;
            }
            else
            {
                ItemSelection.enabled = true;
                PerksPanel.CanPurchaseRandom = true;
                PerksPanel.DirectBuyButtonText.text = MyPrice.ToString();
                PerksPanel.DirectBuyButton.SetActive(true);
            }

        }
        else
        {
            PerksPanel.DisplayText.text = "YOU CAN UNLOCK ONLY ONE POWER UP AT A TIME.";
            // The hide is scheduled only when the text was hidden, so taps within the 5 seconds do
            // not extend it; the text disappears 5 seconds after the first tap.
            if (!PerksPanel.DisplayText.gameObject.activeInHierarchy)
            {
                PerksPanel.DisplayText.gameObject.SetActive(true);
                this.Invoke("DactivateText", 5.0f);
            }
            ReferenceManager.instance.audioHandler.PlaySoundEffect(mySource, PerksPanel.NotEnoughCoinsSfx);
        }
    }

    void DactivateText()
    {
        PerksPanel.DisplayText.gameObject.SetActive(false);
    }

    public void SetThisAsCurrent()
    {
        DisplayBg.sprite = CurrentActiveSprite;
        // Passes the stored perk state rather than MyIndex. The two match for any tile SetState
        // marked unlocked, and the purchase paths save the state before calling this.
        GameManager.instance.SetGameMode(PreferenceManager.GetPerksState);
    }
    public void SetThisUnlocked()
    {
        DisplayBg.sprite = UnlockedSprite;
        Item.sprite = ItemUnlocked;
        isUnlocked = true;
    }
    #endregion

}
