using UnityEngine;

/// <summary>
/// The palettes a colour-shifting frog steps through, one per fly caught. Each palette holds the
/// three colours for the shader's _ColorR, _ColorG and _ColorB.
/// </summary>
public struct FrogColorShiftData {
	private readonly Color[][] palettes;
	private int current;

	public FrogColorShiftData(params Color[][] palettes) {
		this.palettes = palettes;
		this.current = 0;
	}

	/// <summary>The next palette, or the first one when forceStartingColors is set.</summary>
	public Color[] GetColors(bool forceStartingColors) {
		current = forceStartingColors ? 0 : (current + 1) % palettes.Length;
		return palettes[current];
	}
}
