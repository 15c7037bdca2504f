/*
 * Grants the reward for each in-app purchase callback and confirms it with a native popup. OnIAP_1
 * adds lives, sets both saved ad-removal flags and disables the store's Remove Ad button. The
 * other callbacks add coins or lives through the shared managers.
 */
using UnityEngine;

public class IapCallBakManager : MonoBehaviour
{



    public void OnIAP_1()
    {
        ReferenceManager.instance.heartsManager.AddToHearts(Constants.NumberOfLivesRewardedOneRemoveAds);
        PreferenceManager.AdsRemoved = 1;
        PreferenceManager.AdsRemovedContinue = 1;
        ReferenceManager.instance.uiManager.PanelsRerefences["Store"].GetComponent<Store>().RemoveAdButton.interactable = false;

        ShowPopup("Remove Ads");
    }

    public void OnIAP_2()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CurrencyForIap_1);
        ShowPopup(Constants.CurrencyForIap_1 + " Coins");
    }

    public void OnIAP_3()
    {
        ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CurrencyForIap_2);
        ShowPopup(Constants.CurrencyForIap_2 + " Coins");
    }
    public void OnIAP_4()
    {
        ReferenceManager.instance.heartsManager.AddToHearts(Constants.LifeCounterForStore);
        ShowPopup(Constants.LifeCounterForStore + " Lives");
    }

    /// <summary>
    /// Builds an MNPopup with one OK action. Both the action and the dismiss listener only write a
    /// log line, so closing the popup triggers nothing further.
    /// </summary>
    private void ShowPopup(string purchasedItem)
    {

        MNPopup popup = new MNPopup("Purchase Successful ", "You have successfully bought " + purchasedItem);

        popup.AddAction("OK", () =>
        {
            Debug.Log("action 1 action callback");
        });




        popup.AddDismissListener(() =>
        {
            Debug.Log("dismiss listener");
        });



        popup.Show();
    }
}
