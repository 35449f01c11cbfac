using UnityEngine;

/// <summary>
/// Only named by an unused field of GamePlay.
/// </summary>
public class DelayTimerAction
{
}
