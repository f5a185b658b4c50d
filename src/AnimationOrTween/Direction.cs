namespace AnimationOrTween
{
/// <summary>
/// Which way to animate the tweens.
/// </summary>

public enum Direction
{
    /// <summary>
    /// The sign gives the play direction, and zero means toggle.
    /// </summary>
    Reverse = -1,
    Toggle = 0,
    Forward = 1,
}
}
