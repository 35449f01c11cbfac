using System.Collections.Generic;
using UnityEngine;

public class FrogSaleOfferManager : MonoBehaviour
{
    private const bool saleEveryGameDebugMode = false;
    private const int hideSavingPercentsBelow = 49;

    // Playerprefs keys
    private const string lastFrogTriedIndexKey = "LFTI";  // Index number saved as an int
    private const string normalFlyPriceKey = "NMFP";
    private const string normalGemPriceKey = "NMGP";
    private const string gameOfLastOfferKey = "GOLO";  // Saved as an int
    private const string gameOfNextOfferKey = "GONO";  // Saved as an int
    private const string hasSeenAllSaleFrogsOnceKey = "SASF";  // Saved as an int (0 or 1)

    // Strings
    private const string buttonTextForPurchaseSuccess = "Start Playing";
    private const string buttonTextForPurchaseCancel = "Return";
    private const string savingPercentStringEnd = "% OFF";

    // Tunable values
    public static bool inGameDirectPurchasesEnabled;
    public static int gamesBeforeFirstFrogSaleOffer;
    public static int gamesBetweenFrogSaleOffersMin;
    public static int gamesBetweenFrogSaleOffersMax;

    public class FrogOnOfferNow
    {
        public readonly int FrogsOnOfferIndex;
        private readonly FrogAttrs frogAttributes;

        public FrogOnOfferNow(int frogsOnOfferIndex)
        {
            FrogsOnOfferIndex = frogsOnOfferIndex;
            // The index is an offset into the character IAP list. The IAP's Number is used to look
            // up the frog attributes, so the two numbering schemes differ.
            frogAttributes = GlobalSettings.GetFrogAttrs(false)[IapManager.GetIap(IapManager.IapType.Character, FrogsOnOfferIndex).Number];
            SavingString = null;
        }

        public string SavingString { get; private set; }
        public int Number { get { return frogAttributes.number; } }
        public string Name { get { return frogAttributes.name; } }
        public bool HasAbility { get { return frogAttributes.hasAbility; } }
        public string Description { get { return frogAttributes.descriptionWrapped; } }
        public string Ability { get { return frogAttributes.ability; } }

        public bool IsFlyPrice { get { return frogAttributes.isFlyPrice; } }
        public bool IsGemPrice { get { return frogAttributes.isGemPrice; } }
        public float Cost { get { return frogAttributes.price; } }  // Measured in fly or gems depending on whether isFlyPrice or IsGemPrice is true

        
        public void SetSavingString(string savingString)
        {
            SavingString = savingString;
        }
        public string GetIapProductIdentifier()
        {
            return IapManager.GetIap(IapManager.IapType.Character, FrogsOnOfferIndex).GetProductIdentifier();
        }
        public string GetIapFormattedPrice()
        {
            return IapManager.GetIap(IapManager.IapType.Character, FrogsOnOfferIndex).GetFormattedPrice();
        }
        public float GetIapNumericPrice()
        {
            return IapManager.GetIap(IapManager.IapType.Character, FrogsOnOfferIndex).GetNumericPrice();
        }
    }

    public delegate void OnPurchaseSuccessCallback(int frogNumberPurchased);
    public delegate void OnPurchaseFailureCallback();
    public delegate void RefreshPricesCallback(string priceString, string savingString);
    enum Result  //  Possible Results
    {
        Null,
        Positive,
        TooEarly,
        NotNow,
        NextGame,
        FeatureDisabled,
        NoCharactersOnSale,
        AllOwned,
        IapNotVerified,
        SaleEveryGameDebugMode
    };

    static int? lastFrogTriedIndex = null;  // For storing in playerprefs
    static float? normalFlyPrice = null;  // For storing in playerprefs
    static float? normalGemPrice = null;  // For storing in playerprefs
    static int? gameOfLastOffer = null;  // For storing in playerprefs
    static int? gameOfNextOffer = null;  // For storing in playerprefs
    static bool? hasSeenAllSaleFrogsOnce = null;  // For storing in playerprefs
    static FrogOnOfferNow frogOnOfferNow = null;
    static bool shouldRefreshPricesNow = false;

    /// <summary>
    /// Only this reference is cleared on disable or quit. The cached PlayerPrefs values and
    /// frogOnOfferNow are static and survive scene changes.
    /// </summary>
    static FrogSaleOfferManager scriptInstance;  // should only ever be one instance in an app, any scene which uses the script will create one if it does not already exist, in which case it will be destroyed on leaving this scene
    static OnPurchaseSuccessCallback onPurchaseSuccessCallback;
    static OnPurchaseFailureCallback onPurchaseFailureCallback;
    static RefreshPricesCallback refreshPricesCallback;



    // SETUP FUNCTIONS
    static void CreateScriptInstanceInCurrentScene()
    {
        scriptInstance = new GameObject("Frog Sale Offer Manager").AddComponent<FrogSaleOfferManager>();
    }

    public void OnApplicationQuit()
    {
        CleanUp();
    }

    /// <summary>
    /// Disabling the component also drops all static callbacks, so UI has to register them again
    /// after the manager is recreated.
    /// </summary>
    public void OnDisable()
    {
        CleanUp();
    }

    private void CleanUp()
    {
        DiscardStaticCallbacks();

        if (scriptInstance != null)
        {
            scriptInstance = null;
        }
    }

    static private void SetOnPurchaseCallbacks(OnPurchaseSuccessCallback functionToCallOnPurchaseSuccess, OnPurchaseFailureCallback functionToCallOnPurchaseFailure)
    {
        onPurchaseSuccessCallback = functionToCallOnPurchaseSuccess;
        onPurchaseFailureCallback = functionToCallOnPurchaseFailure;
    }

    static public void SetRefreshPricesCallback(RefreshPricesCallback functionToCallOnPricesRefresh)
    {
        refreshPricesCallback = functionToCallOnPricesRefresh;
    }

    static private void DiscardStaticCallbacks()
    {
        if (onPurchaseSuccessCallback != null) onPurchaseSuccessCallback = null;
        if (onPurchaseFailureCallback != null) onPurchaseFailureCallback = null;
        if (refreshPricesCallback != null) refreshPricesCallback = null;
    }



    // STANDARD FUNCTIONS
    static public bool ShouldShowSalePopup()
    {
        Result result = Result.Null;
        int? frogToOfferIndex = null;

        // Return if feature is not switched on
        if (!inGameDirectPurchasesEnabled)
        {
            result = Result.FeatureDisabled;
        }

        else
        {
            // Check whether there are any characters on sale
            if (scriptInstance == null) CreateScriptInstanceInCurrentScene();

            if (IapManager.GetTotalIaps(IapManager.IapType.Character) == 0)
            {
                result = Result.NoCharactersOnSale;
            }

            else
            {
                bool shouldNowPickSaleFrogToShow = false;

                // Return if not enough games have gone by, or if we're waiting for a later game
                int currentGameNumber =GlobalSettings.GetNumberOfGamesPlayedThisVersion();
                if (currentGameNumber < gamesBeforeFirstFrogSaleOffer)
                {
                    // The game just before the first offer is reported as NextGame so prices can
                    // be refreshed ahead of the popup.
                    if ((gamesBeforeFirstFrogSaleOffer - currentGameNumber) == 1)
                    {
                        result = Result.NextGame;
                    }
                    else
                    {
                        result = Result.TooEarly;
                    }
                }
                else
                {
                    // Set gamesBetweenFrogSaleOffers - PlayerPrefs variables should be non-null - IF stored - if new onto this feature, then just need to reset both of them to 0
                    if (gameOfLastOffer == null) gameOfLastOffer = PlayerPrefs.GetInt(gameOfLastOfferKey, -1);  // Should be saved before wiped (on a new download or reset) and re-saved as 0, so therefore should be left at -1 if still not saved as a player pref by now - this is deliberate as we set a next game in a 'firstEverGameAfterVersionUpgrade' block in GlobalSettings
                    // A stored value of -1 means no offer has ever been scheduled, so an offer is
                    // picked straight away instead of waiting for gameOfNextOffer.
                    if ((int)gameOfLastOffer == -1)
                    {
                        shouldNowPickSaleFrogToShow = true;
                    }
                    else
                    {
                        if (gameOfNextOffer == null) gameOfNextOffer = PlayerPrefs.GetInt(gameOfNextOfferKey, -1);  // Should be saved on loading as above, otherwise something has gone wrong
                        if ((int)gameOfNextOffer == -1)
                        {
                            // Leaves result as Null, which is logged as an error in the switch
                            // below and returns false.
                            Debug.LogError("FSOM - gameOfNextOffer should have been set by now, but it hasn't been - check when it is being set and stored in PlayerPrefs using the name: " + gameOfNextOfferKey);
                        }
                        else
                        {
                            // Return if it is not the next offer game yet
                            int? gameNumberIfInGameOfNextOffer = gameOfNextOffer;
                            // Once the current game reaches or passes the scheduled game, the
                            // offer is due. A missed game still triggers the offer rather than
                            // being skipped.
                            if ((gameNumberIfInGameOfNextOffer != null) && (currentGameNumber < (int)gameNumberIfInGameOfNextOffer))
                            {
                                // Check next game and too far away error
                                int gamesToGoBeforeNextOffer = (int)gameOfNextOffer - currentGameNumber;

                                if (gamesToGoBeforeNextOffer == 1)
                                {
                                    result = Result.NextGame;
                                }
                                else
                                {
                                    // A schedule further ahead than the maximum interval is
                                    // rescheduled from now. It still returns NotNow this game, and
                                    // the new schedule lives only in the static fields because
                                    // nothing calls PlayerPrefs.SetInt on this path.
                                    if (gamesToGoBeforeNextOffer > gamesBetweenFrogSaleOffersMax)
                                    {
                                        Debug.LogError(string.Format(
                                            "FSOM - gameOfNextOffer is too far in the future (equals {0}, which is in {1} games, greater than the max interval of {2}) - resetting it now",
                                            (int)gameOfNextOffer, gamesToGoBeforeNextOffer, gamesBetweenFrogSaleOffersMax));
                                        DecideWhenNextToShowFrogSaleOffer();
                                    }
                                    result = Result.NotNow;
                                }
                            }
                            else
                            {
                                // Time to pick next sale frog to show
                                shouldNowPickSaleFrogToShow = true;
                            }
                        }
                    }

                    // Continue deciding whether and which sale frog to show
                    if (shouldNowPickSaleFrogToShow)
                    {
                        if (lastFrogTriedIndex == null) lastFrogTriedIndex = PlayerPrefs.GetInt(lastFrogTriedIndexKey, -1);
                        if (hasSeenAllSaleFrogsOnce == null) hasSeenAllSaleFrogsOnce = (PlayerPrefs.GetInt(hasSeenAllSaleFrogsOnceKey, 0) == 1) ? true : false;
                        int numberOfSaleFrogs = IapManager.GetTotalIaps(IapManager.IapType.Character);

                        // Get the candidate sale frog (and check it when we loop through all sale frogs to see if any are unowned)
                        if ((bool)(hasSeenAllSaleFrogsOnce))
                        {
                            // Got all the frogs at least once now, so pick this sale frog at random
                            frogToOfferIndex = GetRandomSaleFrogIndex();
                        }
                        else
                        {
                            // Get the next frog after the last one
                            frogToOfferIndex = (int)lastFrogTriedIndex + 1;

                            // And the first time we loop around, set hasSeenAllSafleFrogsOnce and thereafter we're using a random sale frog to compare
                            if ((frogToOfferIndex != null) && (frogToOfferIndex >= numberOfSaleFrogs))
                            {
                                FlagHasSeenAllSaleFrogsOnce();
                                frogToOfferIndex = GetRandomSaleFrogIndex();
                            }
                        }

                        // Cycle through the sale frogs checking them in an order until we get one that is unowned
                        bool foundUnownedSaleFrog = false;
                        // Tries each sale frog at most once, starting from the candidate picked
                        // above. The flag is set only when an unowned frog is found.
                        for (int r = 0; r < numberOfSaleFrogs; r++)
                        {
                            int frogNumberOfTriedFrog = IapManager.GetIap(IapManager.IapType.Character, (int)frogToOfferIndex).Number; ;
                            if (GlobalSettings.IsFrogOwned(frogNumberOfTriedFrog))
                            {
                                // Advances to the next index and wraps past the end. For example,
                                // with 4 sale frogs, index 3 goes to 0. If the loop runs out
                                // without a break, every sale frog was checked once.
                                frogToOfferIndex = ((frogToOfferIndex + 1) != null) ? (int?)((int)(frogToOfferIndex + 1) % numberOfSaleFrogs) : null;  // Start from the beginning if at the end of the list of frogs - going back to frogToOfferIndex + 1 makes sense
                            }
                            else
                            {
                                // Got an unowned sale frog, time to make the offer
                                foundUnownedSaleFrog = true;
                                break;
                            }
                        }

                        // If no unowned sale frog was found, stop offering to sell frogs, as they must all now be owned
                        if (foundUnownedSaleFrog)
                        {
                            // At least one sale frog is unowned, offer it to the player in the popup
                            if (IapManager.IapIsVerified(IapManager.IapType.Character, (int)frogToOfferIndex))
                            {
                                result = Result.Positive;
                            }
                            else
                            {
                                result = Result.IapNotVerified;
                            }
                        }
                        else
                        {
                            result = Result.AllOwned;
                        }
                    }
                    else if (result == Result.Null)
                    {
                        result = Result.NotNow;
                    }
                }
            }
        }

        // Now we know what to do!
        bool saveFrogOfferedAndShowPopup = false;
        bool saveLastFrogTriedIndex = false;
        bool delayNextOfferButDontShow = false;
        bool refreshPricesNow = false;

        switch (result)
        {
            case Result.FeatureDisabled:
                Debug.Log("FSOM - Decided NOT to show a sale popup as this feature is currently disabled");
                break;

            case Result.TooEarly:
                Debug.Log(string.Format("FSOM - Decided NOT to show sale popup now (game number {0}, waiting for game number {1} before showing first sale popup)",
                    GlobalSettings.GetNumberOfGamesPlayedThisVersion(),
                    gamesBeforeFirstFrogSaleOffer));
                break;

            case Result.NotNow:
                Debug.Log(string.Format("FSOM - Decided NOT to show sale popup now (game number {0}, waiting for game number {1} before showing next sale popup",
                    GlobalSettings.GetNumberOfGamesPlayedThisVersion(),
                    (int)gameOfNextOffer));
                break;

            case Result.NextGame:
                Debug.Log("FSOM - Decided NOT to show a sale popup as showing one NEXT game - refreshing prices now");
                refreshPricesNow = true;
                break;

            // When everything is owned, only the schedule is pushed back, so ownership is checked
            // again after the next interval.
            case Result.AllOwned:
                Debug.Log("FSOM - Decided NOT to show a sale popup as all sale frogs are already owned - delaying show of next sale popup");
                delayNextOfferButDontShow = true;
                break;

            // A frog that is unowned but unverified is still saved as the last tried, so the next
            // check moves past it. The schedule is not delayed, so the check repeats next game.
            case Result.IapNotVerified:
                string extraText = null;
                if (frogToOfferIndex != null) extraText = " (specifically: " + IapManager.GetIap(IapManager.IapType.Character, (int)frogToOfferIndex).GetProductIdentifier() + ")";
                Debug.LogWarning(string.Format(
                    "FSOM - Decided NOT to show a sale popup because the sale frog wanted to show related to an IAP that COULD NOT be found online{0}!  Please double-check internet connectivity and productIdentifiers on iTunes or GooglePlay",
                    extraText));
                refreshPricesNow = true;
                saveLastFrogTriedIndex = true;
                break;

            case Result.Positive:
                saveFrogOfferedAndShowPopup = true;
                saveLastFrogTriedIndex = true;
                delayNextOfferButDontShow = true;
                break;

            case Result.SaleEveryGameDebugMode:
                saveFrogOfferedAndShowPopup = true;
                saveLastFrogTriedIndex = true;
                delayNextOfferButDontShow = true;
                Debug.LogWarning("FSOM - FORCED to show a sale popup, as currently in Sale Every Game Debug Mode (enabled by setting GlobalSettings.debugFrogSaleOffers to true)");
                break;

            case Result.Null:
                Debug.LogError("FSOM ERROR - reached end of FSOM.ShouldShowSalePopup() WITHOUT setting a 'result' - recheck logic of function as this should NOT have happened!");
                break;

            default:
                Debug.LogError(string.Format("FSOM ERROR - recieved an unexpected value for 'result' of {0} - recheck logic of function so that this case is coded for in the case statement near end of FSOM.ShouldSHowSalePopup()",result.ToString()));
                break;
        }

        // Act on the conclusion above
        if (saveLastFrogTriedIndex)
        {
            if (frogToOfferIndex != null)
            {
                lastFrogTriedIndex = (int)frogToOfferIndex;
                PlayerPrefs.SetInt(lastFrogTriedIndexKey, (int)lastFrogTriedIndex);
                PlayerPrefs.Save();
            }
            else
            {
                Debug.LogError("FSOM ERROR - attempt to save lastFrogOfferedIndex from a null frogToOfferIndex - recheck logic flow for FSOM.ShouldShowSalePopup() as this value SHOULD NOT be null at this point");
            }
        }
        // This happens after a successful offer and when all frogs are owned. gameOfLastOffer
        // becomes the current game and gameOfNextOffer becomes that plus a random interval between
        // min and max.
        if (delayNextOfferButDontShow)
        {
            DecideWhenNextToShowFrogSaleOffer();
            // These values are written without PlayerPrefs.Save here, unlike lastFrogTriedIndex
            // above.
            PlayerPrefs.SetInt(gameOfLastOfferKey, (int)gameOfLastOffer);
            PlayerPrefs.SetInt(gameOfNextOfferKey, (int)gameOfNextOffer);
        }
        // This is read once by ShouldRefreshPricesNow, which clears it.
        shouldRefreshPricesNow = refreshPricesNow;

        // And return the final result, saving the things we worked out above so we don't have to work them out again
        if (saveFrogOfferedAndShowPopup)
        {
            if (frogToOfferIndex != null)
            {
                // This snapshot is what GetFrogOfferData and the purchase handlers use. Without
                // it, they see null or the previous offer.
                frogOnOfferNow = new FrogOnOfferNow((int)frogToOfferIndex);
            }
            else
            {
                Debug.LogError("FSOM ERROR - attempt to create frogOnOfferNow data from a null frogToOfferIndex - recheck logic flow for FSOM.ShouldShowSalePopup() as this value SHOULD NOT be null at this point");
            }
            // Returns true even when frogToOfferIndex is null and frogOnOfferNow was not replaced.
            return true;
        }
        else
        {
            return false;
        }
    }

    static public bool ShouldRefreshPricesNow()
    {
        bool refreshNow = false;
        if (shouldRefreshPricesNow)
        {
            shouldRefreshPricesNow = false;  // As refreshing now, so no need to keep refreshing every time update is called
            refreshNow = true;
        }
        return refreshNow;
    }

    static public FrogOnOfferNow GetFrogOfferData()
    {
        // The saving is recalculated on every call, so it reflects the latest unit prices. This
        // needs ShouldShowSalePopup to have set frogOnOfferNow first.
        CalculateFrogOnOfferSavingString();
        return frogOnOfferNow;
    }

    /// <summary>
    /// This only stores the callbacks. OnPurchaseFinished runs them later, replacing any previously
    /// registered pair.
    /// </summary>
    static public void PurchaseOfferedFrog(OnPurchaseSuccessCallback functionToCallOnPurchaseSuccess, OnPurchaseFailureCallback functionToCallOnPurchaseFailure)
    {
        onPurchaseSuccessCallback = functionToCallOnPurchaseSuccess;
        onPurchaseFailureCallback = functionToCallOnPurchaseFailure;
    }

    static void OnPurchaseFinished(bool purchaseWasSuccessful)
    {
        if (purchaseWasSuccessful)
        {
            EnactSuccessfulPurchase();
        }
        else
        {
            EnactFailedPurchase();
        }
    }



    // EXTRA FUNCTIONS
    static private void FlagHasSeenAllSaleFrogsOnce()
    {
        PlayerPrefs.SetInt(hasSeenAllSaleFrogsOnceKey, 1);
        hasSeenAllSaleFrogsOnce = true;
    }

    static private void DecideWhenNextToShowFrogSaleOffer()
    {
        gameOfLastOffer = GlobalSettings.GetNumberOfGamesPlayedThisVersion();
        int gamesAhead = HelpMath.RandomInt(gamesBetweenFrogSaleOffersMin, gamesBetweenFrogSaleOffersMax);
        gameOfNextOffer = (gameOfLastOffer != null) ? (int?)((int)gameOfLastOffer + gamesAhead) : null;
    }

    static private int GetRandomSaleFrogIndex()
    {
        int numberOfSaleFrogs = IapManager.GetTotalIaps(IapManager.IapType.Character);
        // HelpMath.RandomInt is called with numberOfSaleFrogs - 1 as the upper value, so valid
        // indices come out only if that upper bound is inclusive.
        int randomSaleFrogIndex = HelpMath.RandomInt(0, numberOfSaleFrogs - 1);
        // Avoids offering the same index as the last attempt when the random pick lands on it.
        // With one sale frog, (0 + 1) % 1 is still 0, so it returns the same index. This casts
        // lastFrogTriedIndex and so depends on it having been loaded from PlayerPrefs first.
        if (randomSaleFrogIndex == (int)lastFrogTriedIndex) randomSaleFrogIndex = (randomSaleFrogIndex + 1) % numberOfSaleFrogs;  // Lets change to the next frog if we got the last tested frog at random (it is  a last tested frog as it cannot be owned or the loop would not have continued to it)
        return randomSaleFrogIndex;
    }

    static private void CalculateFrogOnOfferSavingString()
    {
        float? basePriceToCompareTo = null;
        if (frogOnOfferNow.IsFlyPrice)
        {
            basePriceToCompareTo = IapManager.GetPriceOfOneUnit(IapManager.IapType.FlyPack);
        }
        else if (frogOnOfferNow.IsGemPrice)
        {
            basePriceToCompareTo = IapManager.GetPriceOfOneUnit(IapManager.IapType.GemPack);
        }

        // Unit prices of zero or below count as not yet available. The SavingString is left as it
        // was, which is null for a new offer.
        if (basePriceToCompareTo == null || basePriceToCompareTo <= 0f)
        {
            Debug.LogWarning(string.Format("FSOM - No base price values have yet been set in IapPriceReciever, so cannot calculate saving"));
        }
        else
        {
            float directPurchasePrice = frogOnOfferNow.GetIapNumericPrice();
            // A direct price of zero or below is treated as not loaded, to avoid a meaningless or
            // infinite saving.
            if (directPurchasePrice <= 0f)
            {
                Debug.LogWarning(string.Format("FSOM - No price value set for purchasing this character directly, so cannot calculate saving"));
            }
            else
            {
                // Cost is in flies or gems and basePriceToCompareTo is the price of one of that
                // unit, so the product is a currency amount.
                float priceToPayToEarn = frogOnOfferNow.Cost * (float)basePriceToCompareTo;
                // Saving is measured against the real-money cost of earning the character in-game.
                // For example, a cost of 1000 flies at 0.002 per fly gives 2.00 to earn. A direct
                // price of 0.99 then gives 1 - 0.99 / 2.00 = 0.505.
                float savingRelativeToEarning = 1f - (directPurchasePrice / priceToPayToEarn);

                // Convert saving into a whole percentage and round down to a multiple of 5%
                int savingNumeric = (int)(savingRelativeToEarning * 100f);
                // Rounds the whole percentage down to a multiple of 5. For example, a raw saving
                // of 0.637 becomes 63 by truncation, and 63 - 3 gives 60. Negative savings
                // truncate toward zero and stay negative, because C# % keeps the sign of the
                // dividend, so -7 becomes -5.
                savingNumeric -= (savingNumeric % 5);

                // Set savingString as the numeric percentage string only if it is above the hide threshold
                bool showSaving = saleEveryGameDebugMode == true || savingNumeric > hideSavingPercentsBelow;
                string savingString = null;
                if (showSaving)
                {
                    savingString = savingNumeric.ToString() + savingPercentStringEnd;
                }
                frogOnOfferNow.SetSavingString(savingString);
            }
        }
    }

    static private void EnactSuccessfulPurchase()
    {
        // Track the event in analytics
        string eventTitle = "FROG_INGAME_PURCHASE";
        string parameterTitleOne = "FROG_ID";
        // Uses the frog captured when the offer was made, not any frog chosen later.
        int frogNumberPurchased = frogOnOfferNow.Number;
        string parameterValueOne = frogNumberPurchased.ToString();
        Dictionary<string, string> parametersList = new Dictionary<string, string>();
        parametersList.Add("TIMES_PLAYED", GlobalSettings.GetPlayCountAsParamText());
        parametersList.Add("BEST_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetBestScore(), string.Empty));
        parametersList.Add("FLY_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetFlyCount(), string.Empty));
        Helpers.RegisterAppEventWithParameters(eventTitle, parameterTitleOne, parameterValueOne, parametersList);
        // Call the method in the calling script which handles a success
        if (onPurchaseSuccessCallback != null) onPurchaseSuccessCallback(frogOnOfferNow.Number);
    }

    static private void EnactFailedPurchase()
    {
        // Call the method in the calling script which handles a failure
        if (onPurchaseFailureCallback != null) onPurchaseFailureCallback();
    }
}
