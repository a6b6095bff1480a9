/*
 * A finish-line ground piece. Each enable hides the effect and shows the line. A collision shows
 * the effect, hides the line, announces On_LevelEnding with true and detaches the player from its
 * parent.
 */
using UnityEngine;

public class ObstacleLevelEnding : GroundBase
{

    public ObstacleLevelEnding() { }

    protected string GetModelNameUnity()
    {
        return "LevelEnding";
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }
	public GameObject effect;
    public GameObject line;

    bool isActive;
    private void OnEnable()
    {
        isActive = true;
        if (effect != null)
        {
            effect.SetActive(false);
        }
        if (line != null)
        {
            line.SetActive(true);
        }
    }
    public override void OnCollisionRegister(Collision collision)
    {

        if (effect != null)
        {
            effect.gameObject.SetActive(true);
        }
        isActive = false;
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_LevelEnding, true);
        // After this the player's transform no longer follows whatever object it was parented to.
        ZPlayerController.instance.transform.parent = null;
        if (line != null)
        {
            line.SetActive(false);
        }
    }

}
