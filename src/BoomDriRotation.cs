/// <summary>
/// A cannon the player turns; a guide cannon shows the rotate guide while loaded.
/// </summary>
public class BoomDriRotation : ZSBoomAbstract
{
    /// <summary>
    /// Guide cannon: the rotate guide opens when it is loaded, and it never starts the bomb countdown.
    /// </summary>
    public bool isGuide;

    public override void ResetData()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public override void BoomPerformance()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public override void StopPlay()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public override float GetCurrentAngle()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public override void SetCurrentAngle(float angle)
    {
        throw new System.NotImplementedException("issue 9");
    }
}
