using UnityEngine;

/// <summary>
/// What killed or hit the frog. None (the default) means no attack, and as an immunity no
/// protection; All, Fence, NotFence, Fish, Projectile, Vehicle and Creature are the groups an
/// immunity can cover (PlayerScript.HasLife).
/// </summary>
public enum AttackType {
	None,
	All,
	Fence,
	FencePark,
	NotFence,
	Fish,
	Projectile,
	Vehicle,
	Creature,
	Shark,
	SharkMouth,
	Bullet,
	Spear,
	Chopper,
	Fire,
	Cat,
	Crab,
	Croc,
	Snake,
	Spider,
	Squid,
	Scorpion,
	Eel
}
