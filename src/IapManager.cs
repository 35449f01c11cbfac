using System.Linq;
using UnityEngine;
using myDebug = System.Diagnostics.Debug;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization; // for parsing date/time strings

public class IapManager : MonoBehaviour {

	public enum AndroidStore { Amazon, GooglePlay }
	public const AndroidStore SelectedAndroidStore = AndroidStore.GooglePlay;

	public static string SelectedAndroidStoreAsString = AndroidStore.GooglePlay.ToString();

	public static bool IsUsingAmazonStore { get { return SelectedAndroidStore == AndroidStore.Amazon; } }
	public static bool IsUsingGooglePlayStore { get { return SelectedAndroidStore == AndroidStore.GooglePlay; } }

	public static bool IsRestoringIapsNow       { get { return state == State.Restoring; } }
	public static bool IsNotRestoringIapsNow    { get { return !IsRestoringIapsNow; } }

	public  enum IapPackDescription { Micro, Mini, Big, Mega, Ultra};
	public  enum IapType { FlyPack, GemPack, Character };
	private static Dictionary<IapType, IapTypeData> iapTypeData = new Dictionary<IapType, IapTypeData>()
	{
		{ IapType.FlyPack,  new IapTypeData("HF2IAPFLIES{0}", "FP", true, GlobalSettings.GetIapFlyPackString, '|', '=', "flies", GlobalSettings.AddFlies) },
		{ IapType.GemPack,  new IapTypeData("HF2IAPGEMS{0}",  "GP", true, GlobalSettings.GetIapGemPackString, '|', '=', "gems",  GlobalSettings.AddGems)  },
		{ IapType.Character,new IapTypeData("HF2IAPFROG{0}",  "CP", false, GlobalSettings.GetIapSaleFrogString, ',', GlobalSettings.GetFrogName, GlobalSettings.UnlockFrog) },
	};
	const bool reformatFormattedPrices = false;
	const string continueSessionButtonText = "Ok";
	const string endSessionButtonText = "Return";

	private static readonly string[,] priceReformattings = { { "A$", "$" } };

	private delegate void AutoRestoreFromNumber(int iapNumber);
	private delegate string GetNameFromNumberCallback(int iapNumber);
	private delegate string GetServerStringCallback();

	private struct IapIndex {
		public readonly IapType Type;
		public readonly int Number;
		public IapIndex(IapType iapType, int iapNumber) { this.Type = iapType; this.Number = iapNumber; }
	}
	private class IapTypeData {
		private const string priceOfOneUnitKeyFormat  = "BU{0}";
		private const string bestValuePackIndexKeyFormat = "B{0}I";
		private const string playerPrefsKeyPrefix = "IAP";
		private const string playerPrefsKeyNumericSuffix = "F";
		private const string playerPrefsKeyIsBestValueSuffix = "B";
		private const string playerPrefsKeyUnitValueSuffix = "U";

		private const string packDescriptionFormat = "a {0}pack of {1} ";
		
		private AutoRestoreFromNumber functionToAutoRestoreFromNumber;

		private PersistantFloat priceOfOneUnit;
		private PersistantInt bestValuePackIndex;

		public IapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, string iapPackUnitName, AutoRestoreFromNumber functionToAutoRestoreFromNumber = null) 
			{ InitializeIapTypeData(productIdFormat, playerPrefsSuffix, iapTypeIsConsumable, functionToGetServerString, serverStringEntrySplitter, null         , iapPackUnitName, null                  , functionToAutoRestoreFromNumber); }
		public IapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, char? serverStringEntryPartSplitter, string iapPackUnitName, AutoRestoreFromNumber functionToAutoRestoreFromNumber = null)
			{ InitializeIapTypeData(productIdFormat, playerPrefsSuffix, iapTypeIsConsumable, functionToGetServerString, serverStringEntrySplitter, serverStringEntryPartSplitter, iapPackUnitName, null                  , functionToAutoRestoreFromNumber); }
		public IapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, GetNameFromNumberCallback functionToGetNameFromNumber, AutoRestoreFromNumber functionToAutoRestoreFromNumber = null)
			{ InitializeIapTypeData(productIdFormat, playerPrefsSuffix, iapTypeIsConsumable, functionToGetServerString, serverStringEntrySplitter, null         , null                  , functionToGetNameFromNumber, functionToAutoRestoreFromNumber); }

		public IapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, char? serverStringEntryPartSplitter, GetNameFromNumberCallback functionToGetNameFromNumber, AutoRestoreFromNumber functionToAutoRestoreFromNumber = null)
			{ InitializeIapTypeData(productIdFormat, playerPrefsSuffix, iapTypeIsConsumable, functionToGetServerString, serverStringEntrySplitter, serverStringEntryPartSplitter, null         , functionToGetNameFromNumber, functionToAutoRestoreFromNumber); }


		public void InitializeIapTypeData(string productIdFormat, string playerPrefsSuffix, bool iapTypeIsConsumable, GetServerStringCallback functionToGetServerString, char serverStringEntrySplitter, char? serverStringEntryPartSplitter, string iapPackUnitName, GetNameFromNumberCallback functionToGetNameFromNumber, AutoRestoreFromNumber functionToAutoRestoreFromNumber) {
			this.ProductIdFormat = productIdFormat;
			this.PlayerPrefsKeyFormat = playerPrefsKeyPrefix + playerPrefsSuffix + "{0}";
			this.PlayerPrefsNumericKeyFormat = PlayerPrefsKeyFormat + playerPrefsKeyNumericSuffix;
			this.PlayerPrefsIsBestValueKeyFormat = PlayerPrefsKeyFormat + playerPrefsKeyIsBestValueSuffix;
			this.PlayerPrefsUnitValueKeyFormat = PlayerPrefsKeyFormat + playerPrefsKeyUnitValueSuffix;
			this.ServerStringEntrySplitter = serverStringEntrySplitter;
			this.ServerStringEntryPartSplitter = serverStringEntryPartSplitter;
			this.IsConsumable = iapTypeIsConsumable;
			this.PackUnitName = iapPackUnitName;
			this.IsPack = !string.IsNullOrEmpty(PackUnitName);

			this.FunctionToGetServerString = functionToGetServerString;
			this.FunctionToGetNameFromNumber = functionToGetNameFromNumber;

			this.functionToAutoRestoreFromNumber = functionToAutoRestoreFromNumber;

			if (this.IsPack) {
				this.PackDescriptionFormat = packDescriptionFormat + this.PackUnitName;
				string priceOfOneUnitKey  = string.Format(priceOfOneUnitKeyFormat, playerPrefsSuffix);
				string bestValuePackIndexKey  = string.Format(bestValuePackIndexKeyFormat, playerPrefsSuffix);
				this.priceOfOneUnit      = new PersistantFloat(priceOfOneUnitKey, playerPrefsSuffix + " price of one unit");
				this.bestValuePackIndex  = new PersistantInt(  bestValuePackIndexKey, playerPrefsSuffix + " best value pack index");
			}
			this.ServerStringCurrentlyInUse = null;
		}
		public string ProductIdFormat { get; private set; }
		public string PlayerPrefsKeyFormat { get; private set; }
		public string PlayerPrefsNumericKeyFormat { get; private set; }
		public string PlayerPrefsIsBestValueKeyFormat { get; private set; }
		public string PlayerPrefsUnitValueKeyFormat { get; private set; }
		public char ServerStringEntrySplitter { get; private set; }
		public char? ServerStringEntryPartSplitter { get; private set; }
		public bool IsConsumable { get; private set; }
		public bool IsRestorable { get { return !IsConsumable; } }
		public bool IsPack { get; private set; }

		public string PackUnitName { get; private set; }
		public string PackDescriptionFormat { get; private set; }

		public string ServerStringCurrentlyInUse { get; private set; }

        public GetServerStringCallback FunctionToGetServerString { get; private set; }
        public GetNameFromNumberCallback FunctionToGetNameFromNumber { get; private set; }

        public void SetServerStringCurrentlyInUse(string serverStringJustUsed) {
			this.ServerStringCurrentlyInUse = serverStringJustUsed;
		}
		public bool ServerStringCurrentlyInUseDoesNotEqual(string newServerString) {
			return !ServerStringCurrentlyInUseEquals(newServerString);
		}
		public bool ServerStringCurrentlyInUseEquals(string newServerString) {
			return !string.IsNullOrEmpty(ServerStringCurrentlyInUse) && ServerStringCurrentlyInUse.Equals(newServerString);
		}
		public void SetPriceOfOneUnit(float newPriceOfOneUnit) {
			if (IsPack) {
				this.priceOfOneUnit.Set(newPriceOfOneUnit);
			}
		}

		public float GetPriceOfOneUnit() {
			if (IsPack) {
				return priceOfOneUnit.Get();
			} else {
				return -1f; // shouldn't be used
			}
		}

		public void SetBestValuePackIndex(int indexOfBestValuePack) {
			if (IsPack) {
				this.bestValuePackIndex.Set(indexOfBestValuePack);
			}
		}
		public int GetBestValuePackIndex() {
			if (IsPack) {
				return bestValuePackIndex.Get();
			} else {
				return -1; // shouldn't be used
			}
		}

		public string GetServerString() { return FunctionToGetServerString.Invoke(); }
        public bool TryAutoRestore(int iapNumber) {
            bool AutoRestored = false;
            if (this.functionToAutoRestoreFromNumber != null) {
                this.functionToAutoRestoreFromNumber.Invoke(iapNumber);
                AutoRestored = true;
            }
            return AutoRestored;
        }

        public override string ToString() {
			string serverStringEntryPartSplitter = ServerStringEntryPartSplitter.HasValue ? ServerStringEntryPartSplitter.Value.ToString() : "NULL";
			return string.Format("IapTypeData (productIdFormat: {0}, playerPrefsKeyFormat: {1}, playerPrefsNumericKeyFormat: {2},\n" +
								 "  playerPrefsIsBestValueKeyFormat: {3}, playerPrefsUnitValueKeyFormat: {4},\n" +
								 "  serverStringEntrySplitter: '{5}', serverStringEntryPartSplitter: '{6}', isConsumable: {7}, isPack: {8}",
								ProductIdFormat, PlayerPrefsKeyFormat, PlayerPrefsNumericKeyFormat, 
								PlayerPrefsIsBestValueKeyFormat, PlayerPrefsUnitValueKeyFormat, 
								ServerStringEntrySplitter, serverStringEntryPartSplitter, IsConsumable, IsPack);
		}
	}

	public abstract class ClassTypePersistant {
		private const bool debugsEnabled = true;
		private const bool debugSuccess = false;
		protected bool hasNoLocalValue;
		protected abstract void SaveToPlayerPrefs();
		protected abstract bool TryLoadFromPlayerPrefs();

		public string Name { get; private set; }
		protected string playerPrefsKey { get; private set; }

		protected void InitializePersistant(string playerPrefsKey, string variableName, string ownerName) {
			if (string.IsNullOrEmpty(ownerName)) {
				this.Name = variableName;
			} else {
				this.Name = ownerName + "'s " + variableName;
			}
			this.playerPrefsKey = playerPrefsKey;
			this.hasNoLocalValue = true;
		}
		protected void SaveValue(object debugValue) {
			SaveToPlayerPrefs();
			hasNoLocalValue = false;
		}
		protected bool TryLoadValue() {
			bool loaded = true;
			if (hasNoLocalValue) {
				loaded = TryLoadFromPlayerPrefs();
				hasNoLocalValue = false;
			}
			return loaded;
		}
		protected string GetDebugSavingString(object debugValue, bool playerPrefsSuccess) {
			if (playerPrefsSuccess) {
				return string.Format("IAPM DEBUG: wrote {0}'s value of {1} to playerPrefs using key: {2}", Name, debugValue, playerPrefsKey);
			} else {
				return string.Format("IAPM DEBUG: skipped writing {0}'s invalid value of {1} to playerPrefs using key: {2}", Name, debugValue, playerPrefsKey);
			}
		}
		protected string GetDebugLoadingString(bool playerPrefsSuccess, bool localSuccess) {
			if (localSuccess) {
				return string.Format("IAPM DEBUG: read {0}'s value from local variable", Name);
			} else if (playerPrefsSuccess) {
				return string.Format("IAPM DEBUG: read {0}'s value from playerPrefs using key: {1}", Name, playerPrefsKey);
			} else {
				return string.Format("IAPM DEBUG: unable to find {0} in playerPrefs using key: {1}", Name, playerPrefsKey);
			}
		}
	}

	public class PersistantString : ClassTypePersistant {
		private const string invalidValue = null;
		private string localValue;

		public PersistantString(string playerPrefsKey, string variableName) { InitializePersistant(playerPrefsKey, variableName, null); }
		public PersistantString(string playerPrefsKey, string variableName, string ownerName) { InitializePersistant(playerPrefsKey, variableName, null); }

		public void Set(string newValue) {
			if (newValue != invalidValue) {
				this.localValue = newValue;
				SaveValue(newValue);
			}
		}
		public string Get() {
			string gotValue;
			TryGet(out gotValue);
			return gotValue;
		}
		public bool TryGet(out string gotValue) {
			bool loaded = TryLoadValue();
			gotValue = localValue;
			return loaded;
		}
		protected override void SaveToPlayerPrefs() {
			PlayerPrefs.SetString(playerPrefsKey, localValue);
		}
		protected override bool TryLoadFromPlayerPrefs() {
			localValue = PlayerPrefs.GetString(playerPrefsKey, invalidValue);
			return localValue != invalidValue;
		}
		public string GetForDebug() {
			string value = Get();
			if (string.IsNullOrEmpty(value)) {
				value = "NULL";
			}
			return value;
		}
	}

	private class PersistantFloat : ClassTypePersistant {
		private const float invalidValue = -1f;
		private float localValue;

		public PersistantFloat(string playerPrefsKey, string variableName) { InitializePersistant(playerPrefsKey, variableName, null); }
		public PersistantFloat(string playerPrefsKey, string variableName, string ownerName) { InitializePersistant(playerPrefsKey, variableName, null); }

		public void Set(float newValue) {
			if (newValue != invalidValue) {
				this.localValue = newValue;
				SaveValue(newValue);
			}
		}
		public float Get() {
			float gotValue;
			TryGet(out gotValue);
			return gotValue;
		}
		public bool TryGet(out float gotValue) {
			bool loaded = TryLoadValue();
			gotValue = localValue;
			return loaded;
		}
		protected override void SaveToPlayerPrefs() {
			PlayerPrefs.SetFloat(playerPrefsKey, localValue);
		}
		protected override bool TryLoadFromPlayerPrefs() {
			localValue = PlayerPrefs.GetFloat(playerPrefsKey, invalidValue);
			return !(localValue == invalidValue);
		}
		public string GetAsString() {
			return Get().ToString("0.00");
		}
	}

	public class PersistantInt : ClassTypePersistant {
		private const int invalidValue = -1;
		private int localValue;

		public PersistantInt(string playerPrefsKey, string variableName) { InitializePersistant(playerPrefsKey, variableName, null); }
		public PersistantInt(string playerPrefsKey, string variableName, string ownerName) { InitializePersistant(playerPrefsKey, variableName, null); }

		public void Set(int newValue) {
			if (newValue != invalidValue) {
				this.localValue = newValue;
				SaveValue(newValue);
			}
		}
		public void Append() {
			int currentValue = Get();
			Set(currentValue + 1);
		}
		public int Get() {
			int gotValue;
			TryGet(out gotValue);
			return gotValue;
		}
		public bool TryGet(out int gotValue) {
			bool loaded = TryLoadValue();
			gotValue = localValue;
			return loaded;
		}
		protected override void SaveToPlayerPrefs() {
			PlayerPrefs.SetInt(playerPrefsKey, localValue);
		}
		protected override bool TryLoadFromPlayerPrefs() {
			localValue = PlayerPrefs.GetInt(playerPrefsKey, invalidValue);
			return !(localValue == invalidValue);
		}
		public string GetAsString() {
			return Get().ToString();
		}
	}

	public class PersistantBool : ClassTypePersistant {
		private bool localValue;

		public PersistantBool(string playerPrefsKey, string variableName) { InitializePersistant(playerPrefsKey, variableName, null); }
		public PersistantBool(string playerPrefsKey, string variableName, string ownerName) { InitializePersistant(playerPrefsKey, variableName, null); }

		public void Set(bool newValue) {
			this.localValue = newValue;
			SaveValue(newValue);
		}
		public bool Get() {
			bool gotValue;
			TryGet(out gotValue);
			return gotValue;
		}
		public bool TryGet(out bool gotValue) {
			bool loaded = TryLoadValue();
			gotValue = localValue;
			return loaded;
		}
		protected override void SaveToPlayerPrefs() {
			int intValue = localValue ? 1 : 0;
			PlayerPrefs.SetInt(playerPrefsKey, intValue);
		}
		protected override bool TryLoadFromPlayerPrefs() {
			localValue = PlayerPrefs.GetInt(playerPrefsKey, 0) == 1;
			return true;
		}
		public string GetAsString() {
			return Get().ToString();
		}
	}

	public delegate void OnSessionEndCallback(bool result);
	public delegate void ApplyPurchaseCallback(int number);

	public class InAppPurchase {
		public readonly IapType IapType;
		private const string defaultFloatToStringFormat = "0.00";

		public readonly int Index;
		public readonly int Number;
		public readonly int PackNumber;
		private readonly string productIdentifier;
		private readonly string productIdentifierLowerInvariant;
		private readonly string productDescription;

		private PersistantString formattedPrice;
		private PersistantFloat numericPrice;
		private PersistantFloat unitValue;
		private PersistantBool isBestValue;

		public InAppPurchase(IapType iapType, int iapIndex, int iapNumber, int? iapPackNumber= null, string iapProductId = null) {
			this.IapType = iapType;
			this.Index = iapIndex;
			this.Number = iapNumber;
			this.PackNumber = iapPackNumber.HasValue ? iapPackNumber.Value : -1;
			this.productIdentifier = (iapProductId == null) ? 
					string.Format(iapTypeData[iapType].ProductIdFormat, iapNumber) : 
					iapProductId;
			this.productIdentifierLowerInvariant = productIdentifier.ToLowerInvariant();

			int keyValue = iapPackNumber.HasValue ? iapPackNumber.Value : iapNumber;
			string playerPrefsKey = string.Format(iapTypeData[iapType].PlayerPrefsKeyFormat, keyValue);
			string playerPrefsNumericKey = string.Format(iapTypeData[iapType].PlayerPrefsNumericKeyFormat, keyValue);
			string playerPrefsIsBestValueKey  = string.Format(iapTypeData[iapType].PlayerPrefsIsBestValueKeyFormat, keyValue);
			string playerPrefsUnitValueKey  = string.Format(iapTypeData[iapType].PlayerPrefsUnitValueKeyFormat, keyValue);

			this.formattedPrice = new PersistantString(playerPrefsKey, "formattedPrice", GetProductIdentifier());
			this.numericPrice = new PersistantFloat(playerPrefsNumericKey, "numericPrice", GetProductIdentifier());
			this.isBestValue = new PersistantBool(playerPrefsIsBestValueKey, "isBestValue flag", GetProductIdentifier());
			this.unitValue = new PersistantFloat(playerPrefsUnitValueKey, "unitValue", GetProductIdentifier());

			if (iapTypeData[iapType].IsPack) {
				string packDescriptionPrefix = null;
				if (System.Enum.IsDefined(typeof(IapPackDescription), iapIndex)) {
					packDescriptionPrefix = "" + ((IapPackDescription)iapIndex) + " ";
				}
				this.productDescription = string.Format(iapTypeData[iapType].PackDescriptionFormat, packDescriptionPrefix, this.Number);
			} else {
				this.productDescription = iapTypeData[iapType].FunctionToGetNameFromNumber(this.Number);
			}
		}

		public void SetFormattedPrice(string formattedPrice) { this.formattedPrice.Set(formattedPrice); }
		public void SetNumericPrice  (float numericPrice)    { this.numericPrice.Set(  numericPrice); }
		public void SetIsBestValue(bool isBestValue = true)  { this.isBestValue.Set(   isBestValue); }

		public void SetPrice(string formattedPrice, float numericPrice) { SetFormattedPrice(formattedPrice); SetNumericPrice(numericPrice); }

		public void CalculateUnitValue () {
			float numericPrice; 
			if (this.numericPrice.TryGet(out numericPrice)) {
				float unitValue = numericPrice / GetNumberAsFloat();
				this.unitValue.Set(unitValue);
			}
		}

		public string GetFormattedPrice()  { return formattedPrice.Get(); }

		public float GetNumericPrice()  { return numericPrice.Get(); }
		public string GetNumericPriceAsString()  { return numericPrice.GetAsString(); }

		public float GetUnitValue()  { return unitValue.Get(); }
		public string GetUnitValueAsString()  { return unitValue.GetAsString(); }

		public bool IsBestValue() { return isBestValue.Get(); }
		public float CalculateAndGetUnitValue() { CalculateUnitValue(); return GetUnitValue(); }

		public string GetDescription() { return productDescription; }

		public string GetProductIdentifier() { return productIdentifierLowerInvariant; }
		public int GetNumber() { return Number; }
		public float GetNumberAsFloat() { return (float)Number; }
		public string GetNumberAsString() { return Number.ToString(); }
		public bool IsVerified() { return !string.IsNullOrEmpty(GetFormattedPrice()); }
		public override string ToString()
			{ return string.Format("IAP (id: {0}, price: {1} ({2}), number: {3})", GetProductIdentifier(), formattedPrice.GetForDebug(),  numericPrice.GetAsString(), GetNumberAsString()); }
		public string ToString(bool showAllVariables ) { 
			if (showAllVariables) {
				return string.Format("IAP (id: {0}, price: {1} ({2}), unit value: {3} (best: {4}), number: {5}, packNumber: {6}", GetProductIdentifier(), formattedPrice.GetForDebug(), 
					numericPrice.GetAsString(), unitValue.GetAsString(), isBestValue.GetAsString(), GetNumberAsString(), PackNumber.ToString());
			} else {
				return ToString();
			}
		}
	}

	private static Dictionary<IapType, InAppPurchase[]> AllInAppPurchases; 
    private static int totalInAppPurchaseTypes;

    public bool requestRefreshOnAwake = false;

    private static bool IapArraysCreated = false;
	private static List<string> restoredIaps = new List<string>();
	private string purchaseIdentifier;
	private string purchasedItemPrice;
	private string purchasedItemCurrencyCode;

	private static PersistantString timeOfLastRequest = new PersistantString("timeLastRequest", "time of last request");
	private static PersistantString timeOfLastRefresh = new PersistantString("timeLastRefresh", "time of last refresh");

    private static float?[] baseUnitPrices;
    private static int?[]   bestValuePackIndexes;

    public static int iapRequestTimeout     =  5;    // in seconds
    public static int iapRefreshPeriodMin   =  5;   // in minutes


    public struct ProductInfo {
		public string productIdentifier;
		public string formattedPrice;
		public float numericPrice;
		public ProductInfo(string productIdentifier, string formattedPrice, float numericPrice) {
			this.productIdentifier  = productIdentifier;
			this.formattedPrice     = formattedPrice;
			this.numericPrice       = numericPrice;
		}
	}

	private enum State { Waiting, Refreshing, Purchasing, Restoring, Restored, Successful, Failed, Cancelled, Skipped };
	private static State state = State.Waiting;

	static IapManager() {
		totalInAppPurchaseTypes = iapTypeData.Count;
	}

	public static void OnRefreshServerParameters() {
        // force re-reading of the aggregate strings from the server, which should have just refreshed
        TryCreateIapArrays( forceRetry: true );
    }

    private static void TryConfigureThisScript() {
        if (thisScript == null) {
            Debug.LogError( "IAPM ERROR: attempt to call IapManager function when there is NO IapManager gameObject in the current scene!\n"
                          + "Please create a gameObject in this scene and attach the script IapManager.cs");
        }
        TryCreateIapArrays(); 
	}

	static bool thisScriptConfigured = false;
    static IapManager thisScript;

	void OnEnable()   { thisScript = this.gameObject.GetComponent<IapManager>();
            TryConfigureThisScript();
		}

	void OnDisable()  { DiscardSessionCallbacks(); DiscardIapCallbacks(); thisScript = null; thisScriptConfigured = false; iapCallbacksCreated = false; }

	// session callbacks - called at the end of a restore to notify the caller that the session has ended
	private OnSessionEndCallback onSessionEndCallback;
	private ApplyPurchaseCallback applyPurchaseCallback;

	void TrySetOnSessionEndCallback(OnSessionEndCallback functionToCallWhenSessionEnds) {
		if (functionToCallWhenSessionEnds != null) { 
			this.onSessionEndCallback = functionToCallWhenSessionEnds; 
		}
	}
	void TrySetApplyPurchaseCallback(ApplyPurchaseCallback functionToCallToApplyPurchase) {
		if (functionToCallToApplyPurchase != null) { 
			this.applyPurchaseCallback = functionToCallToApplyPurchase; 
		}
	}
	void TrySetPurchaseCallbacks(ApplyPurchaseCallback functionToCallToApplyPurchase, OnSessionEndCallback functionToCallWhenSessionEnds) {
		TrySetApplyPurchaseCallback  (functionToCallToApplyPurchase);
		TrySetOnSessionEndCallback(functionToCallWhenSessionEnds);
	}
	void DiscardSessionCallbacks() {
		if (onSessionEndCallback != null)
			{ onSessionEndCallback = null; }
		if (applyPurchaseCallback != null)
			{ applyPurchaseCallback = null; }
	}
	void OnSessionEnd(bool result) { 
		if (onSessionEndCallback != null)
			{ onSessionEndCallback(result); }
	}
	void ApplyPurchase(int purchaseNumber) {
		if (applyPurchaseCallback != null) 
			{ applyPurchaseCallback(purchaseNumber); }
	}

    static bool iapCallbacksCreated = false;
    void CreateIapCallbacks() {
	}
    void DiscardIapCallbacks() {
	}

	public static void StoreRefreshedIaps(List<GooglePurchase> productsOwned, List<GoogleSkuInfo> productQueries) {
		int numProductOwned = (productsOwned == null) ? 0 : productsOwned.Count;
		int numProductQueried = (productQueries == null) ? 0 : productQueries.Count;
		bool haveProductsOwned = numProductOwned > 0;
		bool haveProductQueries = numProductQueried > 0;
		if (     haveProductsOwned &&  haveProductQueries) { Debug.Log(string.Format("IAPM: storing {0} new and {1} old product queries", numProductQueried, numProductOwned)); } 
		else if (haveProductsOwned && !haveProductQueries) { Debug.Log(string.Format("IAPM: storing {0} old products to restore", numProductOwned)); } 
		else if (!haveProductsOwned &&  haveProductQueries) { Debug.Log(string.Format("IAPM: storing {0} new products to refresh", numProductQueried)); } 
		else /*!haveProductsOwned && !haveProductQueries*/ { Debug.Log(string.Format("IAPM: storing no new or old products back", numProductQueried)); } 
		
		if (haveProductsOwned) {
			for (int iList = 0; iList < productsOwned.Count; iList++) {
				string productIdLowerCase = productsOwned[iList].productId.ToLowerInvariant();
				IapIndex? iapIndex = GetIapIndexFromProductIdentifier(productIdLowerCase);
				if (iapIndex != null) {
					// call the autoRestore for this product type
					iapTypeData[iapIndex.Value.Type].TryAutoRestore(iapIndex.Value.Number);
                    
				} else {
					Debug.LogError(string.Format("IAPM ERROR: unable to auto-restoring purchase '{0}' (couldn't find its matching iapType and iapNumber", 
						productIdLowerCase));
				}
				// If this is a consumable item then we must consume it to be able to buy it again
				if (IsProductConsumable(productIdLowerCase)) {
					GoogleIAB.consumeProduct(productIdLowerCase);
				}
			}

		}
		ProductInfo[] productInfoList = null;
		if (haveProductQueries) {
			productInfoList = new ProductInfo[productQueries.Count];

			for (int iList = 0; iList < productQueries.Count; iList++) {
				string productIdLowerCase = productQueries[iList].productId.ToLowerInvariant();
				string price = productQueries[iList].price;
				float priceAmountMicros = productQueries[iList].priceAmountMicros;
				productInfoList[iList] = new ProductInfo(productIdLowerCase, price, priceAmountMicros);
			}
			StoreRefreshedPrices(productInfoList);
		}

    }
	private static void StoreRefreshedPrices(ProductInfo[] productInfoList) {
		int numberOfPricesStored = 0;

		foreach (ProductInfo productInfo in productInfoList) {
			foreach (IapType keyIapType in AllInAppPurchases.Keys) {
				for (int iInAppPurchase = 0; iInAppPurchase < AllInAppPurchases[keyIapType].Length; iInAppPurchase++) {
					if (productInfo.productIdentifier.Equals(AllInAppPurchases[keyIapType][iInAppPurchase].GetProductIdentifier())) {
						AllInAppPurchases[keyIapType][iInAppPurchase].SetPrice(productInfo.formattedPrice, productInfo.numericPrice);
                        numberOfPricesStored++;
					}
				}
			}
		}

		CalculateAllUnitPrices();

		StoreTimeOfLastRefresh();
		PlayerPrefs.Save();
	}
	public static InAppPurchase GetIap(IapType iapType, int iapIndex) {
        TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex];
	}
	public static int GetTotalIaps() {
        TryCreateIapArrays();
		int totalIaps = 0;
		foreach (IapType keyIapType in AllInAppPurchases.Keys) { totalIaps += GetTotalIaps(keyIapType); }
		return totalIaps;
	}
	public static int GetTotalIaps(IapType productType) {
        TryCreateIapArrays();
		if (AllInAppPurchases[productType] == null) { return 0;} else { return AllInAppPurchases[productType].Length; }
	}
	public static string GetIapProductIdentifier(IapType iapType, int iapIndex) {
        TryCreateIapArrays();
		return AllInAppPurchases[iapType][iapIndex].GetProductIdentifier();
	}
	public static int GetIapNumber(IapType iapType, int iapIndex) {
        TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].GetNumber();
	}
	public static float GetIapNumberAsFloat(IapType iapType, int iapIndex) {
        TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].GetNumberAsFloat();
	}
	public static string GetIapNumberAsString(IapType iapType, int iapIndex) {
        TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].GetNumberAsString();
	}
	public static string GetIapFormattedPrice(IapType iapType, int iapIndex) {
		TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].GetFormattedPrice();
	}
	public static float GetIapNumericPrice(IapType iapType, int iapIndex) {
		TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].GetNumericPrice();
	}
	public static string GetIapNumericPriceAsString(IapType iapType, int iapIndex) {
		TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].GetNumericPriceAsString();
	}
	public static float GetIapUnitValue(IapType iapType, int iapIndex) {
		TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].GetUnitValue();
	}
	public static string GetIapUnitValueAsString(IapType iapType, int iapIndex) {
		TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].GetUnitValueAsString();
	}
    public static bool IapIsBestValue(IapType iapType, int iapIndex) {
        TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].IsBestValue();
    }
    public static bool IapIsVerified(IapType iapType, int iapIndex) {
        TryCreateIapArrays();
        return AllInAppPurchases[iapType][iapIndex].IsVerified();
    }

    public static bool IsPurchaseValid(string productIdentifier) {
        TryCreateIapArrays();
        foreach (InAppPurchase[] productTypeArray in AllInAppPurchases.Values) {
            foreach (InAppPurchase iap in productTypeArray) {
                if (productIdentifier.Equals(iap.GetProductIdentifier())) { return true; }
            }
        }
        return false;
    }
    public static bool IsPurchaseValid(string productIdentifier, IapType productType) {
        TryCreateIapArrays();
        foreach (InAppPurchase iap in AllInAppPurchases[productType]) {
            if (productIdentifier.Equals(iap.GetProductIdentifier())) { return true; }
        }
        return false;
    }
    public static string GetIapFromProductIdentifier(string productIdentifier) {
        TryCreateIapArrays();
        foreach (InAppPurchase[] productTypeArray in AllInAppPurchases.Values) {
            foreach (InAppPurchase iap in productTypeArray) {
                if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetDescription(); }
            }
        }
        return null;
    }
    public static string GetDescriptionFromProductIdentifier(string productIdentifier) {
        TryCreateIapArrays();
        foreach (InAppPurchase[] productTypeArray in AllInAppPurchases.Values) {
            foreach (InAppPurchase iap in productTypeArray) {
                if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetDescription(); }
            }
        }
        return null;
    }
    public static string GetDescriptionFromProductIdentifier(string productIdentifier, IapType productType) {
        TryCreateIapArrays();
        foreach (InAppPurchase iap in AllInAppPurchases[productType]) {
            if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetDescription(); }
        }
        return null;
    }
    public static int GetNumberFromProductIdentifier(string productIdentifier) {
        TryCreateIapArrays();
        foreach (InAppPurchase[] productTypeArray in AllInAppPurchases.Values) {
            foreach (InAppPurchase iap in productTypeArray) {
                if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetNumber(); }
            }
        }
        return -1;
    }
    public static int GetNumberFromProductIdentifier(string productIdentifier, IapType productType) {
        TryCreateIapArrays();
        foreach (InAppPurchase iap in AllInAppPurchases[productType]) {
            if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetNumber(); }
        }
        return -1; ;
    }

	public static int GetRestorableNumberFromProductIdentifier(string productIdentifier) {
        TryCreateIapArrays();
        foreach (IapType iapType in AllInAppPurchases.Keys) {
            if (iapTypeData[iapType].IsRestorable) {
                foreach (InAppPurchase iap in AllInAppPurchases[iapType]) {
                    if (productIdentifier.Equals(iap.GetProductIdentifier())) { return iap.GetNumber(); }
                }
            }
        }
        return -1; ;
	}
    private static IapIndex? GetIapIndexFromProductIdentifier(string productIdentifier) {
        TryCreateIapArrays();
        foreach (IapType iapType in AllInAppPurchases.Keys) {
            foreach (InAppPurchase iap in AllInAppPurchases[iapType]) {
                if (productIdentifier.Equals(iap.GetProductIdentifier())) { return new IapIndex(iapType, iap.GetNumber()); }
            }
        }
        return null;
    }

   
	public static bool IsProductRestorable(string productIdentifier) {
        foreach (IapType iapType in AllInAppPurchases.Keys) {
            if (iapTypeData[iapType].IsRestorable) {
                foreach (InAppPurchase iap in AllInAppPurchases[iapType]) {
                    if (productIdentifier.Equals(iap.GetProductIdentifier())) { return true; }
                }
            }
        }
        return false;
	}
	public static bool IsProductConsumable(string productIdentifier) {
        foreach (IapType iapType in AllInAppPurchases.Keys) {
            if (iapTypeData[iapType].IsConsumable) {
                foreach (InAppPurchase iap in AllInAppPurchases[iapType]) {
                    if (productIdentifier.Equals(iap.GetProductIdentifier())) { return true; }
                }
            }
        }
        return false;
	}
    

	public static string[] GetAllIapProductIdentifiers() {
        TryCreateIapArrays();
		int totalProducts = 0;
		foreach (InAppPurchase[] thisTypeIaps in AllInAppPurchases.Values) {
			foreach (InAppPurchase iap in thisTypeIaps) {
				totalProducts += 1;
			}
		}
		string[] allProductIdentifiers = new string[totalProducts];
		int index = 0;
		foreach (InAppPurchase[] thisTypeIaps in AllInAppPurchases.Values) {
			foreach (InAppPurchase iap in thisTypeIaps) {
				allProductIdentifiers[index] = iap.GetProductIdentifier();
				index += 1;
			}
		}
 		return allProductIdentifiers;
	}
	public static string[] GetIapProductIdentifiers(params IapType[] productTypes) {
        TryCreateIapArrays();
        int totalProducts = 0;
        foreach (KeyValuePair<IapType, InAppPurchase[]> kvPair in AllInAppPurchases) {
			foreach (IapType thisType in productTypes) {
				if (thisType.Equals(kvPair.Key)) { 
					totalProducts += kvPair.Value.Length; 
					break;
				}
            }
		}
		string[] allProductIdentifiers = new string[totalProducts];
		int index = 0;
		foreach (KeyValuePair<IapType, InAppPurchase[]> kvPair in AllInAppPurchases) {
			foreach (IapType thisType in productTypes) {
				if (thisType.Equals(kvPair.Key)) { 
					foreach (InAppPurchase iap in kvPair.Value) {
						allProductIdentifiers[index] = iap.GetProductIdentifier();
						index += 1;
					}
					break;
				}
            }
		}
 		return allProductIdentifiers;
	}
	public static string[] GetAllRestorableIapProductIdentifiers() {
        TryCreateIapArrays();
        int totalRestorableIaps = 0;
        foreach (KeyValuePair<IapType, InAppPurchase[]> kvPair in AllInAppPurchases) {
			if (iapTypeData[kvPair.Key].IsRestorable) { 
				totalRestorableIaps += kvPair.Value.Length; 
			}
		}
		string[] allRestorableProductIdentifiers = new string[totalRestorableIaps];
		int index = 0;
		foreach (KeyValuePair<IapType, InAppPurchase[]> kvPair in AllInAppPurchases) {
			if (iapTypeData[kvPair.Key].IsRestorable) { 
				foreach (InAppPurchase iap in kvPair.Value) {
					allRestorableProductIdentifiers[index] = iap.GetProductIdentifier();
					index += 1;
				}
			}
		}
		return allRestorableProductIdentifiers;
	}

	private static void TryCreateIapArrays(bool forceRetry = false) {
		if (!IapArraysCreated || forceRetry) {
			int countOfNewArraysCreated =0;
			string listOfTypesCreated = null;

			foreach (IapType keyIapType in iapTypeData.Keys) {
				bool createdIaps = CreateIapsArray(keyIapType);
				if (createdIaps) {
					countOfNewArraysCreated += 1;
					if (string.IsNullOrEmpty(listOfTypesCreated)) { listOfTypesCreated = keyIapType.ToString(); }
					else { listOfTypesCreated += ", " + keyIapType.ToString(); }
				}
			}
			if (countOfNewArraysCreated > 0) {
				Debug.Log("IAPM DEBUG: created " + countOfNewArraysCreated + " new IAPs arrays for: " + listOfTypesCreated);
			}
			if (!IapArraysCreated) { IapArraysCreated = true; }
		}
	}

	private static bool CreateIapsArray(IapType iapType) {

		string IapAggregateString = iapTypeData[iapType].GetServerString();
		bool ArrayChangedForThisIapTypeSoCreatedNewIAPs = false;

		if (iapTypeData[iapType].ServerStringCurrentlyInUseDoesNotEqual(IapAggregateString)) { // means our data has changed from server
			string oldServerStringInUse = iapTypeData[iapType].ServerStringCurrentlyInUse; // for debugging message only
			if (IapAggregateString == null) { // if we didn't get a valid array string, tell them about it

				Debug.LogError(string.Format("IAPM ERROR: recieved a null IAP-list string for {0}-type IAPS from the server - unable to create array of {0} IAPS", iapType));

			} else { // we DID get a valid IAP-list string, so process it

				char serverStringEntrySplitter = iapTypeData[iapType].ServerStringEntrySplitter;
				bool partSplitterDefined = iapTypeData[iapType].ServerStringEntryPartSplitter.HasValue;
				char serverStringEntryPartSplitter = partSplitterDefined ? iapTypeData[iapType].ServerStringEntryPartSplitter.Value : '=';

				string[] thisCollectionOfIAPEntriesArray = IapAggregateString.Split(serverStringEntrySplitter);

				if (thisCollectionOfIAPEntriesArray.Length == 0) {
					Debug.LogError(string.Format("IAPM ERROR: unable to find any IAP entries in the {0}-type IAP-list string recieved from the server: {1}", iapType, IapAggregateString));
				} else { 
					// we have our split-up IAP string, and can now interpret the sub-parts of the IAP-list
					int totalIaps = thisCollectionOfIAPEntriesArray.Length;
					string[] productIdentifierArray = new string[totalIaps];
					int[]    numberArray  = new int[totalIaps];
					int[]    packNumberArray = new int[totalIaps];
					int badSubparts = 0;
					string badSubpartsOutput = null;
					for (int iIap = 0; iIap < totalIaps; iIap++) {
						bool badSubpart = false;
						int tempInt;
						if (iapTypeData[iapType].IsPack) {
							// for packs of in-game-currencies we need to parse the productId (which also includes the number of the pack) 
							// and the number of the pack
							// we also need to separately store the number of the pack (number of the in-game-currencies)
							string[] thisIapEntryInTwoParts = thisCollectionOfIAPEntriesArray[iIap].Split(serverStringEntryPartSplitter);
							if  (thisIapEntryInTwoParts.Length != 2) { 
								badSubpart = true;
							} else { // thisIapEntryInTwoParts.Length == 2
								if (int.TryParse(thisIapEntryInTwoParts[1], out tempInt)) { 
									numberArray[iIap] = tempInt;
									string tempstring = thisIapEntryInTwoParts[0];
									productIdentifierArray[iIap] = tempstring;
									// extracting the TEXTUAL pack number
									int tempPackNumber = tempInt;
									for (int iReverseIndex = 1; iReverseIndex <= tempstring.Length; iReverseIndex++) {
										int testPow;
										if (int.TryParse(tempstring.Substring(tempstring.Length-iReverseIndex, iReverseIndex), out testPow)) { 
											tempPackNumber = testPow;
										} else {
											break; // done finding the number
										}
									}
									packNumberArray[iIap] = tempPackNumber;

								} else { badSubpart = true; }
							}
						} else { // not a pack-type, just list of numbers
							if  (int.TryParse(thisCollectionOfIAPEntriesArray[iIap], out tempInt)) { numberArray[iIap] = tempInt; }
							else { badSubpart = true; }
						}
						if (badSubpart) {
							badSubparts++;
							string tempString = string.Format("{0} ('{1}')", iIap, thisCollectionOfIAPEntriesArray[iIap]);
							if (badSubpartsOutput == null) { badSubpartsOutput = tempString; }
							else { badSubpartsOutput = badSubpartsOutput + ", " + tempString; }
						}
					}
					if (badSubparts == 0) {
						InAppPurchase[] iapArray = new InAppPurchase[totalIaps];
						for (int iIap = 0; iIap < totalIaps; iIap++) {
							if (iapTypeData[iapType].IsPack) {
								iapArray[iIap] = new InAppPurchase(iapType, iIap, numberArray[iIap], packNumberArray[iIap], productIdentifierArray[iIap]);
							} else {
								iapArray[iIap] = new InAppPurchase(iapType, iIap, numberArray[iIap]);
							}
						}
						iapTypeData[iapType].SetServerStringCurrentlyInUse(IapAggregateString);
                        if (AllInAppPurchases == null) { 
                            AllInAppPurchases = new Dictionary<IapType, InAppPurchase[]>(); 
                        }

                        if (AllInAppPurchases.ContainsKey(iapType)) {
                            Debug.Log(string.Format("IAPM DEBUG: overriding IAPs array for {0}s", iapType));
                            AllInAppPurchases[iapType] = iapArray;
                        } else {
                            AllInAppPurchases.Add(iapType, iapArray);
                        }
                        ArrayChangedForThisIapTypeSoCreatedNewIAPs = true;
					} else {
						Debug.LogError(string.Format("IAPM ERROR: unable to parse the following {0} elements in frogsOnOfferString '{1}':\n  {2}", badSubparts, IapAggregateString, badSubpartsOutput));
					}

				}
			}
		}
		return ArrayChangedForThisIapTypeSoCreatedNewIAPs;
	}

	private static void CalculateAllUnitPrices() {
		foreach (IapType keyIapType in AllInAppPurchases.Keys) {
			if (iapTypeData[keyIapType].IsPack) { CalculateUnitPrice(keyIapType); }
		}
	}

	private static void CalculateUnitPrice(IapType iapType) {
        float? priceOfMostExpensiveOneUnit = null;
        float? priceOfCheapestOneUnit = null;
        int? indexOfCheapestPack = null;
        for (int iInAppPurchase = 0; iInAppPurchase < AllInAppPurchases[iapType].Length; iInAppPurchase++) {
			float thisUnitValue = AllInAppPurchases[iapType][iInAppPurchase].CalculateAndGetUnitValue();
			if (thisUnitValue > 0) {
				if ((priceOfCheapestOneUnit == null)  || (thisUnitValue < priceOfCheapestOneUnit.Value)) { 
					priceOfCheapestOneUnit = thisUnitValue; 
					indexOfCheapestPack = iInAppPurchase;
				}
				if ((priceOfMostExpensiveOneUnit == null)  || (thisUnitValue > priceOfMostExpensiveOneUnit.Value)) { 
					priceOfMostExpensiveOneUnit = thisUnitValue;
				}
			}
			AllInAppPurchases[iapType][iInAppPurchase].SetIsBestValue(false); // withtout this, an iap will remain marked as 'isBestValue' for an iapType until someone gets its price and compares it with an even better value iap
        }
        if (indexOfCheapestPack != null) {
            SetBestValuePackIndex(iapType, indexOfCheapestPack.Value);
            AllInAppPurchases[iapType][indexOfCheapestPack.Value].SetIsBestValue();
        }
		if (priceOfMostExpensiveOneUnit != null) { 
            SetPriceOfOneUnit(iapType, priceOfMostExpensiveOneUnit.Value);
        }
	}


	public static void StoreTimeOfLastRequest() { timeOfLastRequest.Set(GetCurrentTimeString()); }
	public static void StoreTimeOfLastRefresh() { timeOfLastRefresh.Set(GetCurrentTimeString()); }
	private static string GetCurrentTimeString() {
        DateTime utcNow = DateTime.UtcNow; // this is why we want to use UTC (instead of 'current local time' which is the equvalent of DateTime.Now);
        string dateTimeString = utcNow.ToString("s"); // "s" is the Sortable Date/Time pattern (see https://msdn.microsoft.com/en-us/library/az4se3k1(v=vs.110).aspx#Anchor_7) also known as Round-Trip pattern

        return dateTimeString;
    }
    private static int GetSecondsSince(PersistantString queryEvent) {
        int secondsSinceLastTime;

        string previousDateTimeString = queryEvent.Get();
        if (String.IsNullOrEmpty(previousDateTimeString)) { 
            Debug.Log(string.Format("IAPM: attempt to get pervious '{0}' when no such time has yet been stored in PlayerPrefs - meaning this is the first '{0}'", queryEvent.Name));
            secondsSinceLastTime = int.MaxValue; 
        } else {
            DateTime previousRequestTime;
            if (DateTime.TryParseExact(previousDateTimeString, "s", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out previousRequestTime)) {  // if we stored this as UTC (saved by the special code seen in GetCurrentTimeString()

                TimeSpan difference = DateTime.UtcNow - previousRequestTime;
                secondsSinceLastTime = (int)difference.TotalSeconds;

            } else {

                Debug.LogError(string.Format("IAPM ERROR: unable to parse the following the dateTimeString for the last {0} back into a dateTime.  String: '{1}'", queryEvent.Name, previousDateTimeString));
                secondsSinceLastTime = int.MaxValue; 

            }
        }
        return secondsSinceLastTime;
    }

    public static bool RequestHasTimedOut() { int secondsSinceLastRequest = GetSecondsSince(timeOfLastRequest); return secondsSinceLastRequest > iapRequestTimeout; }
    public static bool TimeToRefresh() { int minutesSinceLastRefresh = GetSecondsSince(timeOfLastRefresh) / 60; return minutesSinceLastRefresh > iapRefreshPeriodMin; }

	public static bool IsReady() {
		switch (state) {
			case State.Waiting:  return true;
			case State.Restored: return true;
			case State.Successful: return true;
			case State.Failed: return true;
			case State.Cancelled: return true;
			case State.Skipped: return true;

			default: return RequestHasTimedOut();
		}
	}

    public static void SetPriceOfOneUnit(IapType iapType, float newPriceOfOneUnit) {
        iapTypeData[iapType].SetPriceOfOneUnit(newPriceOfOneUnit);
    }

    public static float GetPriceOfOneUnit(IapType iapType) {
        return iapTypeData[iapType].GetPriceOfOneUnit();
    }

    public static void SetBestValuePackIndex(IapType iapType, int indexOfBestValuePack) {
        iapTypeData[iapType].SetBestValuePackIndex(indexOfBestValuePack);
    }

    public static int GetBestValuePackIndex(IapType iapType) {
        return iapTypeData[iapType].GetBestValuePackIndex();
    }
    
}
