using UnityEngine;

/// <summary>
/// The six pack buttons of the add-flies and add-gems panel (ShopScript.packButtons): button 0 rates
/// the app for free flies, buttons 1-5 sell the fly or gem packs Micro to Ultra of IapManager's list.
/// A pack button's child 0 shows its amount, child 1 its price.
/// </summary>
public class PackManager : MonoBehaviour
{
	private static readonly Color normalColor = new Color(1f, 1f, 1f);
	private static readonly Color pressedColor = new Color(0.6f, 0.6f, 0.6f);

	public class ButtonData
	{
		public readonly PackID PackId;
		public readonly bool InGemMode;
		private readonly IapManager.InAppPurchase pack; // none for the rate button

		public ButtonData(PackID packId, bool inGemMode, IapManager.InAppPurchase pack) {
			PackId = packId;
			InGemMode = inGemMode;
			this.pack = pack;
		}

		public string GetProductIdentifier() { return pack.GetProductIdentifier(); }
		public int GetAmmount() { return pack.GetNumber(); }
	}

	public ShopScript shop;

	private static PackManager manager;
	private static bool inGemMode = false;

	void Awake () {
		manager = this;
	}

	public static void DisplayFlies() {
		Display(false);
	}

	public static void DisplayGems() {
		Display(true);
	}

	private static void Display(bool gems) {
		inGemMode = gems;

		for (int i = 1; i < manager.shop.packButtons.Length; i++) {
			IapManager.InAppPurchase pack = Pack(i);
			manager.shop.packButtons[i].GetChild(0).GetComponent<TextMesh>().text = pack.GetNumberAsString();
			manager.shop.packButtons[i].GetChild(1).GetComponent<TextMesh>().text = pack.GetFormattedPrice();
			Reset(i);
		}
		ChooseTopButton();
	}

	public static ButtonData GetData(int buttonNum) {
		if (buttonNum == 0) {
			return new ButtonData(PackID.Rate, inGemMode, null);
		}
		return new ButtonData((PackID)buttonNum, inGemMode, Pack(buttonNum));
	}

	private static IapManager.InAppPurchase Pack(int buttonNum) {
		return IapManager.GetIap(inGemMode ? IapManager.IapType.GemPack : IapManager.IapType.FlyPack, buttonNum - 1);
	}

	public static void Press(int buttonNum) {
		manager.shop.packButtons[buttonNum].renderer.material.color = pressedColor;
	}

	public static void Reset(int buttonNum) {
		manager.shop.packButtons[buttonNum].renderer.material.color = normalColor;
	}

	// the top button offers rating the app until the player has rated it
	public static void ChooseTopButton() {
		Reset(0);

		if (GlobalSettings.HasRatedAppFromInGameOffer()) {
			Helpers.HideItem(manager.shop.packButtons[0]);
		}
		else {
			Helpers.ShowItem(manager.shop.packButtons[0]);
		}
	}
}
