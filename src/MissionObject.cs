/*
 * Shows one mission slot in one of three looks, chosen from the stored state of the mission its
 * MissionNumber points to. Each enable calls SetState, which maps MissionNumber 0 to 23 onto the
 * matching per-mission PreferenceManager value and compares it with Constants.Unlocked, Activated
 * and Locked. The matching setter sets exactly one of the three flags, swaps BaseImage to a sprite
 * held by MissionHandler, and fills or clears the text. The message comes from
 * MissionHandler.Messages at the same index, so that list must reach MissionNumber for the
 * unlocked and activated looks.
 */
using UnityEngine;
using UnityEngine.UI;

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
        SetState();
    }

    /// <summary>
    /// If MissionNumber is outside 0 to 23, or the stored value matches none of the three
    /// constants, nothing changes, and the flags and visuals keep what they held before. Each
    /// branch checks Unlocked first, then Activated, then Locked.
    /// </summary>
    public void SetState()
    {
        // Mission indices start at zero while the preference names count from one, so index 0
        // reads GetMissionOne.
        if (MissionNumber == 0)
        {
            if (PreferenceManager.GetMissionOne == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionOne == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionOne == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 1)
        {
            // Index 1 reads GetMissionTwo. A stored Unlocked there gives SucceeededSprite and the
            // uppercased Messages[1] text.
            if (PreferenceManager.GetMissionTwo == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwo == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwo == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 2)
        {
            // Index 2 reads GetMissionThree. A stored Locked there blanks the message and hides
            // GemText.
            if (PreferenceManager.GetMissionThree == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionThree == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionThree == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 3)
        {
            // Index 3 reads GetMissionFour. A stored Activated shows ActivatedSprite with
            // Messages[3].
            if (PreferenceManager.GetMissionFour == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionFour == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionFour == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 4)
        {
            // Index 4 reads GetMissionFive, with the same three-way comparison.
            if (PreferenceManager.GetMissionFive == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionFive == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionFive == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 5)
        {
            // Index 5 reads GetMissionSix; a value matching no constant leaves the slot as it was.
            if (PreferenceManager.GetMissionSix == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionSix == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionSix == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 6)
        {
            // Index 6 reads GetMissionSeven, and its message comes from Messages[6].
            if (PreferenceManager.GetMissionSeven == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionSeven == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionSeven == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 7)
        {
            // Index 7 reads GetMissionEight. A stored Activated gives ActivatedSprite and
            // Messages[7].
            if (PreferenceManager.GetMissionEight == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionEight == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionEight == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 8)
        {
            // Index 8 reads GetMissionNine.
            if (PreferenceManager.GetMissionNine == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionNine == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionNine == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 9)
        {
            // Index 9 reads GetMissionTen. A stored Unlocked shows the completed sprite and
            // reward.
            if (PreferenceManager.GetMissionTen == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTen == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTen == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 10)
        {
            // Index 10 reads GetMissionEleven.
            if (PreferenceManager.GetMissionEleven == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionEleven == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionEleven == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 11)
        {
            // Index 11 reads GetMissionTwelve; a Locked value hides the reward text.
            if (PreferenceManager.GetMissionTwelve == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwelve == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwelve == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 12)
        {
            // Index 12 reads GetMissionThirteen.
            if (PreferenceManager.GetMissionThirteen == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionThirteen == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionThirteen == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 13)
        {
            // Index 13 reads GetMissionFourteen, with the message taken from Messages[13].
            if (PreferenceManager.GetMissionFourteen == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionFourteen == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionFourteen == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 14)
        {
            // Index 14 reads GetMissionFifteen.
            if (PreferenceManager.GetMissionFifteen == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionFifteen == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionFifteen == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 15)
        {
            // Index 15 reads GetMissionSixteen.
            if (PreferenceManager.GetMissionSixteen == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionSixteen == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionSixteen == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 16)
        {
            // Index 16 reads GetMissionSeventeen.
            if (PreferenceManager.GetMissionSeventeen == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionSeventeen == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionSeventeen == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 17)
        {
            // Index 17 reads GetMissionEighteen.
            if (PreferenceManager.GetMissionEighteen == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionEighteen == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionEighteen == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 18)
        {
            // Index 18 reads GetMissionNinteen, the property name as it stands.
            if (PreferenceManager.GetMissionNinteen == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionNinteen == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionNinteen == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 19)
        {
            // Index 19 reads GetMissionTwenty.
            if (PreferenceManager.GetMissionTwenty == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwenty == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwenty == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 20)
        {
            // Index 20 reads GetMissionTwentyOne.
            if (PreferenceManager.GetMissionTwentyOne == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwentyOne == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwentyOne == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 21)
        {
            // Index 21 reads GetMissionTwentyTwo.
            if (PreferenceManager.GetMissionTwentyTwo == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwentyTwo == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwentyTwo == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 22)
        {
            // Index 22 reads GetMissionTwentyThree.
            if (PreferenceManager.GetMissionTwentyThree == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwentyThree == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwentyThree == Constants.Locked)
            {
                SetLocked();
            }
        }
        else if (MissionNumber == 23)
        {
            // Index 23 reads GetMissionTwentyFour. This is the last mapped index, so 24 or higher
            // falls through every branch.
            if (PreferenceManager.GetMissionTwentyFour == Constants.Unlocked)
            {
                SetUnlocked();
            }
            else if (PreferenceManager.GetMissionTwentyFour == Constants.Activated)
            {
                SetActivated();
            }
            else if (PreferenceManager.GetMissionTwentyFour == Constants.Locked)
            {
                SetLocked();
            }
        }

    }

    /// <summary>
    /// Completed look: only isUnlocked is set, BaseImage shows SucceeededSprite, and the message is
    /// uppercased. The reward is MissionHandler.MissionReward, one value shared by every slot; a
    /// reward of 10 shows "+10".
    /// </summary>
    public void SetUnlocked()
    {
        isUnlocked = true;
        isActive = false;
        isLocked = false;
        BaseImage.sprite = MissionHandler.SucceeededSprite;
        DisplayText.text = MissionHandler.Messages[MissionNumber].Message.ToUpper();
        // An earlier SetLocked may have hidden GemText, so it is switched back on before its text
        // is set.
        GemText.gameObject.SetActive(true);
        GemText.text = "+" + MissionHandler.MissionReward;
    }

    /// <summary>
    /// Differs from SetUnlocked only in which flag is set and in using ActivatedSprite; the text
    /// and reward are filled the same way.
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
    /// Locked look: both texts are emptied and GemText is hidden. Messages is not read, so this
    /// look works for any MissionNumber.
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
