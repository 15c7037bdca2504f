/*
 * Runs the perks shop panel: it tracks the selected tile in currentIndex and buys perks either
 * directly or at random. A successful purchase deducts currency, sets CanPurchasePerk to 1, which
 * blocks further purchases here and in PerkItem, and stores the perk as both the perks state and
 * the current perk. It then makes that perk the game mode, raises the unlocked-perks count up to
 * 9, and plays the item animation with the perk's sprite. A failed purchase shows the supplied
 * not-enough message and plays its sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerksPanelHandler : MonoBehaviour 
{
	#region PublicVariables
    public Shop ShopParent;
    public ShopItemAnimator ItemTweener;
    public AudioClip ItemUnlockedSfx;
    public AudioClip NotEnoughCoinsSfx;
    public PerkItem[] Perks;
    public int currentIndex;
    public GameObject DirectBuyButton;
    public Text DirectBuyButtonText;
    public Text UnlockedItemsCounterText;
    public Text DisplayText;
    public Text RandomButtonText;
    public bool CanPurchase = false;
    public bool CanPurchaseRandom = false;
    #endregion

	#region CustomScripts
    /// <summary>
    /// Refreshes the random price label, then turns off the old tile's highlight before
    /// currentIndex changes. Reselecting the same tile returns early and leaves its highlight on.
    /// Callers enable the new tile's highlight themselves.
    /// </summary>
    public void OnSelection(int index)
    {
        RandomButtonText.text = Constants.RandomPerkValue.ToString();
        if (index == currentIndex)
            return;
        Perks[currentIndex].ItemSelection.enabled = false;
        currentIndex = index;
    }
    void OnEnable()
    {
        ShopParent.UnlockTextPlate.SetActive(false);
        checkTotalPerksUnlock();
    }
    void checkTotalPerksUnlock()
    {
      
    }

    /// <summary>
    /// Buys the selected tile when CanPurchaseRandom is false, or a random perk when the random
    /// tile was the last one clicked, since PerkItem.OnSelection sets that flag. The direct branch
    /// does not test CanPurchasePerk itself; PerkItem shows DirectBuyButton only while that value
    /// is 0.
    /// </summary>
    public void OnDirectBuy(GameObject notEnoughMessage)
    {
        if (!CanPurchaseRandom)
        {
            if (ReferenceManager.instance.currencyManager.GetCurrentCurrency() >= Perks[currentIndex].MyPrice)
            {
                Perks[currentIndex].SetThisUnlocked();
                ReferenceManager.instance.currencyManager.RemoveFromCurrency(Perks[currentIndex].MyPrice);
                PreferenceManager.CanPurchasePerk = 1;
                PreferenceManager.GetPerksState = Perks[currentIndex].MyIndex;
                PreferenceManager.GetCurrentPerk = Perks[currentIndex].MyIndex;
                // After the perk state is saved, which sets the game mode.
                Perks[currentIndex].SetThisAsCurrent();
                // Held at 9 at most: a count of 8 becomes 9, and a count of 9 stays 9.
                if (PreferenceManager.GetUnlockedPerks < 9)
                {
                    PreferenceManager.GetUnlockedPerks++;
                }
                ItemTweener.isHead = false;
                ItemTweener.isBody = false;
                ItemTweener.isPerk = true;
                ItemTweener.BaseItemImage.sprite = ItemTweener.perkItems[currentIndex];
                ItemTweener.gameObject.SetActive(true);
                DirectBuyButton.SetActive(false);
                ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ItemUnlockedSfx);
            }
            else
            {
                notEnoughMessage.SetActive(true);
				ReferenceManager.instance.audioHandler.OverrideModPitch(0, 1.0f);
                ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(NotEnoughCoinsSfx);
            }
        }
        else
        {
            if(PreferenceManager.CanPurchasePerk == 0)
            {
            // The int Random.Range excludes its upper bound, so with 10 tiles only indexes 0 to 8
            // can be drawn.
            int RandomPerkIndex = Random.Range(0, Perks.Length - 1);
                {
                    // Affordability is checked against the selected tile's MyPrice, while the
                    // charge below reads the MyPrice of Perks[Perks.Length - 1].
                    if (ReferenceManager.instance.currencyManager.GetCurrentCurrency() >= Perks[currentIndex].MyPrice)
                    {
                        if (PreferenceManager.GetUnlockedPerks < 9)
                        {
                            PreferenceManager.GetUnlockedPerks++;
                        }
                        // Turns off the clicked tile's highlight and points currentIndex at the
                        // drawn perk, so later panel actions refer to that perk.
                        OnSelection(RandomPerkIndex);
                        Perks[RandomPerkIndex].SetThisUnlocked();
                        ItemTweener.BaseItemImage.sprite = ItemTweener.perkItems[RandomPerkIndex];
                        ReferenceManager.instance.currencyManager.RemoveFromCurrency(Perks[Perks.Length - 1].MyPrice);
                        PreferenceManager.CanPurchasePerk = 1;
                        PreferenceManager.GetPerksState = Perks[RandomPerkIndex].MyIndex;
                        PreferenceManager.GetCurrentPerk = Perks[RandomPerkIndex].MyIndex;
                        Perks[RandomPerkIndex].SetThisAsCurrent();
                        ItemTweener.isHead = false;
                        ItemTweener.isBody = false;
                        ItemTweener.isPerk = true;
                        ItemTweener.gameObject.SetActive(true);
                        DirectBuyButton.SetActive(false);
                        ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ItemUnlockedSfx);
                    }
                    else
                    {
                        notEnoughMessage.SetActive(true);
						ReferenceManager.instance.audioHandler.OverrideModPitch(0, 1.0f);
                        ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(NotEnoughCoinsSfx);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Spends Constants.RandomPerkValue on a random perk. It does nothing while a purchase is
    /// pending. The last tile in Perks is the random tile itself, so it is left out of the draw.
    /// </summary>
    public void OnBuyRandom(GameObject notEnoughMessage)
    {
        if (PreferenceManager.CanPurchasePerk == 0)
        {
            int RandomPerkIndex = Random.Range(0, Perks.Length - 1);
            // Charges the fixed Constants.RandomPerkValue, the price OnSelection writes to
            // RandomButtonText, rather than any tile's MyPrice.
            if (ReferenceManager.instance.currencyManager.GetCurrentCurrency() >= Constants.RandomPerkValue)
            {
                if (PreferenceManager.GetUnlockedPerks < 9)
                {
                    PreferenceManager.GetUnlockedPerks++;
                }
                // Turns off the previously selected tile's highlight and moves currentIndex to the
                // drawn perk before it is unlocked and made current.
                OnSelection(RandomPerkIndex);
                Perks[RandomPerkIndex].SetThisUnlocked();
                ItemTweener.BaseItemImage.sprite = ItemTweener.perkItems[RandomPerkIndex];
                ReferenceManager.instance.currencyManager.RemoveFromCurrency(Constants.RandomPerkValue);
                PreferenceManager.CanPurchasePerk = 1;
                PreferenceManager.GetPerksState = Perks[RandomPerkIndex].MyIndex;
                PreferenceManager.GetCurrentPerk = Perks[RandomPerkIndex].MyIndex;
                Perks[RandomPerkIndex].SetThisAsCurrent();
                ItemTweener.isHead = false;
                ItemTweener.isBody = false;
                ItemTweener.isPerk = true;
                ItemTweener.gameObject.SetActive(true);
                DirectBuyButton.SetActive(false);
                ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ItemUnlockedSfx);
            }
            else
            {
                notEnoughMessage.SetActive(true);
				ReferenceManager.instance.audioHandler.OverrideModPitch(0, 1.0f);
                ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(NotEnoughCoinsSfx);
            }
 
                
        }
    }

    #endregion

}
