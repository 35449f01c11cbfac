using UnityEngine;

/// <summary>
/// The shop's frog buttons: one copy of the button master per frog of the catalogue, laid out in a
/// grid on the scrolled frog list. A button's child 0 shows the frog, child 1 its price.
/// </summary>
public class FrogButtonManager : MonoBehaviour
{
	private const int columns = 10;
	private const float spacingX = 1.4f;
	private const float spacingY = 1.3f;

	private static readonly Color normalColor = new Color(1f, 1f, 1f);
	private static readonly Color pressedColor = new Color(0.6f, 0.6f, 0.6f);
	private static readonly Color outlineColor = new Color(0f, 0f, 0f);

	public ShopScript shop;
	public ScrolledInput frogList;
	public Transform frogButtonMaster;

	private static FrogButtonManager manager;

	void Awake () {
		manager = this;

		FrogAttrs[] frogs = GlobalSettings.frogAttrs;
		ShopScript.frogButtons = new Transform[frogs.Length];

		for (int i = 0; i < frogs.Length; i++) {
			Transform button = (Transform)Instantiate(frogButtonMaster);
			button.name = "frogButton" + i;
			button.parent = frogList.transform;
			button.localPosition = new Vector3((i % columns) * spacingX, -(i / columns) * spacingY, 0);

			ShopScript.frogButtons[i] = button;
			RefreshButton(i);
		}

		Helpers.HideItem(frogButtonMaster);
	}

	public static int ButtonToFrogNum(int buttonNum) {
		return GlobalSettings.frogAttrs[buttonNum].number;
	}

	// mystery frogs are found, not bought: they have no price
	public static bool FrogIsUnownedMystery(int buttonNum) {
		FrogAttrs frog = GlobalSettings.frogAttrs[ButtonToFrogNum(buttonNum)];
		return !frog.isOwned && frog.price == 0;
	}

	public static void Press(int buttonNum) {
		ShopScript.frogButtons[buttonNum].renderer.material.color = pressedColor;
	}

	public static void Reset(int buttonNum) {
		ShopScript.frogButtons[buttonNum].renderer.material.color = normalColor;
	}

	// ShopScript has checked the frog is affordable
	public static void PurchaseFrog(int frogNum) {
		FrogAttrs frog = GlobalSettings.frogAttrs[frogNum];

		if (frog.isGemPrice) {
			GlobalSettings.AddGems(-(int)frog.price);
		}
		else {
			GlobalSettings.AddFlies(-(int)frog.price);
		}
		GlobalSettings.UnlockFrog(frogNum);
		PlayerPrefs.Save();

		RefreshButton(frogNum); // the buttons follow the catalogue's order
	}

	public static void ShowScrollbar() {
		Helpers.ShowItem(manager.shop.scrollbarGroup);
	}

	public static void HideScrollbar() {
		Helpers.HideItem(manager.shop.scrollbarGroup);
	}

	private static void RefreshButton(int buttonNum) {
		Transform button = ShopScript.frogButtons[buttonNum];
		FrogAttrs frog = GlobalSettings.frogAttrs[ButtonToFrogNum(buttonNum)];
		bool unownedMystery = FrogIsUnownedMystery(buttonNum);
		Material picture = button.GetChild(0).renderer.material;
		string price;

		picture.mainTexture = GlobalSettings.GetFrogFrame("FROG_STAND", frog.number.ToString());
		picture.color = unownedMystery ? outlineColor : normalColor; // only its outline shows until it is found

		if (frog.isOwned) {
			price = "OWNED";
		}
		else if (unownedMystery) {
			price = "?";
		}
		else {
			price = frog.price + (frog.isGemPrice ? " GEMS" : " FLIES");
		}
		button.GetChild(1).GetComponent<TextMesh>().text = price;
	}
}
