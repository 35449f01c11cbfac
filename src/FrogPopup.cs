using UnityEngine;

/// <summary>
/// The shop's popup for one frog: its picture, name, ability and price, over the frog list. Its
/// confirm and cancel buttons are ShopScript's; they each have a normal and a pressed frame here.
/// </summary>
public class FrogPopup : MonoBehaviour
{
	public Renderer frogImage;
	public TextMesh nameText;
	public TextMesh descriptionText;
	public TextMesh priceText;

	public Transform confirmNormal;
	public Transform confirmPressed;
	public Transform cancelNormal;
	public Transform cancelPressed;

	private sequence confirmFrames;
	private sequence cancelFrames;

	public int number { get; private set; } // the frog shown

	void Awake () {
		confirmFrames = new sequence(confirmNormal, confirmPressed);
		cancelFrames = new sequence(cancelNormal, cancelPressed);

		Helpers.HideItem(transform);
	}

	public void Show(int frogNum) {
		FrogAttrs frog = GlobalSettings.frogAttrs[frogNum];
		number = frogNum;

		frogImage.material.mainTexture = GlobalSettings.GetFrogFrame("FROG_STAND", frogNum.ToString());
		nameText.text = frog.name;
		descriptionText.text = frog.hasAbility ? frog.ability : frog.descriptionWrapped;

		if (frog.isOwned) {
			priceText.text = "OWNED";
		}
		else {
			priceText.text = frog.price + (frog.isGemPrice ? " GEMS" : " FLIES");
		}

		Helpers.ShowItem(transform);
	}

	// ShopScript then uses or buys the frog
	public void Confirm() {
		Helpers.HideItem(transform);
	}

	public void Cancel() {
		Helpers.HideItem(transform);
	}

	public void PressConfirm() {
		confirmFrames.ShowPressed();
	}

	public void ResetConfirm() {
		confirmFrames.ShowNormal();
	}

	public void PressCancel() {
		cancelFrames.ShowPressed();
	}

	public void ResetCancel() {
		cancelFrames.ShowNormal();
	}
}
