/*
 * Runs the item shop screen, where a snap scroller moves between head pages, a body page and a
 * perk page whose tile panels sit in PanelInList. Each scroll change calls ActivatePanelButtons,
 * which swaps titles, shows or hides the buy buttons and refreshes the unlocked counter for that
 * page. A purchase spends currency, unlocks a tile through ShopItem, equips it, reports to the
 * missions panel and shows the ShopItemAnimator popup with its head or body flags set.
 * currentStoreInFocus is the shared state that ties the buy handlers to the page last reported by
 * the scroller. GameManager head and body events keep the counter current while the shop is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Facebook.Unity;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Panels in scroll order; checkTotalHeadsUnlock treats all but the last two as head panels,
    /// and checkTotalMeshesUnlock reads the body tiles from the second to last.
    /// </summary>
    public List<ShopScrollPanel> PanelInList = new List<ShopScrollPanel>();
    public ShopItemAnimator ItemTweener;
    public ScrollRect ShopScroller;
    public AudioClip ItemUnlockedSfx;
    public ScrollSnap ItemScroller;
    public GameObject BuyRandomButton;
    public GameObject BuyRandomButttonPerk;
    public GameObject WatchVideoButton;
    public GameObject BuyCoinsButton;
    public Text totalUnlockedItemsText;
    /// <summary>
    /// Index into PanelInList that OnBuyRandom, OnDirectBuy and HasLockedTileInFocus act on; it is
    /// set only in ActivatePanelButtons.
    /// </summary>
    public int currentStoreInFocus;
    public UnityEngine.UI.Image shopTitleText;

    public GameObject headsTitle;
    public GameObject bodiesTitle;
    public GameObject PerksTitle;
    public GameObject UnlockTextPlate;
    public Text WatchAdButtonText;
    public Text BuyRandomButtonText;
    public Text BuyItemCoinsButtonText;

    public PerksPanelHandler PerksPanel;
    /// <summary>
    /// Shared by the head and body counters, each resetting it to zero before it counts.
    /// </summary>
    private int totalUnlockedItems;
    private int totalItems;
    private int totalBodies;
    public GameObject PerkDirectBuyButton;
    public GameObject PowerUpDescriptionText;

    private void Start()
    {
        // Sets up titles and buttons for the first page before any scroll event has fired.
        ActivatePanelButtons(0);


        // ActivatePanelButtons reads ItemScroller.CurrentIndex rather than panelIndex, so
        // panelIndex only sets currentStoreInFocus.
        ItemScroller.onPanelChanged.AddListener(delegate (int panelIndex)
        {
            ActivatePanelButtons(panelIndex);
        });

        checkRandomButtonState();
    }

    private void OnEnable()
    {
        BuyCoinsButton.SetActive(false);
        PerkDirectBuyButton.SetActive(false);
        // Refreshes the head counter each time the shop opens; the argument does not change the
        // count.
        checkTotalHeadsUnlock(1);
        WatchAdButtonText.text = Constants.CoinRewardForAds.ToString();
        BuyRandomButtonText.text = Constants.CoinPriceForRandomBuy.ToString();
        BuyItemCoinsButtonText.text = Constants.CoinPriceForDirectBuy.ToString();
        // Removed again in OnDisable, so the counter follows head and body changes only while the
        // shop is enabled.
        GameManager.OnHeadUpdated += checkTotalHeadsUnlock;
        GameManager.OnBodyMeshUpdated += checkTotalMeshesUnlock;
    }

    private void OnDisable()
    {
        GameManager.OnHeadUpdated -= checkTotalHeadsUnlock;
        GameManager.OnBodyMeshUpdated -= checkTotalMeshesUnlock;
        BuyCoinsButton.SetActive(false);
    }

    private void Update()
    {
        // Unity also reports the Android back key as Escape, so both close the shop.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButton();
        }
    }

    private void ActivatePanelButtons(int panelIndex)
    {
        currentStoreInFocus = panelIndex;
        // Pages 0 and 1 show heads, 2 the body panel and 3 perks; any other index changes only the
        // two buttons hidden at the end.
        if (ItemScroller.CurrentIndex == 0)
        {
            PowerUpDescriptionText.SetActive(false);
            headsTitle.SetActive(true);
            bodiesTitle.SetActive(false);
            PerksTitle.SetActive(false);
            BuyRandomButttonPerk.SetActive(false);
            // The three writes to BuyRandomButton run in order and the last wins: first from the
            // tiles' runtime flags, then from this panel's stored head states, and finally
            // checkTotalHeadsUnlock hides it when the count reaches 18.
            checkRandomButtonState();
            BuyRandomButton.SetActive(hasLockedTileInStore(currentStoreInFocus));
            WatchVideoButton.SetActive(true);
            PanelInList[1].watchAdButton.SetActive(false);
            UnlockTextPlate.SetActive(true);
            checkTotalHeadsUnlock(1);
        }
        else if (ItemScroller.CurrentIndex == 1)
        {
            PowerUpDescriptionText.SetActive(false);
            headsTitle.SetActive(true);
            bodiesTitle.SetActive(false);
            PerksTitle.SetActive(false);
            BuyRandomButttonPerk.SetActive(false);
            checkRandomButtonState();
            BuyRandomButton.SetActive(hasLockedTileInStore(currentStoreInFocus));
            WatchVideoButton.SetActive(true);
            UnlockTextPlate.SetActive(true);
            checkTotalHeadsUnlock(0);
            PanelInList[1].watchAdButton.SetActive(false);
        }
        else if (ItemScroller.CurrentIndex == 2)
        {
            PowerUpDescriptionText.SetActive(false);
            headsTitle.SetActive(false);
            bodiesTitle.SetActive(true);
            BuyRandomButttonPerk.SetActive(false);
            PerksTitle.SetActive(false);
            checkRandomButtonState();
            UnlockTextPlate.SetActive(true);
            WatchVideoButton.SetActive(true);
            PanelInList[1].watchAdButton.SetActive(false);
            // Hides the random buy button once every body tile is unlocked, after
            // checkRandomButtonState may have shown it.
            checkTotalMeshesUnlock(0);
        }
        else if (ItemScroller.CurrentIndex == 3)
        {
            headsTitle.SetActive(false);
            bodiesTitle.SetActive(false);
            PerksTitle.SetActive(true);
            PowerUpDescriptionText.SetActive(true);
            checkTotalPerksUnlock();
            // The perk page swaps the random buy button for the perk variant and hides the counter
            // plate.
            BuyRandomButttonPerk.SetActive(true);
            BuyRandomButton.SetActive(false);
            UnlockTextPlate.SetActive(false);
            WatchVideoButton.SetActive(true);
        }
        Debug.Log("" + (hasLockedTileInStore(currentStoreInFocus) + "unlocked"));
        // Direct buy buttons are hidden on every page change, so one shown for a tile selection
        // does not carry over to another page.
        BuyCoinsButton.SetActive(false);
        PerkDirectBuyButton.SetActive(false);
    }

    private void SetTileUnlocked(int panelIndex, int tileIndex)
    {
        // Changes only the state sprite; neither the stored unlock state nor the tile's isUnlocked
        // field is touched.
        PanelInList[panelIndex].Tiles[tileIndex].StateImage.sprite = PanelInList[panelIndex].Unlocked;
    }

    public void OnCoinsIcon()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }

    public void OnBackButton()
    {
        // When the LooseScreen panel is active, its timer flag, countdown sound, continue audio
        // and own AudioSource are resumed before the UI manager handles back.
        if (ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].activeInHierarchy)
        {
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().isTimeRunning = true;
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().contTimeSfx.UnPause();
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().continuePanel.UnPause();
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].gameObject.GetComponent<AudioSource>().UnPause();
        }

        // Hides the unlock popup so it does not stay up after the shop closes.
        ItemTweener.gameObject.SetActive(false);
        ReferenceManager.instance.uiManager.OnBackButton(this.gameObject);
    }

    public void OnBuyRandom(GameObject notEnoughMessage)
    {
        // Currency equal to the price is enough; otherwise only the passed message object is
        // shown.
        if (ReferenceManager.instance.currencyManager.GetCurrentCurrency() >= Constants.CoinPriceForRandomBuy)
        {
            // Random.Range with int arguments excludes the upper bound, so picks lie in 0 to
            // Tiles.Count - 1; the loop rerolls until it lands on a tile whose isUnlocked is not
            // 1.
            int randomTileIndex = Random.Range(0, PanelInList[currentStoreInFocus].Tiles.Count);

            while (PanelInList[currentStoreInFocus].Tiles[randomTileIndex].isUnlocked == 1)
            {
                randomTileIndex = Random.Range(0, PanelInList[currentStoreInFocus].Tiles.Count);
            }

            // The unlock is stored before SetThisAsCurrent equips the tile, and the charge follows
            // both.
            PanelInList[currentStoreInFocus].Tiles[randomTileIndex].unlockThisItem();
            PanelInList[currentStoreInFocus].Tiles[randomTileIndex].SetThisAsCurrent();
            ReferenceManager.instance.currencyManager.RemoveFromCurrency(Constants.CoinPriceForRandomBuy);
            ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ItemUnlockedSfx);
            MissionsScript _missionsScript = ReferenceManager.instance.uiManager.PanelsRerefences["Missions"].GetComponent<MissionsScript>();
            // Non color mesh tiles report to the missions panel as heads (true), color mesh tiles
            // as bodies (false); the animator flags pick the sprite array the popup shows.
            if (!PanelInList[currentStoreInFocus].Tiles[randomTileIndex].IsColorMesh)
            {
                _missionsScript.OnItem.Invoke(true);
                ItemTweener.isHead = true;
                ItemTweener.isBody = false;
                ItemTweener.isPerk = false;
            }
            else if (PanelInList[currentStoreInFocus].Tiles[randomTileIndex].IsColorMesh)
            {
                _missionsScript.OnItem.Invoke(false);
                ItemTweener.isBody = true;
                ItemTweener.isHead = false;
                ItemTweener.isPerk = false;
            }
            // Enabling the popup runs ShopItemAnimator.OnEnable, which reads the flags set just
            // above.
            ItemTweener.gameObject.SetActive(true);
            BuyCoinsButton.SetActive(false);
            // Hides the random buy button if this purchase unlocked the last locked tile of the
            // panel.
            checkRandomButtonState();
        }
        else
        {
            notEnoughMessage.SetActive(true);
        }
    }

    public void OnDirectBuy(GameObject notEnoughMessage)
    {
        if (ReferenceManager.instance.currencyManager.GetCurrentCurrency() >= Constants.CoinPriceForDirectBuy)
        {
            // Buys the tile the panel last recorded as selected through
            // ShopScrollPanel.OnSelection, not a random one.
            PanelInList[currentStoreInFocus].Tiles[PanelInList[currentStoreInFocus].currentIndex].unlockThisItem();
            PanelInList[currentStoreInFocus].Tiles[PanelInList[currentStoreInFocus].currentIndex].SetThisAsCurrent();
            ReferenceManager.instance.currencyManager.RemoveFromCurrency(Constants.CoinPriceForDirectBuy);
            ReferenceManager.instance.audioHandler.PlaySingleSoundEffect(ItemUnlockedSfx);
            MissionsScript _missionsScript = ReferenceManager.instance.uiManager.PanelsRerefences["Missions"].GetComponent<MissionsScript>();
            // Pages 0 and 1 count as heads; a tile marked isBody then overrides the flags in the
            // next check. If neither holds, the animator keeps the flags from its previous use.
            if (currentStoreInFocus == 0 || currentStoreInFocus == 1)
            {
                Debug.Log("inside head");
                _missionsScript.OnItem.Invoke(true);
                ItemTweener.isHead = true;
                ItemTweener.isBody = false;
                ItemTweener.isPerk = false;
            }
            if (PanelInList[currentStoreInFocus].Tiles[PanelInList[currentStoreInFocus].currentIndex].isBody)
            {
                _missionsScript.OnItem.Invoke(false);
                ItemTweener.isBody = true;
                ItemTweener.isHead = false;
                ItemTweener.isPerk = false;
            }
            ItemTweener.gameObject.SetActive(true);
            BuyCoinsButton.SetActive(false);
            checkRandomButtonState();
        }
        else
        {
            notEnoughMessage.SetActive(true);
        }
    }

    public void OnWatchAdForCoins()
    {
        // The rewarded placement is shared with other screens, so its listeners are cleared first
        // and only this handler receives the reward.
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners();
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.AddListener(OnAdWatchedForCoins);
        ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial(Constants.adRewardedVideoPlacementIndex);
    }

    public void OnAdWatchedForCoins()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CoinRewardForAds);
        // The reward panel text is set before that panel is activated, showing the amount with a
        // plus sign.
        ReferenceManager.instance.uiManager.PanelsRerefences["Reward"].GetComponent<RewardScreen>().CoinsPlaceHolder.text = "+" + Constants.CoinRewardForAds;
        ReferenceManager.instance.uiManager.ActivatePanel("Reward");
    }

    /// <summary>
    /// Counts stored head unlocks over every panel except the last two and shows them against a
    /// fixed total of 18, so 7 unlocked reads "7/18".
    /// </summary>
    private void checkTotalHeadsUnlock(int index)
    {
        totalUnlockedItems = 0;
        totalItems = 18;
        for (int i = 0; i < PanelInList.Count - 2; i++)
        {
            for (int j = 0; j < PanelInList[i].Tiles.Count; j++)
            {
                // currentItemString is set to panel name plus tile index just before each state
                // read, the same key ShopItem sets when it writes the state.
                GameManager.instance.currentItemString = PanelInList[i].name + PanelInList[i].Tiles[j].myIndex.ToString();
                if (PreferenceManager.GetHeadState == 1)
                {
                    totalUnlockedItems++;
                }
            }
        }
        // Only hides the random buy button at 18; nothing here shows it again.
        if(totalUnlockedItems == totalItems)
        {
            BuyRandomButton.SetActive(false);
        }
        totalUnlockedItemsText.text = totalUnlockedItems + "/" + totalItems;
        UnlockTextPlate.SetActive(true);
    }

    /// <summary>
    /// Same count for the body panel at PanelInList.Count - 2, with the total taken from its tile
    /// count instead of a fixed number.
    /// </summary>
    private void checkTotalMeshesUnlock(int index) 
    {
        totalUnlockedItems = 0;
        totalBodies = 0;
        for (int i = 0; i < PanelInList[PanelInList.Count - 2].Tiles.Count; i++)
        {
            totalBodies++;
            GameManager.instance.currentItemString = PanelInList[PanelInList.Count - 2].name + PanelInList[PanelInList.Count - 2].Tiles[i].myIndex.ToString();

            if (PreferenceManager.GetBodyMeshState == 1)
            {
                totalUnlockedItems++;
            }
        }
        totalUnlockedItemsText.text = totalUnlockedItems + "/" + totalBodies;
        if (totalUnlockedItems == totalBodies)
        {
            BuyRandomButton.SetActive(false);
        }
        UnlockTextPlate.SetActive(true);
    }

    private void checkTotalPerksUnlock()
    {
        UnlockTextPlate.SetActive(false);
    }

    /// <summary>
    /// Sets the random buy button from the in-memory isUnlocked flags of the tiles on the page in
    /// focus.
    /// </summary>
    private void checkRandomButtonState()
    {
        var hasLockedTile = HasLockedTileInFocus();
        Debug.Log("" + hasLockedTile + "state");
        BuyRandomButton.SetActive(hasLockedTile);
    }

    /// <summary>
    /// Returns true when any tile in the given panel has a stored head state of 0, scanning every
    /// tile without stopping early.
    /// </summary>
    private bool hasLockedTileInStore(int index)
    {
        bool hasLockedTile = false;
        for (int i = 0; i < PanelInList[index].Tiles.Count; i++)
        {
            GameManager.instance.currentItemString = PanelInList[index].name + PanelInList[index].Tiles[i].myIndex.ToString();

            if (PreferenceManager.GetHeadState == 0)
            {
                hasLockedTile = true;
            }
        }

        return hasLockedTile;
    }

    /// <summary>
    /// Unlike hasLockedTileInStore, checks the tiles' runtime isUnlocked field rather than stored
    /// state, for currentStoreInFocus.
    /// </summary>
    private bool HasLockedTileInFocus()
    {
        bool hasLockedTile = false;
        for (int i = 0; i < PanelInList[currentStoreInFocus].Tiles.Count; i++)
        {
            if (PanelInList[currentStoreInFocus].Tiles[i].isUnlocked == 0)
            {
                hasLockedTile = true;
            }
        }

        return hasLockedTile;
    }
}
