/// <summary>
/// When a tween of a TweenElement plays: NON for tweens played by group only, the others for the view
/// or item event of the same name.
/// </summary>
public enum TweentriggerType
{
    NON,
    _unSelect,
    _onRefresh,
    _selected,
    _onOpen,
}
