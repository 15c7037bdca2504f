/*
 * Drives one shop tile for a head or body item, or does nothing for perk tiles. On start and
 * enable it reads its stored unlock state and paints locked, unlocked or equipped sprites; a click
 * shows the matching buy or watch-ad button, and unlocking or equipping writes through
 * PreferenceManager and GameManager. A tile's global id is myIndex plus its panel's previousCount,
 * the number GameManager events pass, so a tile drops its equipped highlight when another id is
 * chosen.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ShopItem : MonoBehaviour
{
    public ShopScrollPanel shopPanel;
    public Image StateImage;
    public Image TileImage;
    public Image ItemImage;
    public int myIndex;
    public bool isWatchToUnlock;
    public bool IsColorMesh;
    public bool isPerk;

    [Header("Runtime")]
    public int isUnlocked;
    /// <summary>
    /// True while this tile shows the equipped highlight; cleared when a change event names another
    /// id.
    /// </summary>
    public bool isCurrent;

    [ConditionalHide("isWatchToUnlock", true)]
    public int AdLeftToWatch;
    [ConditionalHide("isWatchToUnlock", true)]
    public int AdPrice = 3;

    public bool isHead;
    public bool isBody;

    private void Start()
    {
        // Perk tiles get no click handler, no state painting and no event subscriptions.
        if (!isPerk)
        {
            GetComponent<Button>().onClick.AddListener(OnSelection);
            TileImage.enabled = false;
            SetStates();
        }
    }

    private void OnEnable()
    {
        if (!isPerk)
        {
            // Removed in OnDisable, so only enabled tiles react to equip changes.
            GameManager.OnHeadUpdated += OnShurikenChanged;
            GameManager.OnBodyMeshUpdated += OnBodyMeshChanged;
            SetStates();
        }

    }

    private void OnDisable()
    {
        if (!isPerk)
        {
            GameManager.OnHeadUpdated -= OnShurikenChanged;
            GameManager.OnBodyMeshUpdated -= OnBodyMeshChanged;
        }
    }

    private void OnShurikenChanged(int index)
    {
        if (IsColorMesh)
            return;

        // With previousCount 9, tile 2 has id 11; an event with 11 leaves it alone, and any other
        // id clears its highlight if it was current.
        if (index != myIndex + shopPanel.previousCount)
        {
            if (isCurrent)
            {
                StateImage.sprite = shopPanel.Unlocked;
                TileImage.enabled = false;
                isCurrent = false;
            }
        }
    }

    private void OnBodyMeshChanged(int index)
    {
        if (!IsColorMesh)
            return;

        if (index != myIndex + shopPanel.previousCount)
        {
            if (isCurrent)
            {
                StateImage.sprite = shopPanel.Unlocked;
                TileImage.enabled = false;
                isCurrent = false;
            }
        }
    }

    private void SetStates()
    {
        // The item with global id 0 is unlocked here every time, so it always starts owned.
        if (myIndex + shopPanel.previousCount == 0)
        {
            unlockThisItem();
        }

        if (IsColorMesh)
        {
            // The key is set before reading so the state returned belongs to this tile.
            GameManager.instance.currentItemString = shopPanel.name + myIndex.ToString();
            isUnlocked = PreferenceManager.GetBodyMeshState;
        }
        else
        {
            GameManager.instance.currentItemString = shopPanel.name + myIndex.ToString();
            isUnlocked = PreferenceManager.GetHeadState;
        }

        // Values other than 0 or 1 leave the images unchanged.
        if (isUnlocked == 0)
        {
            StateImage.sprite = shopPanel.Locked;
            ItemImage.color = shopPanel.lockedColor;
            this.TileImage.enabled = false;
        }
        else if (isUnlocked == 1)
        {
            StateImage.sprite = shopPanel.Unlocked;
            ItemImage.color = shopPanel.UnlockedColor;

            if (IsColorMesh)
            {
                // Only the unlocked tile whose global id matches the equipped one gets the
                // selection highlight.
                if (myIndex + shopPanel.previousCount == GameManager.instance.currentBodyMesh)
                {
                    TileImage.sprite = shopPanel.UnlockSelectionSprite;
                    TileImage.enabled = true;
                    isCurrent = true;
                }
            }
            else
            {
                if (myIndex + shopPanel.previousCount == GameManager.instance.currentShuriken)
                {
                    TileImage.sprite = shopPanel.UnlockSelectionSprite;
                    TileImage.enabled = true;
                    isCurrent = true;
                }
            }
        }
    }

    public void OnSelection()
    {
        // Lets the panel clear the previous tile's highlight and record this tile as its
        // currentIndex first.
        shopPanel.OnSelection(myIndex);
        shopPanel.directBuyButton.SetActive(false);
        if (isWatchToUnlock && (isUnlocked == 0))
        {
            GameManager.instance.currentItemString = shopPanel.name + myIndex.ToString();
            // For example, AdPrice 3 with one stored view leaves 2, shown as "= 2".
            AdLeftToWatch = AdPrice - PreferenceManager.GetShurikenAdCount;
            shopPanel.watchAdButton.transform.GetComponentInChildren<Text>().text = "= " + AdLeftToWatch.ToString();
            shopPanel.watchAdButton.SetActive(true);
        }
        else if (!isWatchToUnlock && (isUnlocked == 0))
        {
            shopPanel.directBuyButton.SetActive(true);
        }

        // Unlocked tiles are equipped at once; locked ones only get the lock selection frame.
        if (isUnlocked == 1)
        {
            SetThisAsCurrent();
        }
        else
        {
            TileImage.sprite = shopPanel.LockSelectionSprite;
            TileImage.enabled = true;
        }
    }

    /// <summary>
    /// Writes the stored unlock, updates the runtime flag and repaints the tile; it does not equip
    /// the item.
    /// </summary>
    public void unlockThisItem()
    {
        GameManager.instance.currentItemString = shopPanel.name + myIndex.ToString();
        if (!IsColorMesh)
        {
            PreferenceManager.GetHeadState = 1;
        }
        else
        {
            PreferenceManager.GetBodyMeshState = 1;
        }
        isUnlocked = 1;
        TileImage.enabled = false;
        StateImage.sprite = shopPanel.Unlocked;
        ItemImage.color = shopPanel.UnlockedColor;
    }

    public void SetThisAsCurrent()
    {
        TileImage.sprite = shopPanel.UnlockSelectionSprite;
        TileImage.enabled = true;

        // Heads and bodies are both set by global id.
        if (!IsColorMesh)
        {
            GameManager.instance.SetNewShuriken(myIndex + shopPanel.previousCount);
            // Mission checks run after the new head is set, passing the target count of 3, 9 or 18
            // for the mission in progress.
            MissionsScript _missionsScript = ReferenceManager.instance.uiManager.PanelsRerefences["Missions"].GetComponent<MissionsScript>();
            if (PreferenceManager.GetCurrentMission == Constants.UnlockThreeHeads)
            {
                _missionsScript.CheckUnlockHeadsStatus(3, Constants.UnlockThreeHeads);
            }

            if (PreferenceManager.GetCurrentMission == Constants.UnlockNineHeads)
            {
                _missionsScript.CheckUnlockHeadsStatus(9, Constants.UnlockNineHeads);
            }

            if (PreferenceManager.GetCurrentMission == Constants.UnlockEighteenHeads)
            {
                _missionsScript.CheckUnlockHeadsStatus(18, Constants.UnlockEighteenHeads);
            }
        }
        else if (IsColorMesh)
        {
            // For bodies the mission checks run before SetNewBodyMesh.
            MissionsScript _missionsScript = ReferenceManager.instance.uiManager.PanelsRerefences["Missions"].GetComponent<MissionsScript>();
            if (PreferenceManager.GetCurrentMission == Constants.UnlockThreeBodies)
            {
                _missionsScript.CheckUnlockBodiesStatus(3, Constants.UnlockThreeBodies);
            }

            if (PreferenceManager.GetCurrentMission == Constants.UnlockSixBodies)
            {
                _missionsScript.CheckUnlockBodiesStatus(6, Constants.UnlockSixBodies);
            }

            if (PreferenceManager.GetCurrentMission == Constants.UnlockNineBodies)
            {
                _missionsScript.CheckUnlockBodiesStatus(9, Constants.UnlockNineBodies);
            }

        GameManager.instance.SetNewBodyMesh(myIndex + shopPanel.previousCount);
        }
        isCurrent = true;
    }

    public void OnAdWatchedForShuriken()
    {
        GameManager.instance.currentItemString = shopPanel.name + myIndex.ToString();
        // Counts one more view and recomputes the remainder; at zero or below the item is
        // unlocked, equipped and the watch button hidden.
        PreferenceManager.GetShurikenAdCount++;
        AdLeftToWatch = AdPrice - PreferenceManager.GetShurikenAdCount;
        shopPanel.watchAdButton.transform.GetComponentInChildren<Text>().text = "= " + AdLeftToWatch.ToString();
        if (AdLeftToWatch <= 0)
        {
            unlockThisItem();
            SetThisAsCurrent();
            shopPanel.watchAdButton.SetActive(false);
        }
    }
}
