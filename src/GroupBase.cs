/// <summary>
/// Base of a group of map elements.
/// </summary>
public abstract class GroupBase : ElementObject
{
    public abstract string GetModelName();
}
