using UnityEngine;

/// <summary>
/// One frog of the catalogue (GlobalSettings.frogAttrs, indexed by frog number): its name, its
/// price in flies or gems, the text of its ability, and whether the player owns it (saved).
/// </summary>
public class FrogAttrs {
	private const string plainDescription = "A TRUSTY HOPPER\nFOR ANY ROOFTOP";

	public readonly int number;
	public readonly string name;
	public readonly bool hasAbility;
	public readonly string ability;
	public readonly string descriptionWrapped;
	public readonly bool isFlyPrice;
	public readonly bool isGemPrice;
	public readonly float price;

	private readonly IapManager.PersistantBool owned;

	public FrogAttrs(int number, string name, bool isGemPrice, float price, string ability) {
		this.number = number;
		this.name = name;
		this.hasAbility = ability != null;
		this.ability = ability;
		this.descriptionWrapped = plainDescription;
		this.isFlyPrice = !isGemPrice;
		this.isGemPrice = isGemPrice;
		this.price = price;
		this.owned = new IapManager.PersistantBool("FROGOWNED" + number, name + " owned");
	}

	/// <summary>Frog 0 is owned from the start.</summary>
	public bool isOwned { get { return number == 0 || owned.Get(); } }

	public void Unlock() { owned.Set(true); }
}
