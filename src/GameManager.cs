/*
 * Holds game-wide run state, the chosen head and body mesh, perk effects and a static turn
 * counter. Awake sets a 30 fps target and records the first instance as the static instance. It
 * then reloads the saved head and body selections, which saves them back and raises OnHeadUpdated
 * and OnBodyMeshUpdated, and initializes GameAnalytics. Perk methods act through
 * ReferenceManager.instance on the player, the currency manager and the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;



public class GameManager : MonoBehaviour
{
    public delegate void HeadAction(int n);
    public static event HeadAction OnHeadUpdated;

    public delegate void BodyMeshAction(int n);
    public static event BodyMeshAction OnBodyMeshUpdated;

    public static GameManager instance = null;

    [Header("RunTime")]
    public Texture defaultTextureForObstacles;
    public Texture activatorTextureForObstacles;
    public Material ObstacleMaterial;
    public bool ShouldPlayGamePlayMusic;
    public bool isGameRunning;
    public static bool isPlayAgain;
    public string currentItemString;
    public int currentShuriken;
    public int currentBodyMesh;
    public static int currentTurn;
    public bool hasUsedContinue;
    public Obstacle currentObstacleInTarget;
    public Vector3 cameraLastPosition;
    public bool keepClone;
    public bool isTutorialObstacle;
    public bool canPurchasePerk;
    public bool isContinued;
    public int GamePlayTimeForCurrentSession;
    public bool isTutorialActive;

    [Header("Leaderboard")]
    public string myPlayFabId;
    public TopPlayer topPlayer;
    public bool isMeATopPlayer;



    void Awake()
    {
        Application.targetFrameRate = 30;
        if (instance == null)
        {
            instance = this;
        }
        // Listeners subscribed before this Awake receive the saved selections; listeners that
        // subscribe later do not get this call.
        SetNewBodyMesh(PreferenceManager.GetCurrentBodyMesh);
        SetNewShuriken(PreferenceManager.GetCurrentHead);

        GameAnalytics.Initialize();
    }

    public void SetNewShuriken(int index)
    {
        PreferenceManager.GetCurrentHead = index;
        currentShuriken = index;
        if (OnHeadUpdated != null)
        {
            OnHeadUpdated(index);
        }
    }

    public void SetNewBodyMesh(int index)
    {
        PreferenceManager.GetCurrentBodyMesh = index;
        currentBodyMesh = index;
        if (OnBodyMeshUpdated != null)
        {
            OnBodyMeshUpdated(index);
        }
    }

    #region Perks

    /// <summary>
    /// Shows the Reward panel with twice currencyInOneSession and adds that amount to the balance.
    /// For example, 15 session coins show +30 and credit 30.
    /// </summary>
    public void DoubleYourCoins()
    {
        int currentDoubledCoins = (ReferenceManager.instance.currencyManager.currencyInOneSession * 2);
        ReferenceManager.instance.uiManager.ActivatePanel("Reward");
        ReferenceManager.instance.uiManager.PanelsRerefences["Reward"].GetComponent<RewardScreen>().CoinsPlaceHolder.text = "+" + currentDoubledCoins;
        ReferenceManager.instance.currencyManager.AddToCurrency(currentDoubledCoins);

    }


    public void ChangeInvisibilityAndSpeed()
    {
    }


    public void GetHeadStart()
    {
    }


    /// <summary>
    /// Sets a fixed top speed of 7.5, where MoveSlower uses Constants.MoveSlowerSpeed instead.
    /// </summary>
    public void MoveFaster()
    {
        ReferenceManager.instance.playerScript.maxSpeed = 7.5f;
    }

    public void MoveSlower()
    {
        ReferenceManager.instance.playerScript.maxSpeed = Constants.MoveSlowerSpeed;
    }


    public void CoinsMegnet()
    {

    }

    public void MoreFireballs(int rubies)
    {
        PreferenceManager.GetTotalFireballs += rubies;
    }

    #endregion


    public void ResetPerks()
    {
        PreferenceManager.GetPerksState = -1;
        PreferenceManager.CanPurchasePerk = 0;
    }

    public void SetGameMode(int perksNumber)
    {
    }

    /// <summary>
    /// currentTurn is static, so the count is shared by every GameManager and outlives scene loads
    /// until ResetTurn sets it to 0.
    /// </summary>
    public static void AdOneMoreTurnPlayed()
    {
        currentTurn += 1;
    }

    public static void RemoveOneTurnPlayed()
    {
        currentTurn -= 1;
    }

    public static int currentTurnCount()
    {
        return currentTurn;
    }

    public static void ResetTurn()
    {
        currentTurn = 0;
    }

    /// <summary>
    /// Reports only whether the device has a network route, so it returns true on carrier or local
    /// networks without checking that any server answers.
    /// </summary>
    public bool IsConnectionAvailable()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

}
