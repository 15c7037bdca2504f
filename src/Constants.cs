/*
 * Holds the game's shared values as statics on one class: enums for shuriken colours, environment
 * difficulty and obstacle behaviour, GameObject tag strings, numeric ids for missions and perks,
 * and tuning numbers for prices, rewards, timers and alerts. None of the fields is const or
 * readonly, so any script can overwrite them at run time, and every reader then sees the new
 * value. Other files here compare the tag strings with collision tags and compare
 * PreferenceManager.GetPerksState with the perk ids Invincibility and HeadStart.
 */
using UnityEngine;

public class Constants
{
    public enum ShurikenColor
    {
        Red = 1,
        Green = 2,
        Blue = 3,
        Yellow = 4
    }

    public enum EnvironmentDifficultyRating
    {
        /// <summary>
        /// Medium and Hard become 2 and 3 by implicit increment from Easy, so no rating has the
        /// value 0.
        /// </summary>
        Easy = 1,
        Medium,
        Hard,
    }

    /// <summary>
    /// The values 1 to 5 are the integers that ConditionalHideAttribute compares in Obstacle and
    /// TutorialObstacle.
    /// </summary>
    public enum ObstacleType
    {
        OneWay = 1,
        TwoWay,
        Rotator,
        Animator,
        PathChanger
    }

    //GameObject Tags
    public static string Ground_Tag = "Ground", Player_Tag = "Player", Obstacle_Tag = "Obstacle";

    //PREFERENCES
    public static int ReachFiftyMeter = 0, FireRuby = 0, Locked = 0;
    /// <summary>
    /// Unlike the three fields above, which are all 0, these mission ids run from 1 to 23 with no
    /// gaps, in the order they are listed. They are plain ints rather than an enum.
    /// </summary>
    public static int PlayFiveTimes = 1,
            CollectTenCoins = 2,
            UnlockThreeHeads = 3,
            UnlockThreeBodies = 4,
            ReachHundredMeter = 5,
            PlayFifteenTimes = 6,
            CollectTwentyCoins = 7,
            UnlockNineHeads = 8,
            UnlockSixBodies = 9,
            ReachTwoHundredMeter = 10,
            PlayFiftyTimes = 11,
            CollectFourtyCoins = 12,
            UnlockEighteenHeads = 13,
            UnlockNineBodies = 14,
            ReachThreeHundredMeter = 15,
            PlayOneFiftyTimes = 16,
            CollectSixtyCoins = 17,
            ReachSixHundredMeter = 18,
            PlayTwoFiftyTimes = 19,
            CollectHundredCoins = 20,
            ReachThousandMeter = 21,
            PlayFiveHundredTimes = 22,
            CollectOneFiftyCoins = 23;

    //Distance achieved for continue countdown timer
    public static int FiftyMeter = 50,
                     HundredMeter = 100,
                     TwoHundredMeter = 200,
                     ThreeHundredMeter = 300,
                     SixHundredMeter = 600,
                     ThousandMeter = 1000,
                     AdStaticPlacementIndex = 0,
                    MinScoreForContinue = 0,
                    CoinsinOneSession = 0;

    //Perks
    public static int CoinsMegnet = 1,
                     HeadStart = 2,
                     MoveFaster = 3,
                     MoveSlower = 4,
                     Invincibility = 5,
                     DoubleCoins = 6,
                     FireRubyX = 7,
                     CoinsX = 8,
                     Unlocked = 1,
                     Activated = 2,
                     FireRubyPerkValue = 1;

    /// <summary>
    /// In the perk block above, Unlocked and Activated reuse 1 and 2, the same values as
    /// CoinsMegnet and HeadStart, so a stored value alone does not show which meaning is meant.
    /// </summary>
    public static float MegnetTime = 5,
                        MoveFasterSpeed = 7,
                        MoveSlowerSpeed = 2.5f,
                        PlayerInvincibilityTime = 90;

    public static int AdVideoPlacementIndex = 1; //For placement ID for interstitial
    public static int adRewardedVideoPlacementIndex = 2; //For placement ID for video

    //Values
    public static int CoinRewardForAds = 200;

    /// <summary>
    /// Direct buy costs 1000 coins and random buy 800, so the random option is 200 coins cheaper.
    /// </summary>
    public static int CoinPriceForDirectBuy = 1000;
    public static int CoinPriceForRandomBuy = 800;

    public static int TurnsForAdsShow = 2;
    public static int CurrencyForIap_1 = 5500;
    public static int CurrencyForIap_2 = 2500;

    //Daily reward stats
    public static int CurrencyForDailyReward = 200;
    public static int totalMinutesForReward = 479;

    public static string PackageName = "ae.brivirio.lavahero.tapgame";

    //PopUps Handler-----***-----
    public static int AdsCounter = 1;

    //STORE VARIABLES
    public static int LifeCounterForStore = 5;
    /// <summary>
    /// At 500 gems per life, buying the 15 lives given for removing ads would cost 7500 gems.
    /// </summary>
    public static int GemsRequiredToBuyOneLife = 500;
    public static int NumberOfLivesRewardedOneRemoveAds = 15;
    //If player purchases remove ads button, then after every release of new game player 
    //will gets X amount of lives

    //FIREBALL
    public static int FireBallsPerGame = 1;

    //Gems
    public static int GemsAmountPerMission = 5;

    //Fireballs for purchases
    public static int MaximumFireballsPerLife = 50;
    //FIREBALL

    //Time
    public static int TimeRequiredForContinue = 60;

    public static int RandomPerkValue = 150;

    //Alert count
    public static int RemoveAdAlertCount = 5;
    public static int BuyItemAlertCount = 8;
    public static int MissionAlertCount = 3;
    public static int RequiredLaunchesForAds = 3;
}
