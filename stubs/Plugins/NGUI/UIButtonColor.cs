// Stand-in for NGUI's UIButtonColor (NGUI plugin); see README.

/// <summary>Base of UIButton. Colours are not drawn here, so it adds nothing.</summary>
public class UIButtonColor : UIWidgetContainer
{
}
