using UnityEngine;

/// <summary>
/// One of the five bonus letters: a collectable letter in the field (tag "Letter"), or a copy in
/// the corner that is lit once found and dim until then. The letter is drawn by its own renderer
/// with the texture of its character.
/// </summary>
public class Letter : MonoBehaviour
{
	public enum LetterChar
	{
		H,
		O,
		P,
		Y
	}

	/// <summary>
	/// One texture per LetterChar, in the enum's order.
	/// </summary>
	public Texture2D[] litTextures;
	public Texture2D[] dimTextures;

	LetterChar currentChar;

	/// <summary>
	/// Collectable letters are lit; the corner copies start dim. The position is already set by
	/// the caller.
	/// </summary>
	public void InitLetter(Vector3 letterPos, LetterChar theChar, bool isCollectable)
	{
		currentChar = theChar;

		if (isCollectable) {
			EnableLetter();
		} else {
			DisableLetter();
		}
	}

	public LetterChar GetCurrentCharachter()
	{
		return currentChar;
	}

	public void EnableLetter()
	{
		renderer.material.mainTexture = litTextures[(int)currentChar];
	}

	public void DisableLetter()
	{
		renderer.material.mainTexture = dimTextures[(int)currentChar];
	}
}
