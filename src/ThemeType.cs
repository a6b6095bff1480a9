/// <summary>
/// Map themes. The number is the theme table ID and the prefix of map section names
/// ("&lt;n&gt;_map&lt;id&gt;"); Point is the default theme and uses the unsuffixed star effect.
/// </summary>
public enum ThemeType
{
    Point = 0,
    Point1 = 1
}
