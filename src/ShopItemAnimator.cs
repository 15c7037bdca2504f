/*
 * Shows the unlock popup image: on enable it picks the sprite for the stored current head or body,
 * chosen by the flags Shop sets before activating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemAnimator : MonoBehaviour
{
    public Image BaseItemImage;
    public Sprite[] headItems;
    public Sprite[] bodyItems;
    public Sprite[] perkItems;
    public bool isHead;
    public bool isBody;
    public bool isPerk;

    private void OnEnable()
    {
        if (isHead)
        {
            BaseItemImage.sprite = headItems[PreferenceManager.GetCurrentHead];
        }
        else if (isBody)
        {
            BaseItemImage.sprite = bodyItems[PreferenceManager.GetCurrentBodyMesh];
        }
        else if (isPerk)
        {
        }
    }

    private void DeactivateObject()
    {
        this.gameObject.SetActive(false);
    }
}
