/*
 * Tracks game missions whose states (Locked, Activated, Unlocked) are stored through
 * PreferenceManager, one property per mission index from 0 to 23, plus the index of the current
 * mission. Each completion check compares a progress value with a target. When it passes, the
 * mission is stored Unlocked, the MissionNotifier panel shows the mission's message with
 * MissionReward, and that reward is added to currency; all but two of the checks also activate the
 * next locked mission and make it current. OnEnable rechecks the current mission against the head
 * and body unlock targets. A shuffle, run directly or after a rewarded ad, relocks the current
 * mission, activates a random locked one and scrolls the list to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MissionsScript : MonoBehaviour
{
    /// <summary>
    /// Scroll view listing the missions. OnEnable resets it to the top, and a shuffle moves its
    /// content to the newly activated mission.
    /// </summary>
    public ScrollRect Scroller;
    public Sprite BlockedSprite;
    public Sprite ActivatedSprite;
    public Sprite SucceeededSprite;
    /// <summary>
    /// Indexed by mission number. ActivateNextLockedMission reads an entry's MissionNumber and then
    /// indexes this array with it, so each entry's MissionNumber is expected to equal its position.
    /// </summary>
    public MissionObject[] Missions;
    /// <summary>
    /// Indexed by mission number like Missions. The completion checks pass
    /// Messages[missionNumber].Message to the notifier, so there must be an entry for every mission
    /// that can complete.
    /// </summary>
    public DisplayMessages[] Messages;
    public OnItemUnlock OnItem = new OnItemUnlock();
    /// <summary>
    /// Copy of the stored current mission, taken at the end of OnEnable after the checks there may
    /// have moved it.
    /// </summary>
    public int CurrentMission;    
    /// <summary>
    /// Coins added to currency and shown in the notifier for each completed mission.
    /// </summary>
    public int MissionReward = 10;
    public Dictionary<string, MissionObject> UnlockedMissions = new Dictionary<string, MissionObject>();
    /// <summary>
    /// Scratch list filled by AddIfLocked during a shuffle, parallel to LockedMissionNumber: this
    /// one holds the objects and the other their indices. Both are cleared when a shuffle
    /// completes.
    /// </summary>
    public List<MissionObject> LockedMissions = new List<MissionObject>();
    private List<MissionObject> unlockedMission = new List<MissionObject>();
    private List<int> LockedMissionNumber = new List<int>();

    void Start()
    {

    }

    void OnEnable()
    {
        // A vertical normalized position of 1 is the top of a ScrollRect, so the list opens at its
        // first entries.
        Scroller.verticalNormalizedPosition = 1;            
        // Only the stored current mission is checked, and the ifs are separate rather than
        // chained. Each one reads the current mission again, so when a check passes and
        // ActivateNextLockedMission makes another mission current, a later if in the same pass can
        // check that new mission too.
        if (PreferenceManager.GetCurrentMission == Constants.UnlockThreeHeads)
        {
            Debug.Log("mission");
            CheckUnlockHeadsStatus(3, Constants.UnlockThreeHeads);
        }
        if (PreferenceManager.GetCurrentMission == Constants.UnlockNineHeads)
        {
            CheckUnlockHeadsStatus(9, Constants.UnlockNineHeads);
        }
        if (PreferenceManager.GetCurrentMission == Constants.UnlockEighteenHeads)
        {
            CheckUnlockHeadsStatus(18, Constants.UnlockEighteenHeads);
        }
        if (PreferenceManager.GetCurrentMission == Constants.UnlockThreeBodies)
        {
            CheckUnlockBodiesStatus(3, Constants.UnlockThreeBodies);
        }
        if (PreferenceManager.GetCurrentMission == Constants.UnlockSixBodies)
        {
            CheckUnlockBodiesStatus(6, Constants.UnlockSixBodies);
        }
        if (PreferenceManager.GetCurrentMission == Constants.UnlockNineBodies)
        {
            CheckUnlockBodiesStatus(9, Constants.UnlockNineBodies);
        }

        // Read after the checks so it reflects any mission they activated.
        CurrentMission = PreferenceManager.GetCurrentMission;

    } 

    void Update()
    {
        // On Android the back button arrives as KeyCode.Escape, so it runs the same OnBackButton
        // handler.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButton();
        }
    }
  
   

    /// <summary>
    /// Completes a mission when scoreCount reaches amount: 1200 against 1000 passes, and 999 does
    /// not. Nothing here reads the mission's stored state, so each passing call marks it Unlocked,
    /// moves the current mission and pays MissionReward again. The state is written before
    /// ActivateNextLockedMission, which starts its search after missionNumber.
    /// </summary>
    public void ReachDistanceStatus(int scoreCount,int amount, int missionNumber)
    {
        if (scoreCount >= amount) 
        {
            SetMissionsStatus(missionNumber, Constants.Unlocked);
            ActivateNextLockedMission(missionNumber);
            // The message is taken for the completed mission, not the new current one, and the
            // notifier's text is set before its panel is activated.
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].GetComponent<MissionNotifier>().TweenInNotifier(Messages[missionNumber].Message, MissionReward);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].SetActive(true);
            ReferenceManager.instance.currencyManager.AddToCurrency(MissionReward);

        }
    
    }

    /// <summary>
    /// Adds mission missionNumber to both scratch lists when its stored state is Locked, which
    /// keeps the lists parallel. A number outside 0 to 23 matches no branch and adds nothing.
    /// Calling it twice for the same locked mission adds it twice, so the lists must be cleared
    /// between shuffles.
    /// </summary>
    private void AddIfLocked(int missionNumber)
    {
        if (missionNumber == 0) 
        {
            if (PreferenceManager.GetMissionOne == Constants.Locked)
            {
                Debug.Log("rand" + missionNumber);
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if (missionNumber == 1)
        {
            if (PreferenceManager.GetMissionTwo == Constants.Locked)
            {
                Debug.Log("rand" + missionNumber);
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if (missionNumber == 2)
        {
            if (PreferenceManager.GetMissionThree == Constants.Locked)
            {
                Debug.Log("rand" + missionNumber);
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if (missionNumber == 3)
        {
            if (PreferenceManager.GetMissionFour == Constants.Locked)
            {
                Debug.Log("rand" + missionNumber);
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if (missionNumber == 4)
        {
            if (PreferenceManager.GetMissionFive == Constants.Locked)
            {
                Debug.Log("rand" + Missions[missionNumber].MissionNumber);
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if (missionNumber == 5)
        {
            if (PreferenceManager.GetMissionSix  == Constants.Locked)
            {
                Debug.Log("rand" + missionNumber);
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 6)
        {
            if (PreferenceManager.GetMissionSeven == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 7)
        {
            if (PreferenceManager.GetMissionEight == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 8)
        {
            if (PreferenceManager.GetMissionNine == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 9)
        {
            if (PreferenceManager.GetMissionTen == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if (missionNumber == 10)
        {
            if (PreferenceManager.GetMissionEleven == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if (missionNumber == 11)
        {
            if (PreferenceManager.GetMissionTwelve == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 12)
        {
            if (PreferenceManager.GetMissionThirteen == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 13)
        {
            if (PreferenceManager.GetMissionFourteen == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 14)
        {
            if (PreferenceManager.GetMissionFifteen == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 15)
        {
            if (PreferenceManager.GetMissionSixteen == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 16)
        {
            if (PreferenceManager.GetMissionSeventeen == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 17)
        {
            if (PreferenceManager.GetMissionEighteen == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 18)
        {
            if (PreferenceManager.GetMissionNinteen == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 19)
        {
            if (PreferenceManager.GetMissionTwenty == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 20)
        {
            if (PreferenceManager.GetMissionTwentyOne == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
        else if(missionNumber == 21)
        {
            if (PreferenceManager.GetMissionTwentyTwo == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
   
        else if(missionNumber == 22)
        {
            if (PreferenceManager.GetMissionTwentyThree == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
   
        else if(missionNumber == 23)
        {
            if (PreferenceManager.GetMissionTwentyFour == Constants.Locked)
            {
                LockedMissions.Add(Missions[missionNumber]);
                LockedMissionNumber.Add(missionNumber);
            }
        }
    }

    /// <summary>
    /// Writes state to the stored property for mission missionNumber, using the same 0 to 23
    /// mapping as AddIfLocked; any other number writes nothing.
    /// </summary>
    private void SetMissionsStatus(int missionNumber, int state)
    {
        if (missionNumber == 0)
        {
            PreferenceManager.GetMissionOne = state;
        }
        else if (missionNumber == 1)
        {
            PreferenceManager.GetMissionTwo = state;
        }
        else if (missionNumber == 2)
        {
            PreferenceManager.GetMissionThree = state;
        }
        else if (missionNumber == 3)
        {
            PreferenceManager.GetMissionFour = state;
        }
        else if (missionNumber == 4)
        {
            PreferenceManager.GetMissionFive = state;
        }
        else if (missionNumber == 5)
        {
            PreferenceManager.GetMissionSix = state;
        }
        else if(missionNumber == 6)
        {
            PreferenceManager.GetMissionSeven = state;
        }
        else if(missionNumber == 7)
        {
            PreferenceManager.GetMissionEight = state;
        }
        else if(missionNumber == 8)
        {
            PreferenceManager.GetMissionNine = state;
        }
        else if(missionNumber == 9)
        {
            PreferenceManager.GetMissionTen = state;
        }
        else if(missionNumber == 10)
        {
            PreferenceManager.GetMissionEleven = state;
        }
        else if(missionNumber == 11)
        {
            PreferenceManager.GetMissionTwelve = state;
        }
        else if(missionNumber == 12)
        {
            PreferenceManager.GetMissionThirteen = state;
        }
        else if(missionNumber == 13)
        {
            PreferenceManager.GetMissionFourteen = state;
        }
        else if(missionNumber == 14)
        {
            PreferenceManager.GetMissionFifteen = state;
        }
        else if(missionNumber == 15)
        {
            PreferenceManager.GetMissionSixteen = state;
        }
        else if(missionNumber == 16)
        {
            PreferenceManager.GetMissionSeventeen = state;
        }
        else if(missionNumber == 17)
        {
            PreferenceManager.GetMissionEighteen = state;
        }
        else if(missionNumber == 18)
        {
            PreferenceManager.GetMissionNinteen = state;
        }
        else if(missionNumber == 19)
        {
            PreferenceManager.GetMissionTwenty = state;
        }
        else if(missionNumber == 20)
        {
            PreferenceManager.GetMissionTwentyOne = state;
        }
        else if(missionNumber == 21)
        {
            PreferenceManager.GetMissionTwentyTwo = state;
        }
   
        else if(missionNumber == 22)
        {
            PreferenceManager.GetMissionTwentyThree = state;
        }
   
        else if(missionNumber == 23)
        {
            PreferenceManager.GetMissionTwentyFour = state;
        }

    }

    /// <summary>
    /// Starts at missionNumber + 1 and takes the first Missions entry whose isLocked flag is set;
    /// that flag belongs to the MissionObject, not to the stored state. The search does not wrap.
    /// After mission 5 completes with 6 not locked and 7 locked, mission 7 becomes current and
    /// Activated. If no later entry is locked, the current mission stays as it was.
    /// </summary>
    private void ActivateNextLockedMission(int missionNumber)
    {
        int nextMission = missionNumber + 1;
        for (int b = nextMission; b < Missions.Length; b++)
        {
            if (Missions[b].isLocked)
            {
               
                // The stored current mission is set first because the next two lines read it back
                // as the mission to activate.
                PreferenceManager.GetCurrentMission = Missions[b].MissionNumber;
               
                SetMissionsStatus(PreferenceManager.GetCurrentMission, Constants.Activated);
                Missions[PreferenceManager.GetCurrentMission].SetActivated();
                break;
            }
        }
    }
    /// <summary>
    /// Completes the mission once the stored games-played count reaches noOfTimes: 5 games against
    /// a target of 5 passes.
    /// </summary>
    public void PlayTimesStatus(int noOfTimes,int missionNumber)
    {
        if (PreferenceManager.GetGamePlayedCount >= noOfTimes)
        {
            SetMissionsStatus(missionNumber, Constants.Unlocked);
            ActivateNextLockedMission(missionNumber);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].GetComponent<MissionNotifier>().TweenInNotifier(Messages[missionNumber].Message, MissionReward);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].SetActive(true);
            ReferenceManager.instance.currencyManager.AddToCurrency(MissionReward);

        }
    }
    /// <summary>
    /// Compares with the currency manager's currencyInOneSession value rather than the total from
    /// GetCurrentCurrency.
    /// </summary>
    public void CollectCoinsStatus(int coins, int missionNumber)
    {
        if (ReferenceManager.instance.currencyManager.currencyInOneSession >= coins)
        {
            SetMissionsStatus(missionNumber, Constants.Unlocked);
            ActivateNextLockedMission(missionNumber);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].GetComponent<MissionNotifier>().TweenInNotifier(Messages[missionNumber].Message, MissionReward);            
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].SetActive(true);
            ReferenceManager.instance.currencyManager.AddToCurrency(MissionReward);
        }
    }
    /// <summary>
    /// Passes once the stored unlocked-heads count reaches value, so owning more than needed also
    /// passes. OnEnable calls it with 3, 9 and 18 for the matching missions.
    /// </summary>
    public void CheckUnlockHeadsStatus(int value,int missionNumber)
    {
        Debug.Log("heads " + PreferenceManager.GetUnlockedHeads);
        if (PreferenceManager.GetUnlockedHeads >= value)
        {
            Debug.Log("heads " + PreferenceManager.GetUnlockedHeads);
            SetMissionsStatus(missionNumber, Constants.Unlocked);
            ActivateNextLockedMission(missionNumber);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].GetComponent<MissionNotifier>().TweenInNotifier(Messages[missionNumber].Message, MissionReward);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].SetActive(true);
            ReferenceManager.instance.currencyManager.AddToCurrency(MissionReward);
        }
    }
    /// <summary>
    /// Same test and reward as CheckUnlockHeadsStatus, but it does not call
    /// ActivateNextLockedMission, so the current mission does not move.
    /// </summary>
    public void CheckUnlockHeads(int value, int missionNumber)
    {
        if (PreferenceManager.GetUnlockedHeads >= value)
        {
            SetMissionsStatus(missionNumber, Constants.Unlocked);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].GetComponent<MissionNotifier>().TweenInNotifier(Messages[missionNumber].Message, MissionReward);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].SetActive(true);
            ReferenceManager.instance.currencyManager.AddToCurrency(MissionReward);
        }
    }
    /// <summary>
    /// Bodies counterpart of CheckUnlockHeads: it unlocks and rewards without activating the next
    /// mission.
    /// </summary>
    public void CheckUnlockBodies(int value, int missionNumber)
    {
        if (PreferenceManager.GetUnlockedBodies >= value)
        {
            SetMissionsStatus(missionNumber, Constants.Unlocked);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].GetComponent<MissionNotifier>().TweenInNotifier(Messages[missionNumber].Message, MissionReward);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].SetActive(true);
            ReferenceManager.instance.currencyManager.AddToCurrency(MissionReward);
        }
    }
    /// <summary>
    /// OnEnable calls it with 3, 6 and 9 bodies. Passing also activates the next locked mission.
    /// </summary>
    public void CheckUnlockBodiesStatus(int value, int missionNumber)
    {
        if (PreferenceManager.GetUnlockedBodies >= value)
        {
            SetMissionsStatus(missionNumber, Constants.Unlocked);
            ActivateNextLockedMission(missionNumber);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].GetComponent<MissionNotifier>().TweenInNotifier(Messages[missionNumber].Message, MissionReward);
            ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].SetActive(true);
            ReferenceManager.instance.currencyManager.AddToCurrency(MissionReward);
        }
    }
    /// <summary>
    /// Tests the stored unlocked-perks count for equality, not for at least: with value 3, a count
    /// of 3 passes and a count of 4 does not. Perk purchases raise that count and hold it at 9 or
    /// below.
    /// </summary>
    public void CheckUnlockPerksStatus(int value, int missionNumber)
    {
        if (PreferenceManager.GetUnlockedPerks == value)
        {
            SetMissionsStatus(missionNumber, Constants.Unlocked);
            ActivateNextLockedMission(missionNumber);
        ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].GetComponent<MissionNotifier>().TweenInNotifier(Messages[missionNumber].Message, MissionReward);
        ReferenceManager.instance.uiManager.PanelsRerefences["MissionNotifier"].SetActive(true);
        ReferenceManager.instance.currencyManager.AddToCurrency(MissionReward);
        }
    }

    /// <summary>
    /// When the lose screen is open, its isTimeRunning flag is set and its contTimeSfx and
    /// continuePanel are unpaused before uiManager handles going back from this panel.
    /// </summary>
    public void OnBackButton()
    {
        if (ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].activeInHierarchy)
        {
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().isTimeRunning = true;
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().contTimeSfx.UnPause();
            ReferenceManager.instance.uiManager.PanelsRerefences["LooseScreen"].GetComponent<LooseScreen>().continuePanel.UnPause();
        }
        ReferenceManager.instance.uiManager.OnBackButton(this.gameObject);
    }

    public void OnCoinsIcon()
    {
        ReferenceManager.instance.uiManager.ActivatePanel("Store");
    }
    /// <summary>
    /// Any listeners already on this placement's callback event are removed before the shuffle is
    /// added. That way a completed ad runs only the shuffle, and repeated taps leave one listener
    /// instead of stacking shuffles. The shuffle runs only when the ad manager invokes the event.
    /// </summary>
    public void OnWatchAdForShuffle()
    {
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.RemoveAllListeners();
        ReferenceManager.instance.adManager.AdPlacements[Constants.adRewardedVideoPlacementIndex].CallbackEvent.AddListener(delegate
        {
            OnAdWatchedForShuffle();
        });
        ReferenceManager.instance.adManager.ShowRewardedVideoInterstitial(Constants.adRewardedVideoPlacementIndex);
    }

    public void OnAdWatchedForShuffle()
    {
        OnShuffleButton();
    }
    /// <summary>
    /// Gathers the locked missions, relocks the current one, then activates a random locked mission
    /// and scrolls to it. The current mission is gathered while it is still Activated, so it cannot
    /// be picked again. With no other locked mission, nothing changes.
    /// </summary>
    public void OnShuffleButton()
    {
        // Builds the candidates from the stored states. The lists start empty here because every
        // shuffle that gets past the early return clears them at the end.
        for (int a = 0; a < Missions.Length; a++)
        {
            AddIfLocked(a);
        }
        // With no locked mission, returning here leaves the current mission and its state
        // untouched.
        if (LockedMissionNumber.Count == 0)
        {
            return;
        }
        for(int a = 0; a < LockedMissionNumber.Count; a++)
        {
            Debug.Log(LockedMissionNumber[a] + "missionnumnbr");
        }
        Debug.Log("Current Mission" + PreferenceManager.GetCurrentMission);
        // Relocked only after the candidates are gathered, so the mission just left is not among
        // them.
        SetMissionsStatus(PreferenceManager.GetCurrentMission, Constants.Locked);
        Missions[PreferenceManager.GetCurrentMission].SetLocked();

        // Random.Range with ints excludes the upper bound, so with 3 candidates it returns 0, 1 or
        // 2.
        int rand = Random.Range(0, LockedMissionNumber.Count);
        Debug.Log("rand" + rand);
        // The list holds array indices, so the drawn value serves both as the stored current
        // mission and as the Missions index below.
        PreferenceManager.GetCurrentMission = LockedMissionNumber[rand];
        Debug.Log("Current Mission aftr" + PreferenceManager.GetCurrentMission);
        SetMissionsStatus(PreferenceManager.GetCurrentMission, Constants.Activated);
        Missions[PreferenceManager.GetCurrentMission].SetActivated();
        SetScrollerPosition(Missions[PreferenceManager.GetCurrentMission].gameObject.GetComponent<RectTransform>());
        // Cleared so the next shuffle rebuilds its candidates from the stored states.
        LockedMissions.Clear();
        LockedMissionNumber.Clear();
        
    }

    /// <summary>
    /// Keeps the content's x and sets its y to minus the sum of the viewport's and the child's
    /// local y. Because child.localPosition is relative to its parent, the child is expected to sit
    /// directly under content. For example, viewport y 0 and child y -450 give content y 450, which
    /// moves the content up by the child's offset.
    /// </summary>
    public Vector2 GetSnapToPositionToBringChildIntoView(ScrollRect instance, RectTransform child)
    {
        Vector2 viewportLocalPosition = instance.viewport.localPosition;
        Vector2 childLocalPosition = child.localPosition;
        Vector2 result = new Vector2(
            instance.content.localPosition.x,
            0 - (viewportLocalPosition.y + childLocalPosition.y)
        );
        return result;
    }

    private void SetScrollerPosition(RectTransform child)
    {
        // Assigns content.localPosition directly instead of going through
        // verticalNormalizedPosition.
        Scroller.content.localPosition = GetSnapToPositionToBringChildIntoView(Scroller, child);
    }  
}
