using UnityEngine;

/// <summary>
/// A fire pit. It does nothing itself: the frog's trigger finds it by its "Fire" tag.
/// </summary>
public class Fire : MonoBehaviour
{
}
