// Stand-in for NGUI's UISlider (NGUI plugin); see README.

/// <summary>A slider: a progress bar the player could drag (no drags here).</summary>
public class UISlider : UIProgressBar
{
}
