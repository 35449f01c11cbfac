/*
 * Runs the shop scene, which has a frog browser, add-flies and add-gems pack screens, and a frog
 * popup. The camera slides between the screens, and currentMenu decides how input, refreshes and
 * the back button behave. Update polls the mouse and the device back key. A hit is pushed onto a
 * stack, and its action only fires in ClickButtonThatWasPressed on mouse release or after 0.1 s.
 * Store and alert events are subscribed only while the component is enabled. A successful purchase
 * credits whichever pack was stored in packToPurchase when the purchase was requested.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopScript : MonoBehaviour
{
	private const bool showPurchaseFailedPopup = false;
	/// <summary>
	/// Camera Y positions that SetMenuMode applies: the first for the frog shop, the second for
	/// both the flies and gems pack screens.
	/// </summary>
	private const float menuPosShop = 0.40698f;
	private const float menuPosAdd = -27.40698f;
	/// <summary>
	/// Seconds from accepting the rate prompt until ShowRewardForRatingApp runs; the flies
	/// themselves are granted at once in AlertButtonClicked.
	/// </summary>
	private const float rateAppRewardDelay = 0.75f;

	/// <summary>
	/// AlertButtonClicked matches these labels by exact text, so renaming one changes which branch
	/// runs. Any alert whose button reads the "Done" label also hides the loading screen when
	/// dismissed.
	/// </summary>
	private const string rateButtonTextConfirm = "Rate it now";
	private const string rateButtonTextCancel = "No thanks";
	private const string hideLoadingScreenButtonText = "Done";

	public Transform frogShopParent;
	public Transform addShopParent;
	public Transform scrollbarGroup;

	public Renderer addFliesTitleRenderer;
	public Renderer addGemsTitleRenderer;
	public Renderer addFliesPanelRenderer;
	public Renderer addGemsPanelRenderer;

	public TextMesh numberOfFlies3DText;
	public TextMesh numberOfGems3DText;

	public TextMesh numberOfAdd3DText;

	public FrogPopup frogPopup;

	public Transform buttonAddFlies;
	public Transform buttonAddGems;
	public Transform buttonFrogShopHome;
	/// <summary>
	/// Index 0 is handled as the rate-app button by CheckButtons; every other index is a
	/// purchasable pack read through PackManager.GetData.
	/// </summary>
	public Transform[] packButtons = new Transform[6];
	public Transform buttonPackShopBack;
	public Transform buttonFrogPopupConfirm;
	public Transform buttonFrogPopupCancel;
	public Transform buttonFrogPopupGender;
	public Transform buttonFrogPopupZodiac;
	public static Transform[] frogButtons;

	public Transform buttonAddFliesPressedOverlay;
	public Transform buttonAddGemsPressedOverlay;

	public Transform buttonFrogShopHomeNormal;
	public Transform buttonFrogShopHomePressed;
	
	public Transform buttonPackShopBackNormal;
	public Transform buttonPackShopBackPressed;

	public Transform buttonFrogPopupGenderTooltip;
	public Transform buttonFrogPopupZodiacTooltip;

	public Transform clickSound;
	public Transform purchaseSound;

	public Transform blackScreen;

	public Transform backButton;
	public Transform gemsBackButton;
	public Transform backgroundImage;
	public Transform foregroundImage;
	public Transform backgroundImageAndroid;

	/// <summary>
	/// Each holds a normal and a pressed frame, swapped by ShowPressed and ShowNormal.
	/// </summary>
	private sequence buttonFrogShopHomeFrames;
	private sequence buttonPackShopBackFrames;

	private bool buttonHasBeenPressed = false;
	/// <summary>
	/// A stack, so the newest press is acted on first and older ones only get their visuals
	/// restored.
	/// </summary>
	private Stack<Transform> buttonsPressed = new Stack<Transform>();

	private bool tooltipHasBeenPressed = false;
	/// <summary>
	/// Holds each pressed tooltip button once; HideTooltipThatWasPressed hides them all and clears
	/// the list.
	/// </summary>
	private List<Transform> tooltipsPressed = new List<Transform>();

	/// <summary>
	/// A press fires after at most 0.1 s even without release, and tooltips stay up for 2 s after
	/// the latest tap.
	/// </summary>
	private timer buttonPressedTimer = new timer(0.1f);
	private timer tooltipShowTimer = new timer(2f);

	/// <summary>
	/// shop index 0 is the frog shop and index 1 the pack screen; addTitle and addPanel use index 0
	/// for flies and 1 for gems.
	/// </summary>
	private sequence shop;
	private sequence addPanel;
	private sequence addTitle;

	/// <summary>
	/// Set when a frog can't be afforded, so the next switch back to SHOP reopens that frog's
	/// popup.
	/// </summary>
	private bool popupIsWaiting = false;

	private bool showingLoadingScreen = false;
	private float loadingTimer = 0f;
	/// <summary>
	/// While the loading screen is up, Update skips all other input, and after this many seconds it
	/// hides the screen itself.
	/// </summary>
	private float loadingDelay = 60f;

	private float rateAppRewardCountdown;
	private bool rateAppRewardCountdownActive;

	private string prevPurchasedItemPrice;
	private string prevPurchasedItemCurrencyCode;

	/// <summary>
	/// Lower-cased id of the purchase in flight. It is cleared on success and reused when the store
	/// reports the item as already owned.
	/// </summary>
	private string purchaseIdentifier;
	private PackManager.ButtonData packToPurchase = null;

	private bool showFirstTimeWelcomeToShop = false;
	private bool showRedirectCantAffordTurtleMessageOnce = true;

	public MenuMode currentMenu;
	
	private bool didComeFromTurtleRedirect = false;
	private int lastFrogNumShown;
	/// <summary>
	/// -1 means no frog tap is waiting on ScrolledInput to decide between a tap and a scroll.
	/// </summary>
	private int delayedFrogButtonClickNum = -1;

	public enum MenuMode
	{
		SHOP,
		ADD_FLIES,
		ADD_GEMS,
		POPUP
	}
	
	/// <summary>
	/// The timer restarts here, so the 60 s timeout counts from the latest purchase request.
	/// </summary>
	private void ShowLoadingScreen() {
		showingLoadingScreen = true;
		loadingTimer = 0f;
		Helpers.ShowItem(blackScreen);
	}

	private void HideLoadingScreen() {
		showingLoadingScreen = false;
		Helpers.HideItem(blackScreen);
	}

	/// <summary>
	/// OnDisable mirrors every subscription, so a disabled shop gets no store or alert callbacks.
	/// </summary>
	private void OnEnable() {
		GoogleIABManager.queryInventorySucceededEvent += ProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent += ProductListNotReceived;

		GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;

		EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
	}

	private void OnDisable() {
		GoogleIABManager.queryInventorySucceededEvent -= ProductListReceived;
		GoogleIABManager.queryInventoryFailedEvent -= ProductListNotReceived;
		
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;

		EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
	}

	/// <summary>
	/// The inventory refresh is requested before any UI setup. The panels are refreshed last, after
	/// SetMenuMode, so the add panel shows the count for the chosen mode.
	/// </summary>
	void Start () {
		ServerConfigs.Refresh();
		TryRefreshIaps();

		Helpers.HideItem(backgroundImage);
		Helpers.HideItem(foregroundImage);
		
		Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.1f, 1.1f, backButton, camera);
		Helpers.SetTransformRelativeToCorner (Helpers.GUICorner.CORNER_BOTTOM_RIGHT, 2.83f, 8.4f, scrollbarGroup, camera);

		shop = new sequence(new[] {frogShopParent, addShopParent});
		addTitle = new sequence(true, new Component[] {addFliesTitleRenderer, addGemsTitleRenderer});
		addPanel = new sequence(true, new Component[] {addFliesPanelRenderer, addGemsPanelRenderer});

		buttonFrogShopHomeFrames = new sequence(new[] {buttonFrogShopHomeNormal, buttonFrogShopHomePressed});
		buttonPackShopBackFrames = new sequence(new[] {buttonPackShopBackNormal, buttonPackShopBackPressed});

		Helpers.HideItem(buttonAddFliesPressedOverlay);
		Helpers.HideItem(buttonAddGemsPressedOverlay);

		Helpers.HideItem(buttonFrogPopupGenderTooltip);
		Helpers.HideItem(buttonFrogPopupZodiacTooltip);

		// The flag is set before the amount is added, and the starting flies are granted only
		// while the flag is unset; gems follow the same pattern below.
		if (!GlobalSettings.GetAppliedInitFlies ()) {
			GlobalSettings.SetAppliedInitFlies();
			GlobalSettings.AddFlies(GlobalSettings.startFlyCount);
		}

		if (!GlobalSettings.GetAppliedInitGems ()) {
			GlobalSettings.SetAppliedInitGems();
			GlobalSettings.AddGems(GlobalSettings.startGemCount);
		}

		if (GlobalSettings.redirectToShopCantAffordTurtle) {
			SetMenuMode(MenuMode.ADD_FLIES);
		}
		else {
			SetMenuMode(MenuMode.SHOP);
		}

		HideLoadingScreen();

		RefreshAllPanels();
	}

	public void RefreshAllPanels() {
		RefreshFliesPanel();
		RefreshGemsPanel();
		RefreshAddPanel ();
	}

	public void RefreshFliesPanel() {
		numberOfFlies3DText.text = GlobalSettings.GetFlyCount().ToString();
	}
	
	public void RefreshGemsPanel() {
		numberOfGems3DText.text = GlobalSettings.GetGemCount().ToString();
	}

	/// <summary>
	/// Only the add screens have a number to show. In SHOP or POPUP the method returns without
	/// touching the text; in ADD_GEMS, for example, it shows the gem count.
	/// </summary>
	public void RefreshAddPanel() { 
		string textAdd;

		switch (currentMenu) {
		case MenuMode.ADD_FLIES:
			textAdd = GlobalSettings.GetFlyCount().ToString();
			break;
		case MenuMode.ADD_GEMS:
			textAdd = GlobalSettings.GetGemCount().ToString();
			break;
		default:
			return;
		}

		numberOfAdd3DText.text = textAdd;
	}

	/// <summary>
	/// On success, only the panel for the frog's own currency is refreshed, and an analytics event
	/// is sent with the frog id and bucketed play stats. On failure, the player is moved to the
	/// matching add screen and popupIsWaiting is set, so going back reopens this frog.
	/// </summary>
	private void TryPurchaseFrog(int frogButtonID) {
		if (GlobalSettings.CanAffordFrog(frogButtonID)) {
			FrogButtonManager.PurchaseFrog (frogButtonID);

			EtceteraAndroid.showAlert("SUCCESS!", "You have unlocked a new frog - " + GlobalSettings.frogAttrs[frogButtonID].name + "!", hideLoadingScreenButtonText);

			if (GlobalSettings.soundEnabled) {
				purchaseSound.audio.Play();
			}
			if (GlobalSettings.frogAttrs[frogButtonID].isGemPrice) {
				RefreshGemsPanel();
			}
			else {
				RefreshFliesPanel();
			}			

			string eventIdentifier = "FROG_PURCHASE";
			string paramIdentifier = "FROG_ID";

			// Concatenation turns the id into text, for example 5 becomes "5".
			string param1 = string.Empty + frogButtonID;

			Dictionary<string, string> extraEventParamsWithValues = new Dictionary<string, string>();
			extraEventParamsWithValues.Add("TIMES_PLAYED", GlobalSettings.GetPlayCountAsParamText());
			extraEventParamsWithValues.Add("BEST_SCORE", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetBestScore(), string.Empty));
			extraEventParamsWithValues.Add("FLY_COUNT", Helpers.GetTextRangeFromNumericUpTo1000000(GlobalSettings.GetFlyCount(), string.Empty));

			Helpers.RegisterAppEventWithParameters(eventIdentifier, paramIdentifier, param1, extraEventParamsWithValues);
		}
		else {
			string currencyTerm;

			if (GlobalSettings.frogAttrs[frogButtonID].isGemPrice) {
				SetMenuMode(MenuMode.ADD_GEMS);
				currencyTerm = "gems";
			}
			else {
				SetMenuMode(MenuMode.ADD_FLIES);
				currencyTerm = "flies";
			}

			string alertTitle = HelpString.Concat("NOT ENOUGH ", currencyTerm.ToUpper(), "!");
			string alertMesg = HelpString.Concat("You do not have enough ", currencyTerm, " to unlock this item!");
			EtceteraAndroid.showAlert(alertTitle, alertMesg, hideLoadingScreenButtonText);
			
			popupIsWaiting = true;
		}
	}

	/// <summary>
	/// Rate never reaches a purchase, because CheckButtons handles index 0 itself. A paid pack
	/// needs a connection and a non-empty id that IapManager accepts. Only then is packToPurchase
	/// set and the request sent.
	/// </summary>
	private void TryPurchasePack(PackManager.ButtonData packData) {
		switch (packData.PackId) {
		case PackID.Rate:
			Debug.LogError("SHOPSCRIPT: Attempt to PURCHASE a 'Rate App for Free Flies/Gems' pack - this should not have happened as clicks of this rate button should have been handled before reaching this point in code");
			break;

		case PackID.Micro:
		case PackID.Mini:
		case PackID.Big:
		case PackID.Mega:
		case PackID.Ultra:
			if(Helpers.HasInternetConnection()) {
				string newPurchaseIdentifier = packData.GetProductIdentifier();
				if(!string.IsNullOrEmpty(newPurchaseIdentifier) && IapManager.IsPurchaseValid(newPurchaseIdentifier)) {
					packToPurchase = packData;

					bool doneWithPurchase = false;
					// The id is lower-cased to match PurchaseSuccessful, which lower-cases the id
					// reported by the store.
					purchaseIdentifier = newPurchaseIdentifier.ToLowerInvariant();

					if(IapManager.IsUsingGooglePlayStore) {
						GoogleIAB.purchaseProduct(purchaseIdentifier);
						doneWithPurchase = true;
					}
					else {
						Debug.LogError(string.Format("SHOPSCRIPT ERROR: unhandled case trying to purchase product {0}: expected SelectAndroidStore to be AndroidStore.GOOGLE_PLAY, but instead was {1}", purchaseIdentifier, IapManager.SelectedAndroidStoreAsString));
					}
					
					// The loading screen is shown only once a request has gone out. It blocks
					// input until a callback, a "Done" alert, the back key or the 60 s timeout.
					if(doneWithPurchase) {
						ShowLoadingScreen();
					}
				}
				else {
					Debug.LogError("SHOP ERROR - Error trying to purchase invalid gem pack which does not exist");
				}
			}
			else {
				Helpers.ShowAlert("No Internet", "You must be connected to the internet to purchase packs.", new string[] {hideLoadingScreenButtonText});
			}
			break;

		default:
			Debug.LogError(string.Format("SHOP ERROR - recieved an unhandled packDataID value of '{0}' in ShopScript.RequestPurchase function's case statement", packData.PackId));
			break;
		}
	}

	/// <summary>
	/// The time is stored before the query is sent, so a failed query still waits out the refresh
	/// period before it is retried.
	/// </summary>
	private void TryRefreshIaps() { 
		if (Helpers.HasInternetConnection()) {
			if(IapManager.TimeToRefresh()) {
				IapManager.StoreTimeOfLastRequest();
				string[] productsToRefresh = IapManager.GetAllIapProductIdentifiers();
				Debug.Log(string.Format("SHOP DEBUG: requesting refresh of {0} IAPs", productsToRefresh.Length));
				GoogleIAB.queryInventory(productsToRefresh);
			}
			else {
				Debug.Log(string.Format("SHOP DEBUG: decided not to refresh IAPs as they were already refreshed within the last {0} minutes", IapManager.iapRefreshPeriodMin));
			}
		}
		else {
			Debug.Log("SHOP DEBUG: unable to request refresh of IAPs as no Internet Connection");
		}
	}

	/// <summary>
	/// Credits the pack amount to gems or flies according to the pack's InGemMode, refreshes the
	/// counters, removes ads and saves PlayerPrefs at once. The success alert uses the "Done"
	/// label, which AlertButtonClicked uses to hide the loading screen.
	/// </summary>
	private void OnSuccessfulPurchase(string productIdentifier, bool alreadyOwned = false) { 
		Debug.Log("SHOP DEBUG: succesful purchase of "+ productIdentifier);
		purchaseIdentifier = null;

		if(packToPurchase != null) {
			if(packToPurchase.InGemMode) {
				GlobalSettings.AddGems(packToPurchase.GetAmmount());
				RefreshGemsPanel();
			}
			else {
				GlobalSettings.AddFlies(packToPurchase.GetAmmount());
				RefreshFliesPanel();
			}
			RefreshAddPanel();
			GlobalSettings.RemoveAds();
			PlayerPrefs.Save();
			
			if (GlobalSettings.soundEnabled) {
				purchaseSound.audio.Play();
			}
			
			string description = IapManager.GetDescriptionFromProductIdentifier(productIdentifier);
			string alertMessage;
			// alreadyOwned only changes the wording; the pack amount is credited in both cases.
			if(alreadyOwned) {
				alertMessage = string.IsNullOrEmpty(description) ? "You unlocked your already owned purchase for free" : string.Format("You have unlocked {0} again for free", description);
			}
			else {
				alertMessage = string.IsNullOrEmpty(description) ? "You succesfully made a purchase" : string.Format("You have succesfully purchased {0}", description);
			}
			Helpers.ShowAlert("SUCCESS!", alertMessage, new string[] {hideLoadingScreenButtonText});
		}
		else {
			Debug.LogError("SHOP ERROR - attempt to apply null pack (no pack was requested, yet one was successful?!)  Recheck logic flow to make sure packToPurchase is set when a purchase attempt is made");
			// With no pack there is no success alert, so the loading screen is hidden here
			// instead.
			HideLoadingScreen();
		}
	}
	
	private void OnCancelledPurchase() { 
		Debug.Log("SHOP DEBUG: purchase cancelled");
		Helpers.ShowAlert("Cancelled", "Purchase cancelled\n(no billing occured)", new string[] {hideLoadingScreenButtonText});
	}
	
	private void OnFailedPurchase(string errorString) { 
		Debug.Log("SHOP DEBUG: purchase/restore failed");
		Helpers.ShowAlert ("OOPS!", string.Format("Unable to finish purchase\n({0})", errorString), new string[] {hideLoadingScreenButtonText});
	}

	private void ProductListReceived(List<GooglePurchase> productsOwned, List<GoogleSkuInfo> productQueries) {
		IapManager.StoreRefreshedIaps(productsOwned, productQueries);
	}

	/// <summary>
	/// Errors containing "iab helper is not set up" are only logged by being ignored, and a null
	/// error shows no alert either; the loading screen is hidden in every case.
	/// </summary>
	private void ProductListNotReceived(string error) { 
		HideLoadingScreen();

		if(error != null && !error.ToLowerInvariant().Contains("iab helper is not set up")) {
			EtceteraAndroid.showAlert("Purchase Get Product Failed", "Error: " + error, hideLoadingScreenButtonText);
		}
	}

	/// <summary>
	/// The product is consumed after it is credited so it can be bought again.
	/// </summary>
	private void PurchaseSuccessful(GooglePurchase purchase) {
		string productIdentifier = purchase.productId.ToLowerInvariant();
		OnSuccessfulPurchase(productIdentifier);
		GoogleIAB.consumeProduct(productIdentifier);
	}

	private void PurchaseFailed(string result, int response) {			
		switch(response) {
		case -1005: // purchase cancelled by the user
			OnCancelledPurchase();
			break;
			
		case 7: // item already owned
			// The already-owned item is consumed only if it is consumable; it is credited in any
			// case.
			if(purchaseIdentifier != null && IapManager.IsProductConsumable(purchaseIdentifier)) {
				Debug.Log("SHOP DEBUG: consuming 'AlreadyOwned' product: " + purchaseIdentifier);
				GoogleIAB.consumeProduct(purchaseIdentifier);
			}
			OnSuccessfulPurchase(purchaseIdentifier, true);
			break;
			
		default:
			OnFailedPurchase(result);
			break;
		}
	}

	// changes menus and UI, and puts the game in its new state
	public void SetMenuMode(MenuMode nextMenu) {
		// currentMenu is set first, so RefreshAddPanel in the add cases reads the new mode. POPUP
		// is entered by ShowFrogPopup setting currentMenu directly, never through here.
		currentMenu = nextMenu;

		switch (nextMenu) {
			case MenuMode.SHOP:
				HelpUnity.SetY (camera.transform, menuPosShop, false); // slides the camera to the shop menu position
				shop.Show (0);

				FrogButtonManager.ShowScrollbar();

				// Only after an unaffordable frog purchase does returning to the shop reopen that
				// frog's popup.
				if (popupIsWaiting)
					ReShowLastFrogPopup ();
				break;
			case MenuMode.ADD_FLIES:
				HelpUnity.SetY (camera.transform, menuPosAdd, false); // slides the camera to the add menu position

				shop.Show (1);
				addTitle.Show(0);
				addPanel.Show(0);
				
				Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.1f, 1.1f, gemsBackButton, camera);

				PackManager.DisplayFlies();
				RefreshAddPanel ();

				FrogButtonManager.HideScrollbar();
			break;
			case MenuMode.ADD_GEMS:
				HelpUnity.SetY (camera.transform, menuPosAdd, false); // slides the camera to the add menu position
				
				shop.Show(1);
				addTitle.Show(1);
				addPanel.Show (1);
				
				Helpers.SetTransformRelativeToCorner(Helpers.GUICorner.CORNER_TOP_LEFT, 1.1f, 1.1f, gemsBackButton, camera);

				PackManager.DisplayGems();
				RefreshAddPanel ();

				FrogButtonManager.HideScrollbar();
			break;
			default:
				Debug.LogError(string.Format("SHOPSCRIPT: recieved unhandled MenuMode value of '{0}' in ShopScript.SetMenuMode function's case statement", nextMenu.ToString()));
				break;
		}
	}

	/// <summary>
	/// Order matters here. The back key is always checked, but the early return while loading also
	/// freezes the press timer, the tooltip timer, delayed frog clicks and the rate countdown.
	/// </summary>
	void Update () {
		CheckDeviceBackButton();

		if (showFirstTimeWelcomeToShop) {
			if(!GlobalSettings.AlreadyVisitedShopFirstTime()) {
				GlobalSettings.SetFirstTimeInShop();
				Helpers.ShowAlert ("SHOP", "Customise your frog's appearance here in the shop.", new string[]{"Got it!"});
			}
		}

		if (showingLoadingScreen) {
			loadingTimer += Time.deltaTime;
			// For example, with the 60 s delay the screen is hidden on the first frame past 60 s.
			if (loadingTimer > loadingDelay) {
				loadingTimer = 0;
				HideLoadingScreen();
			}
			return;
		}
		else {
			if (Input.GetMouseButtonDown(0)) {
				CheckButtons();
			}
		}
		
		if (buttonHasBeenPressed) {
			buttonPressedTimer.Update();

			if (Input.GetMouseButtonUp(0) || buttonPressedTimer.hasElapsed) {
				ClickButtonThatWasPressed();
				buttonHasBeenPressed = false;
			}
		}
		
		if (tooltipHasBeenPressed) {
			tooltipShowTimer.Update();

			if (tooltipShowTimer.hasElapsed) {
				HideTooltipThatWasPressed();
				tooltipHasBeenPressed = false;
			}
		}

		// A delayed tap resolves only once ScrolledInput decides: a scroll just resets the button
		// visual, and no scroll opens the popup.
		if (delayedFrogButtonClickWaiting) {
			if (ScrolledInput.hasScrolled) {
				FrogButtonManager.Reset(delayedFrogButtonClickNum);
				delayedFrogButtonClickNum = -1;
			}
			else if (ScrolledInput.hasntScrolled) {
				ClickFrogButton(delayedFrogButtonClickNum);
				delayedFrogButtonClickNum = -1;
			}
		}

		if (rateAppRewardCountdownActive) {
			rateAppRewardCountdown -= Time.deltaTime;

			if(rateAppRewardCountdown <= 0) {
				ShowRewardForRatingApp();
				rateAppRewardCountdownActive = false;
			}
		}
	}

	/// <summary>
	/// Within each menu, only the first button hit in the if/else chain is taken. Frog buttons for
	/// unowned mystery frogs ignore taps.
	/// </summary>
	private void CheckButtons() {
		switch (currentMenu) {
			case MenuMode.SHOP:
				if (Helpers.CheckButtonHit(buttonAddFlies)) {
					Helpers.ShowItem(buttonAddFliesPressedOverlay);
					FlagButtonPressed(buttonAddFlies);
				}
				else if (Helpers.CheckButtonHit(buttonAddGems)) {
					Helpers.ShowItem(buttonAddGemsPressedOverlay);
					FlagButtonPressed(buttonAddGems);
				}
				else if (Helpers.CheckButtonHit(buttonFrogShopHome)) {
					buttonFrogShopHomeFrames.ShowPressed();
					FlagButtonPressed(buttonFrogShopHome);
				}
				else {
					int index;

					if (Helpers.GetButtonHits(frogButtons, out index)) {
						if (!FrogButtonManager.FrogIsUnownedMystery(index)) {
							FrogButtonManager.Press(index);
							FlagButtonPressed(frogButtons[index], false);
						}
					}
				}
			break;
			case MenuMode.ADD_FLIES:
			case MenuMode.ADD_GEMS:
			if (Helpers.CheckButtonHit(buttonPackShopBack)) {
				buttonPackShopBackFrames.ShowPressed();
				FlagButtonPressed(buttonPackShopBack);
			}
			else { 
				int index;
				
				if (Helpers.GetButtonHits(packButtons, out index)) {
					PackManager.Press(index);
					// The rate button acts immediately instead of waiting on the stack. Its
					// pressed visual is reset later by CancelRewardForRatingApp or
					// PackManager.ChooseTopButton.
					if(index == 0) { // rate button - don't flag for pressing in 0.1 secs
						PressButtonWithoutFlagging(packButtons[index]);
						TryRateApp();
					}
					else {
						FlagButtonPressed(packButtons[index]);
					}
				}
			}
			break;
			case MenuMode.POPUP:
			if (Helpers.CheckButtonHit(buttonFrogPopupConfirm)) {
				frogPopup.PressConfirm();
				FlagButtonPressed(buttonFrogPopupConfirm);
			}
			else if (Helpers.CheckButtonHit(buttonFrogPopupCancel)) {
				frogPopup.PressCancel();
				FlagButtonPressed(buttonFrogPopupCancel);
			}
			else if (Helpers.CheckButtonHit(buttonFrogPopupGender)) {
				Helpers.ShowItem(buttonFrogPopupGenderTooltip);
				FlagTooltipPressed(buttonFrogPopupGender);
			}
			else if (Helpers.CheckButtonHit(buttonFrogPopupZodiac)) {
				Helpers.ShowItem(buttonFrogPopupZodiacTooltip);
				FlagTooltipPressed(buttonFrogPopupZodiac);
			}
			break;
			default: 
				Debug.LogError(string.Format("SHOPSCRIPT: Recieved unhandled menu state of '{0}' in ShopScript.CheckButton function's case statement", currentMenu.ToString()));
				break;
		}
	}

	/// <summary>
	/// The device back key first dismisses the loading screen; otherwise it acts like the on-screen
	/// back button.
	/// </summary>
	private void CheckDeviceBackButton() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (GlobalSettings.soundEnabled) {
				clickSound.audio.Play();
			}
				
			if (showingLoadingScreen) {
				HideLoadingScreen();
			}
			else {
				ClickBackButton();
			}
		}
	}

	/// <summary>
	/// The timer resets, so each new press gets its full 0.1 s before it fires.
	/// </summary>
	private void FlagButtonPressed(Transform buttonPressed, bool playClickSound = true) { 
		buttonsPressed.Push(buttonPressed);
		buttonHasBeenPressed = true;
		buttonPressedTimer.Reset();

		PressButtonWithoutFlagging(buttonPressed, playClickSound);
	}

	/// <summary>
	/// Only plays the click sound; it queues nothing.
	/// </summary>
	private void PressButtonWithoutFlagging(Transform buttonPressed, bool playClickSound = true) {
		if (playClickSound && GlobalSettings.soundEnabled) {
			clickSound.audio.Play();
		}
	}

	private void FlagTooltipPressed(Transform tooltipPressed) {
		if (!tooltipsPressed.Contains(tooltipPressed)) {
			tooltipsPressed.Add(tooltipPressed);
		}
		tooltipHasBeenPressed = true;
		// The timer restarts, so all shown tooltips hide 2 s after the latest tap.
		tooltipShowTimer.Reset();
	}
	
	/// <summary>
	/// Drains the whole stack, but only the first popped entry, which is the newest press, performs
	/// its action. Older entries only restore visuals. For example, if add-flies was pressed and
	/// then home before either fired, home acts and add-flies only hides its overlay.
	/// </summary>
	private void ClickButtonThatWasPressed()
	{
		if (buttonsPressed.Count == 0) {
			return;
		}
		
		bool pressIsRelevant = true;
		
		do {
			Transform buttonPressed = buttonsPressed.Pop();
					
			if (buttonPressed == buttonAddFlies) {
				Helpers.HideItem(buttonAddFliesPressedOverlay);
				
				if (pressIsRelevant) {
					SetMenuMode(MenuMode.ADD_FLIES);
				}
			}
			else if (buttonPressed == buttonAddGems) {
				Helpers.HideItem(buttonAddGemsPressedOverlay);
				
				if (pressIsRelevant) {
					SetMenuMode(MenuMode.ADD_GEMS);
				}
			}
			else if (buttonPressed == buttonFrogShopHome) {
				buttonFrogShopHomeFrames.ShowNormal();
				
				if (pressIsRelevant) {
					ClickBackButton();
				}
			}
			else if (buttonPressed == buttonPackShopBack) {
				buttonPackShopBackFrames.ShowNormal();
				
				if (pressIsRelevant) {
					ClickBackButton();
				}
			}
			else if (buttonPressed == buttonFrogPopupConfirm) {
				frogPopup.ResetConfirm();
				
				if (pressIsRelevant) {
					ConfirmFrogPopup();

					// Confirming can switch to an add screen when the frog is unaffordable, so
					// SHOP is restored only if the popup mode is still current.
					if (currentMenu == MenuMode.POPUP) {
						currentMenu = MenuMode.SHOP;
					}
				}
			}
			else if (buttonPressed == buttonFrogPopupCancel) {
				frogPopup.ResetCancel();
				
				if (pressIsRelevant) {
					frogPopup.Cancel();

					if (currentMenu == MenuMode.POPUP) {
						currentMenu = MenuMode.SHOP;
					}
				}
			}
			else {
				int index;
				
				if (HelpUnity.IsContainedIn(buttonPressed, packButtons, out index)) {
					PackManager.Reset(index);
					
					if (pressIsRelevant) {
						PackManager.ButtonData data = PackManager.GetData(index);
						TryPurchasePack(data);
					}
				}
				else {
					if (HelpUnity.IsContainedIn(buttonPressed, frogButtons, out index)) {
						// A frog tap that has scrolled is discarded. If ScrolledInput can't yet
						// tell a tap from a scroll, the tap is parked for Update to resolve.
						if (pressIsRelevant && !ScrolledInput.hasScrolled) {
							if (ScrolledInput.TryClick()) {
								ClickFrogButton(index);
							}
							else {
								DelayFrogButtonClick(index);
							}
						} else { 
							FrogButtonManager.Reset(index);
						}
					}
				}
			}
			
			pressIsRelevant = false;
		} while (buttonsPressed.Count > 0);
	}

	/// <summary>
	/// Add screens return to the shop, and the popup is cancelled. In the shop itself, the scene at
	/// build index 1 is loaded.
	/// </summary>
	private void ClickBackButton() {
		if (currentMenu == MenuMode.ADD_FLIES || currentMenu == MenuMode.ADD_GEMS) {
			SetMenuMode(MenuMode.SHOP);
		}
		else if (currentMenu == MenuMode.POPUP) {		
			frogPopup.Cancel();

			// Cancel may have changed the mode already, so SHOP is set only if the mode is still
			// POPUP.
			if (currentMenu == MenuMode.POPUP) {
				currentMenu = MenuMode.SHOP;
			}
		}
		else {
			Application.LoadLevel(1);
		}
	}

	/// <summary>
	/// Maps the button index to a frog number, opens its popup, then resets the button visual.
	/// </summary>
	private void ClickFrogButton(int buttonNum) {
		if (GlobalSettings.soundEnabled) {
			clickSound.audio.Play();
		}

		ScrolledInput.OnClick();
		
		ShowFrogPopup(FrogButtonManager.ButtonToFrogNum(buttonNum));
		
		FrogButtonManager.Reset(buttonNum);
	}
	
	private void ShowFrogPopup(int frogNumToShow) {
		currentMenu = MenuMode.POPUP;

		frogPopup.Show(frogNumToShow);

		// Remembered so ReShowLastFrogPopup can reopen the same frog after a detour to an add
		// screen.
		lastFrogNumShown = frogNumToShow;
	}
	
	private void ReShowLastFrogPopup() {
		ShowFrogPopup (lastFrogNumShown);

		popupIsWaiting = false;
	}

	private bool delayedFrogButtonClickWaiting {
		get { return (delayedFrogButtonClickNum != -1); }
	}

	private void DelayFrogButtonClick(int buttonNum) {
		delayedFrogButtonClickNum = buttonNum;
	}
	
	/// <summary>
	/// Both tooltip checks run for every entry, and the list is cleared afterwards.
	/// </summary>
	private void HideTooltipThatWasPressed() {
		if (tooltipsPressed.Count == 0) {
			return;
		}
		
		for (int i = 0; i < tooltipsPressed.Count; i++) {
			if ((tooltipsPressed[i]) == buttonFrogPopupGender) {
				Helpers.HideItem(buttonFrogPopupGenderTooltip);
			}
			
			if ((tooltipsPressed[i]) == buttonFrogPopupZodiac) {
				Helpers.HideItem(buttonFrogPopupZodiacTooltip);
			}
		}
		
		tooltipsPressed.Clear();
	}
	
	/// <summary>
	/// An owned frog is selected and the scene at build index 2 loads. Otherwise a purchase is
	/// attempted and every counter refreshed.
	/// </summary>
	public void ConfirmFrogPopup() {
		frogPopup.Confirm();
		
		int number = frogPopup.number;
        if (GlobalSettings.frogAttrs[number].isOwned) {
            UseFrog(number);
        }
		else {
			TryPurchaseFrog(number);
			RefreshAllPanels();
		}
	}

	public static void UseFrog() {
		Application.LoadLevel(2);
	}
	
	public static void UseFrog(int number) {
		GlobalSettings.SetCurrentFrog(number);
		UseFrog();
	}

	/// <summary>
	/// Returns whether the rate prompt was shown; without a connection, a "Done" alert is shown
	/// instead.
	/// </summary>
	private bool TryRateApp() {
		if (Helpers.HasInternetConnection()) {
			Helpers.ShowAlert("RATE APP", "To earn FREE FLIES, rate the app on the app store and then return to the game", new string[] {rateButtonTextConfirm, rateButtonTextCancel});
			return true;
		}
		else {
			Helpers.ShowAlert("No Internet", "You must be connected to the internet to rate the game on the app store", new string[] {hideLoadingScreenButtonText});
			return false;
		}
	}

	/// <summary>
	/// On confirm, the game is marked as rated, 1000 flies are added at once and the countdown is
	/// started before the link opens. Cancel resets the rate button. "Done" hides the loading
	/// screen for any alert labelled with it.
	/// </summary>
	void AlertButtonClicked (string buttonText) { 
		if(buttonText.Equals(rateButtonTextConfirm)) { // ConfirmPackRating
			GlobalSettings.SetHasRatedGame();
			GlobalSettings.AddFlies(1000);
			rateAppRewardCountdown = rateAppRewardDelay;
			rateAppRewardCountdownActive = true;

			string ratingUrl = GlobalSettings.shareMessageLink;
			Application.OpenURL(ratingUrl);
		}
		else if (buttonText.Equals(rateButtonTextCancel)) { // CancelPackRating
			CancelRewardForRatingApp();
		}
		else if (buttonText.Equals(hideLoadingScreenButtonText)) {
			HideLoadingScreen();
		}
	}

	/// <summary>
	/// Refreshes all counters so the flies already added show, then resets the pack buttons through
	/// ChooseTopButton.
	/// </summary>
	void ShowRewardForRatingApp () {
		if (GlobalSettings.soundEnabled) {
			purchaseSound.audio.Play();
		}

		RefreshAllPanels();
		PackManager.ChooseTopButton();
	}

	void CancelRewardForRatingApp () {
		PackManager.Reset(0);
	}
}
