/*
 * Shows a daily reward button with a countdown. The last claim time is stored as a DateTime binary
 * string, and RewardCheck compares it with now to mark the reward ready or start the timer.
 * FixedUpdate re-runs that check every fixed step and redraws the countdown text. Claiming stores
 * a new time, credits coins and resets the reward widget on the other screen, so both widgets
 * count down together.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class DailyRewardManager : MonoBehaviour
{
    public GameObject Glow;
    public Text timerText;
    public bool isTimerRunning;
    public bool IsRewardReady;
    public ScaleRepeate scaleAnimation;
    public bool isMainMenu;

    float hours;
    float minutes;
    float seconds;
    float timeLeft;
    int remainingMinutes;
    TimeSpan difference;

    private void OnEnable()
    {
        // Before the first claim the reward is ready and no stored time is read.
        if (isFirstTime == 1)
        {
            IsRewardReady = true;
            setRewardReady();
        }
        else
        {
            Glow.SetActive(false);
            RewardCheck();
        }
    }

    void FixedUpdate()
    {
        if (isTimerRunning)
        {
            RewardCheck();
            // Both operands are integers, so the hours are whole hours. The minute that is running
            // is shown in the seconds, so 125 min with 10 s gone shows as 2:04:50.
            int shownMinutes = difference.Seconds > 0 ? remainingMinutes - 1 : remainingMinutes;
            hours = shownMinutes / 60;
            minutes = shownMinutes % 60;
            seconds = (60 - difference.Seconds) % 60;

            // Checked again because RewardCheck may have just stopped the timer, and the text must
            // keep showing Ready.
            if (isTimerRunning)
            {
                timerText.text = string.Format("{0:0}:{1:00}:{2:00}", hours, minutes, seconds);
            }
        }
    }

    public void RewardCheck()
    {
        string storedTime = PreferenceManager.getRewardTime;
        long storedBinary = System.Convert.ToInt64(storedTime);
        System.DateTime lastClaimTime = System.DateTime.FromBinary(storedBinary);
        System.DateTime now = System.DateTime.Now;
        difference = now.Subtract(lastClaimTime);
        // Whole minutes elapsed are subtracted from the reward period. The reward is also ready
        // once a full day has passed, whatever the period.
        remainingMinutes = Constants.totalMinutesForReward - ((int)difference.TotalMinutes);

        if (remainingMinutes <= 0 || difference.Days > 0)
        {
            setRewardReady();
            isTimerRunning = false;
        }
        else if (remainingMinutes > 0 && !isTimerRunning && !IsRewardReady)
        {
            isTimerRunning = true;
        }
    }

    public int isFirstTime
    {
        get
        {
            return PlayerPrefs.GetInt("sysStringFirst", 1);
        }
        set
        {
            PlayerPrefs.SetInt("sysStringFirst", value);
        }
    }

    void OnApplicationQuit()
    {
    }

    void setRewardReady()
    {
        IsRewardReady = true;
        timerText.text = "Ready";
        Glow.SetActive(true);
        scaleAnimation.playAnimation();
    }

    public void ClaimReward()
    {
        // After the first claim, readiness comes only from the stored claim time.
        if (isFirstTime == 1)
        {
            isFirstTime = 0;
        }

        if (IsRewardReady)
        {
            SetRewardClaimed();
            // A main-menu instance resets the loose-screen widget and the other way round, so the
            // two stay in step.
            if (isMainMenu)
            {
                ReferenceManager.instance.uiManager.rewardLooseScreen.SetRewardClaimed();
            }
            else
            {
                ReferenceManager.instance.uiManager.rewardMainMenu.SetRewardClaimed();
            }

            // Stored as local time in DateTime binary form, which is the format RewardCheck
            // parses.
            string nowBinary = System.DateTime.Now.ToBinary().ToString();
            PreferenceManager.getRewardTime = nowBinary;
            ReferenceManager.instance.uiManager.ActivatePanel("Reward");
            ReferenceManager.instance.uiManager.PanelsRerefences["Reward"].GetComponent<RewardScreen>().CoinsPlaceHolder.text = "+" + Constants.CurrencyForDailyReward;
            ReferenceManager.instance.currencyManager.AddToCurrency(Constants.CurrencyForDailyReward);
            Glow.SetActive(false);
        }
    }

    public void SetRewardClaimed()
    {
        IsRewardReady = false;
        // The running timer lets the next FixedUpdate recompute the countdown from the newly
        // stored claim time.
        isTimerRunning = true;
        scaleAnimation.StopAnimation();
    }
}
