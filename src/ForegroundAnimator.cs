using UnityEngine;

/// <summary>
/// Foreground counterpart of BackgroundAnimator. GamePlay only declares an array of them and
/// never fills or reads it.
/// </summary>
public class ForegroundAnimator : MonoBehaviour
{
}
