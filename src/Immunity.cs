using UnityEngine;

/// <summary>
/// A frog's extra life: the attacks it covers, and whether it lasts (permanent) or is used up by
/// the first hit.
/// </summary>
public struct Immunity {
	public AttackType type;
	public bool permanent;

	public Immunity(AttackType type, bool permanent) {
		this.type = type;
		this.permanent = permanent;
	}
}
