using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the mission list. The state comes from the stored value for MissionNumber: 0 locked,
/// 1 unlocked, 2 activated.
/// </summary>
public class MissionObject : MonoBehaviour
{
    public MissionsScript MissionHandler;
    public Image BaseImage;
    public Text DisplayText;
    public Text GemText;

    public int MissionNumber;
    public bool isUnlocked = false;
    public bool isLocked = false;
    public bool isActive = false;

    void OnEnable()
    {
        // The state is re-read on every enable, so the list reflects progress saved while it was
        // hidden.
        SetState();
    }

    public void SetState()
    {
        // Only MissionNumber 0–23 are handled. Any other number, or a stored value other than 0, 1
        // or 2, leaves the row as the prefab set it.
        if (MissionNumber == 0)
        {
            if (PreferenceManager.GetMissionOne == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionOne == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionOne == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 1)
        {
            if (PreferenceManager.GetMissionTwo == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwo == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwo == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 2)
        {
            if (PreferenceManager.GetMissionThree == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionThree == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionThree == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 3)
        {
            if (PreferenceManager.GetMissionFour == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionFour == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionFour == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 4)
        {
            if (PreferenceManager.GetMissionFive == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionFive == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionFive == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 5)
        {
            if (PreferenceManager.GetMissionSix == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionSix == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionSix == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 6)
        {
            if (PreferenceManager.GetMissionSeven == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionSeven == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionSeven == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 7)
        {
            if (PreferenceManager.GetMissionEight == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionEight == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionEight == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 8)
        {
            if (PreferenceManager.GetMissionNine == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionNine == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionNine == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 9)
        {
            if (PreferenceManager.GetMissionTen == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTen == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTen == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 10)
        {
            if (PreferenceManager.GetMissionEleven == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionEleven == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionEleven == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 11)
        {
            if (PreferenceManager.GetMissionTwelve == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwelve == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwelve == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 12)
        {
            if (PreferenceManager.GetMissionThirteen == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionThirteen == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionThirteen == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 13)
        {
            if (PreferenceManager.GetMissionFourteen == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionFourteen == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionFourteen == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 14)
        {
            if (PreferenceManager.GetMissionFifteen == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionFifteen == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionFifteen == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 15)
        {
            if (PreferenceManager.GetMissionSixteen == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionSixteen == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionSixteen == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 16)
        {
            if (PreferenceManager.GetMissionSeventeen == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionSeventeen == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionSeventeen == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 17)
        {
            if (PreferenceManager.GetMissionEighteen == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionEighteen == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionEighteen == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 18)
        {
            if (PreferenceManager.GetMissionNinteen == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionNinteen == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionNinteen == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 19)
        {
            if (PreferenceManager.GetMissionTwenty == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwenty == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwenty == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 20)
        {
            if (PreferenceManager.GetMissionTwentyOne == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwentyOne == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwentyOne == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 21)
        {
            if (PreferenceManager.GetMissionTwentyTwo == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwentyTwo == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwentyTwo == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 22)
        {
            if (PreferenceManager.GetMissionTwentyThree == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwentyThree == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwentyThree == 0)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 23)
        {
            if (PreferenceManager.GetMissionTwentyFour == 1)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwentyFour == 2)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwentyFour == 0)
            {
                SetLocked();
            }
        }

    }

    /// <summary>
    /// Completed state: shows the message and reward. Exactly one of the three flags is true after
    /// any setter.
    /// </summary>
    public void SetUnlocked()
    {
        isUnlocked = true;
        isActive = false;
        isLocked = false;
        BaseImage.sprite = MissionHandler.SucceeededSprite;
        // Messages is indexed by MissionNumber, so it needs at least MissionNumber+1 entries. Each
        // row shows the shared MissionReward rather than a per-message amount.
        DisplayText.text = MissionHandler.Messages[MissionNumber].Message.ToUpper();
        GemText.gameObject.SetActive(true);
        GemText.text = "+" + MissionHandler.MissionReward;
    }

    /// <summary>
    /// Current mission: same text as unlocked, but with the activated sprite.
    /// </summary>
    public void SetActivated()
    {
        isUnlocked = false;
        isActive = true;
        isLocked = false;
        BaseImage.sprite = MissionHandler.ActivatedSprite;
        DisplayText.text = MissionHandler.Messages[MissionNumber].Message.ToUpper();
        GemText.gameObject.SetActive(true);
        GemText.text = "+" + MissionHandler.MissionReward;
    }


    /// <summary>
    /// Locked rows hide both the text and the reward.
    /// </summary>
    public void SetLocked()
    {
        isUnlocked = false;
        isActive = false;
        isLocked = true;
        BaseImage.sprite = MissionHandler.BlockedSprite;
        DisplayText.text = string.Empty;
        GemText.gameObject.SetActive(false);
        GemText.text = string.Empty;
    }

}
