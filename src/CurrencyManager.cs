/*
 * Keeps the coin balance in PreferenceManager and raises the static OnCurrencyUpdated event with
 * the new balance after each change. Adding coins also raises the lifetime collected total.
 * Removing coins lowers only the spendable balance.
 */
using UnityEngine;

public class CurrencyManager : MonoBehaviour
{
    public delegate void CurrencyAction(int n);
    public static event CurrencyAction OnCurrencyUpdated;

    public int currentCurrency;
    /// <summary>
    /// GameManager.DoubleYourCoins reads and doubles this value; this class never writes it.
    /// </summary>
    public int currencyInOneSession;

    public void AddToCurrency(int amount)
    {
        PreferenceManager.GetTotalCoinsCollected += amount;
        PreferenceManager.GetCurrency += amount;
        currentCurrency = PreferenceManager.GetCurrency;

        if (OnCurrencyUpdated != null)
        {
            OnCurrencyUpdated(currentCurrency);
        }
    }

    public void RemoveFromCurrency(int amount)
    {
        PreferenceManager.GetCurrency -= amount;
        currentCurrency = PreferenceManager.GetCurrency;
        if (OnCurrencyUpdated != null)
        {
            OnCurrencyUpdated(currentCurrency);
        }
    }

    public int GetCurrentCurrency()
    {
        Debug.Log("Currency: " + PreferenceManager.GetCurrency);
        return PreferenceManager.GetCurrency;
    }

}
