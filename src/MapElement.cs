using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of one map section (a "&lt;theme&gt;_map&lt;id&gt;" layout): its index in the run, the elements it
/// holds and the points a player may respawn at.
/// </summary>
public class MapElement : MonoBehaviour
{
    /// <summary>
    /// The section's place in the run, counted from the bottom.
    /// </summary>
    public int m_Index;

    /// <summary>
    /// The cannons, obstacles and grounds of the section.
    /// </summary>
    public List<ElementObject> children = new List<ElementObject>();

    public List<Transform> respawnPointList = new List<Transform>();

    /// <summary>
    /// The section goes back to the pool: its elements stop what they were doing.
    /// </summary>
    public void OnRecovery()
    {
        for (int i = 0; i < children.Count; i++)
        {
            children[i].OnRecovery();
        }
    }

    /// <summary>
    /// Slows the section's animations to the game speed (slow time).
    /// </summary>
    public void SetSlowEffect()
    {
        foreach (Animator animator in GetComponentsInChildren<Animator>())
        {
            animator.speed = ZGameController.speedMultiply;
        }
    }

    /// <summary>
    /// Shows the section's level scenery (a child "Decoration"), which endless runs leave hidden.
    /// </summary>
    public void AddDecoration()
    {
        Transform decoration = transform.Find("Decoration");
        if (decoration != null)
        {
            decoration.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Collects the section's elements and shows again those used up in its last run (picked
    /// stars, broken crates); a respawn rebuild keeps what the player already used up.
    /// </summary>
    public void DoAddChild(bool isRespawn = false)
    {
        children.Clear();
        children.AddRange(GetComponentsInChildren<ElementObject>(true));
        InitObstacles(isRespawn);
        if (isRespawn)
        {
            return;
        }
        for (int i = 0; i < children.Count; i++)
        {
            children[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts the section's switches (their tweens from listTweenGameObject) and gas vents.
    /// </summary>
    private void InitObstacles(bool isRespawn)
    {
        foreach (SwitchTrigger trigger in GetComponentsInChildren<SwitchTrigger>(true))
        {
            trigger.listTween.Clear();
            foreach (GameObject go in trigger.listTweenGameObject)
            {
                trigger.listTween.AddRange(go.GetComponents<UITweener>());
            }
            trigger.Init(isRespawn);
        }
        foreach (ObstaclePoisonGas gas in GetComponentsInChildren<ObstaclePoisonGas>(true))
        {
            gas.Init();
        }
    }
}
