namespace AnimationOrTween
{
/// <summary>
/// What to do with the target game object(s) when the animation completes.
/// </summary>

public enum DisableCondition
{
    /// <summary>
    /// The sign matches the Direction that ends the animation before disabling.
    /// </summary>
    DisableAfterReverse = -1,
    DoNotDisable = 0,
    DisableAfterForward = 1,
}
}
