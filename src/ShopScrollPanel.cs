/*
 * Holds one shop page's tiles, sprites and buttons, tracks which tile is selected and routes a
 * rewarded ad to that tile.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ShopScrollPanel : MonoBehaviour
{
    public Sprite Locked;
    public Sprite Unlocked;
    public Sprite UnlockSelectionSprite;
    public Sprite LockSelectionSprite;
    public Color lockedColor;
    public Color UnlockedColor;
    public GameObject watchAdButton;
    public GameObject directBuyButton;
    /// <summary>
    /// Offset added to a tile's myIndex to give its global item id.
    /// </summary>
    public int previousCount;
    public int currentIndex;
    private bool isTileSelected;
    private bool isUnlocked;
    public List<ShopItem> Tiles = new List<ShopItem>();

    public void OnSelection(int index)
    {
        // Reselecting the same tile keeps its highlight; otherwise the old tile's frame is hidden.
        if (index == currentIndex)
            return;

        Tiles[currentIndex].TileImage.enabled = false;
        currentIndex = index;
    }

    public void WatchAdForShuriken()
    {
        // The listener is bound to the tile selected at call time, and clearing first leaves it as
        // the only receiver.
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners();
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.AddListener(Tiles[currentIndex].OnAdWatchedForShuriken);
        ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial(Constants.adRewardedVideoPlacementIndex);
    }
}
