namespace AnimationOrTween
{
/// <summary>
/// What to do with the target game object(s) when the animation begins playing.
/// </summary>

public enum EnableCondition
{
    /// <summary>
    /// Zero leaves the target as it is before playing.
    /// </summary>
    DoNothing = 0,
    EnableThenPlay = 1,
}
}
