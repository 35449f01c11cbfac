#define PRO

using UnityEngine;
using System.Collections.Generic;
using LitJson;

#if PRO
using System;
#endif

public partial class GamePlay : MonoBehaviour
{
	public enum LakePipeExitState { LakePipeExitStateNone, SUCK_ENTRANCE, SUCK_ALONG, SUCK_UP, SHOOT_OUT_TOP };
	public enum LetterDifficulty { LETTER_EASY, LETTER_MEDIUM, LETTER_HARD }

#if UNITY_ANDROID
	private const int BILLING_RESPONSE_USER_CANCELLED = -1005;
	private const int BILLING_RESPONSE_ITEM_ALREADY_OWNED = 7;

	private void TryRefreshSaleFrogPrices()
	{
		if (Helpers.HasInternetConnection())
			{
				IapManager.StoreTimeOfLastRequest();
				
				string[] productIdentifiers = IapManager.GetIapProductIdentifiers(new IapManager.IapType[]{ IapManager.IapType.Character });
				Debug.Log(string.Format("GAMEPLAY DEBUG: requesting refresh of {0} IAPs", productIdentifiers.Length));
				GoogleIAB.queryInventory(productIdentifiers);	
			}
			else
			{
				Debug.Log("GAMEPLAY DEBUG: unable to request refresh of IAPs as no Internet Connection");	
			}
	}

	private void OnSuccessfulPurchase(string productIdentifier, bool alreadyOwned = false)
	{
		Debug.Log("GAMEPLAY DEBUG: succesful purchase of " + productIdentifier);
		
		purchaseIdentifier = null;
	
		if (frogNumToPurchase.HasValue)
		{
			OnPurchaseFrogInGameSuccess(frogNumToPurchase.Value);
			
			string purchaseItemName = IapManager.GetDescriptionFromProductIdentifier(productIdentifier);
		
			string message;
			
			if (alreadyOwned)
			{
				message = string.IsNullOrEmpty(purchaseItemName) ? "You unlocked your already owned purchase for free" : string.Format("You have unlocked {0} again for free", purchaseItemName);
			}
			else
			{
				message = string.IsNullOrEmpty(purchaseItemName) ? "You succesfully made a purchase" : string.Format("You have succesfully purchased {0}", purchaseItemName);	
			}
			
			Helpers.ShowAlert("SUCCESS!", message, new string[]{ hideLoadingScreenButtonText });
			
			
		}
		else
		{
			Debug.LogError("GAMEPLAY ERROR - attempt to purchase null frog (no frogNumToPurchase was requested, yet one was successful?!)  Recheck logic");	
			HideLoadingScreen();
		}
		
		//Stop GoogleIAB busy sound
		if(GlobalSettings.musicEnabled)
		{
			soundMusic.audio.Stop();	
		
			soundMusic.audio.Play();
		}
	}
	
	private void OnFailedRefresh(string errorString)
	{
		Debug.Log(string.Format("GAMEPLAY DEBUG: silently ending refresh session without alert popup (refresh failed because '{0}')", errorString));
	}
	
	private void OnCancelledPurchase()
	{	
		Debug.Log("GAMEPLAY DEBUG: purchase cancelled");	
		Helpers.ShowAlert("Cancelled", "Purchase cancelled\n(no billing occured)", new string[] { hideLoadingScreenButtonText });
	}
	
	private void OnFailedPurchase(string errorString)
	{
		Debug.Log("GAMEPLAY DEBUG: purchase/restore failed");	
		Helpers.ShowAlert("OOPS!", string.Format("Unable to finish purchase\n({0})", errorString), new string[] { hideLoadingScreenButtonText });	
	}
	
	private void AlertButtonClicked(string buttonText)
	{
		if (buttonText.Equals(hideLoadingScreenButtonText))
			HideLoadingScreen();
	}

	private void ProductListReceived(List<GooglePurchase> productsOwned, List<GoogleSkuInfo> productQueries)
	{
		IapManager.StoreRefreshedIaps(productsOwned, productQueries);
	}
	
	private void ProductListNotReceived(string errorString)
	{
		OnFailedRefresh(errorString);
	}
	
	private void PurchaseSuccessful(GooglePurchase purchase)
	{
		string productIdentifier = purchase.productId.ToLowerInvariant();
		
		OnSuccessfulPurchase(productIdentifier);
		
		if (IapManager.IsProductConsumable(productIdentifier))
		{
			//Not used for any of our in-game purchases, just a precaution so multiple dead/dying frog purchases aren't accidently stackable
			Debug.LogError(string.Format("GAMEPLAY DBEUG: Attempt to consume a product in-game, specifically {0} - it was thought that the only products that could be bought in game were frogs, which are NON-consumable.  Check logic", productIdentifier));
			GoogleIAB.consumeProduct(productIdentifier);
		}
	}
	
	private void PurchaseFailed(string result, int response)
	{
		switch (response) {
		case BILLING_RESPONSE_USER_CANCELLED : 
			OnCancelledPurchase();
			return;
		case BILLING_RESPONSE_ITEM_ALREADY_OWNED:
			//Not used for any of our in-game purchases, just a precaution so multiple dead/dying frog purchases aren't accidently stackable
			if (purchaseIdentifier != null && IapManager.IsProductConsumable(purchaseIdentifier))
			{	
				Debug.Log("GAMEPLAY DEBUG: recieved 'AlreadyOwned' error flag for a consumable product in game - it was thought that the only products that could be bought in game were frogs, which are NON-consumable.  Check logic!");
				GoogleIAB.consumeProduct(purchaseIdentifier);
			}
			else
			{
				OnSuccessfulPurchase(purchaseIdentifier, true);	
			}
			return;
		default:
			OnFailedPurchase(result);
			return;
		}
	}
#endif	
	
	private struct MysteryData
	{
		private readonly int mysteryFrogNum;
		private readonly int scoreNeededToSee;
		private readonly int bestScoreNeededToSee;
		private readonly float chanceToSee;
		private readonly bool canSeeOnlyAtNight;
		private readonly bool canSeeOnlyAtDay;
		
		public MysteryData (int mysteryFrogNum, int scoreNeededToSee, int bestScoreNeededToSee, float chanceToSee, bool canSeeOnlyAtNight, bool canSeeOnlyAtDay)
		{		
			this.mysteryFrogNum			= mysteryFrogNum;
			this.scoreNeededToSee		= scoreNeededToSee;
			this.bestScoreNeededToSee	= bestScoreNeededToSee;
			this.chanceToSee			= chanceToSee;
			this.canSeeOnlyAtNight		= canSeeOnlyAtNight;
			this.canSeeOnlyAtDay		= canSeeOnlyAtDay;
		}
		
		//If the mystery frog condition is currently active AND the player does not already own it
		public bool CanBeShown ()
		{
			if (GlobalSettings.IsFrogOwned(mysteryFrogNum))
				return false;
			
			
			if ((canSeeOnlyAtDay && isCurrentlyNight) || (canSeeOnlyAtNight && isCurrentlyDay))
				return false;
			
			return currentScore >= scoreNeededToSee && bestScore >= bestScoreNeededToSee;
		}
		
		public bool ShouldBeShownNow()
		{
			return CanBeShown() && HelpMath.RollAgainst(chanceToSee);
		}
	}
	
	private enum Popup { None, Mystery, Parachute, Chopper, Cat, Pause, Sale }
}
