namespace AnimationOrTween
{
/// <summary>
/// Specifies when is the tween supposed to trigger.
/// </summary>

public enum Trigger
{
    /// <summary>
    /// The True and False variants fire only on that state of the event.
    /// </summary>
    OnClick,
    OnHover,
    OnPress,
    OnHoverTrue,
    OnHoverFalse,
    OnPressTrue,
    OnPressFalse,
    OnActivate,
    OnActivateTrue,
    OnActivateFalse,
    OnDoubleClick,
    OnSelect,
    OnSelectTrue,
    OnSelectFalse,
}
}
